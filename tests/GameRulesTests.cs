// The rules the game-side jobs rest on: costs, bonuses, cooldowns, invincibility, results and sending.
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a run with the Run helpers, drives it frame by frame through Host touches and
/// Play clicks, checks the outcome and ends with Play.NoErrors.
/// </summary>
public class GameRulesTests {
	// Press the big cannon's button, hold it until the barrel has swung off straight, and release.
	static void FireBigCannon(CannonBig big) {
		// Host touches take screen points, so the button's world position goes through the main
		// camera first.
		Vector3 button = Run.Screen(Host.Find("CannonBt").transform.position);
		Host.TouchDown(button.x, button.y);
		// The touch stays down while frames run until the barrel's angle passes 12 degrees either
		// way; Run.Until fails the test if 200 frames pass first.
		Run.Until(() => Mathf.Abs(big.GetBarrelRotate()) > 12, 200);
		Host.TouchUp();
	}

	/// <summary>
	/// The lines come in the order Host.SceneObjects yields them, so the indexing and Last() below
	/// follow that order.
	/// </summary>
	static ChalkLine[] Lines() { return Run.Named("ChalkLine(Clone)").Select(g => g.GetComponent<ChalkLine>()).ToArray(); }

	[Fact]
	public void LinesOverFourCostLengthAndTheEmptyGaugeRefills() {
		Player p = Run.Ready();
		LineGauge gauge = Play.Get<LineGauge>("LineGauge");
		GameObject warning = Host.Find("GaugeInfo");
		// Falling, so the camera stands still; lines to the right, clear of the player.
		Run.Until(() => Run.Vy(p) < 0, 300);
		// A 40-pixel stroke leaves no line and costs nothing, while a 50-pixel one makes a line
		// costing 0.005 of the gauge.
		Run.Draw(500, 50, 540, 50);
		Assert.Empty(Lines());
		Assert.Equal(1f, gauge.Point);
		Run.Draw(500, 50, 550, 50);
		Assert.Single(Lines());
		Assert.Equal(1 - 0.005f, gauge.Point, 4);
		while (gauge.Point >= 0.3f) Run.Draw(400, 0, 640, 1136);
		Host.Frame();
		Assert.True(warning.activeSelf);
		// The line that costs more than is left empties the gauge and lives 0.4 as long.
		while (gauge.Point > 0) Run.Draw(400, 0, 640, 1136);
		Host.Frame();
		// The last line, cut short by the empty gauge, has alpha 0.39 to 0.4, while an earlier
		// full-price line still shows above 0.9.
		Assert.InRange(Lines().Last().sprite.color.a, 0.39f, 0.4f);
		Assert.True(Lines()[1].sprite.color.a > 0.9f);
		Assert.False(warning.activeSelf);
		// Once the gauge is empty, a stroke makes no new line.
		int count = Lines().Length;
		Run.Draw(400, 0, 640, 1136);
		Assert.Equal(count, Lines().Length);
		// Empty, it gains a thirtieth back after 5 s.
		Host.Frames(240);
		Assert.Equal(0, gauge.Point);
		Host.Frames(15);
		Assert.Equal(1 / 30f, gauge.Point, 3);
		Play.NoErrors();
	}

	[Fact]
	public void ATiltedLineSendsTheJumpSideways() {
		Player p = Run.Ready();
		Rigidbody body = p.GetComponent<Rigidbody>();
		Run.Until(() => Run.Vy(p) < 0, 300);
		Vector3 at = Run.Screen(p.transform.position);
		// 30 degrees, rising to the right: the landing leaves the player moving down the slope, leftwards.
		Run.Draw(at.x - 100, at.y - 118, at.x + 100, at.y - 2);
		Run.Until(() => p.JumpFlg, 60);
		// The test waits for the upward speed to pass 40 within 20 frames, then checks that the
		// sideways speed is leftward and above 3.
		Run.Until(() => Run.Vy(p) > 40, 20);
		Host.Frame();
		Assert.True(body.velocity.x < -3, "vx " + body.velocity.x);
		Assert.NotEqual("0km/h", p.speed_display.text);
		// The leftward flight's speed, as the speed text shows it, is kept as the top speed.
		int shown = 0;
		// Each frame the speed text, with "km/h" stripped, is parsed and its highest value kept
		// until the fall begins; int.Parse throws if anything else is left in the text.
		Run.Until(() => {
			shown = Math.Max(shown, int.Parse(p.speed_display.text.Replace("km/h", "")));
			return Run.Vy(p) < 0;
		}, 200);
		Assert.Equal(shown, p.max_speed);
		Play.NoErrors();
	}

	[Fact]
	public void StuckInABlockJumpsAfterTenSteps() {
		Player p = Run.Ready();
		Run.Until(() => Run.Vy(p) < 0, 300);
		// The player's centre just inside the block's top: no way out is pushed, so it stays stuck.
		Run.Put("Block", p, 0, -1.4f);
		// There is no jump after eight frames, and one within four more, so the stuck jump comes
		// between the ninth and twelfth frame.
		Host.Frames(8);
		Assert.False(p.JumpFlg);
		Run.Until(() => p.JumpFlg, 4);
		Run.Until(() => Run.Vy(p) > 40, 10);
		Play.NoErrors();
	}

	[Fact]
	public void FastFallsGetDrag() {
		Player p = Run.Ready();
		Rigidbody body = p.GetComponent<Rigidbody>();
		Run.Until(() => Run.Vy(p) < 0, 300);
		float most = 0;
		// Frames run until the player object goes inactive; while it is active and falling slower
		// than 45, drag must stay 0, and the largest drag seen must be above 0.
		Run.Until(() => {
			if (p.gameObject.activeSelf && Run.Vy(p) > -45) Assert.Equal(0, body.drag);
			most = Math.Max(most, body.drag);
			return !p.gameObject.activeSelf;
		}, 200);
		Assert.True(most > 0);
		Play.NoErrors();
	}

	[Fact]
	public void BlueSpendsAndGainsChalkTwelveTenths() {
		// Character 1.
		Player p = Run.Ready(1);
		LineGauge gauge = Play.Get<LineGauge>("LineGauge");
		for (int i = 0; i < 5; i++) Run.Draw(0, 50, 640, 50);
		// Five strokes cost 5 × 0.064 × 1.2 = 0.384, leaving 0.616; the chalk pickup then adds 0.3
		// × 1.2 = 0.36, giving 0.976.
		Assert.Equal(1 - 5 * 0.064f * 1.2f, gauge.Point, 3);
		Run.Put("Chalk", p);
		Host.Frame();
		Assert.Equal(1 - 5 * 0.064f * 1.2f + 0.36f, gauge.Point, 3);
		Play.NoErrors();
	}

	[Fact]
	public void GreenJumpsFifteenPercentHigher() {
		// Character 2: the landing force is 90 × 1.15 = 103.5 in place of 90.
		Player p = Run.Ready(2);
		Assert.Equal(90 * 1.15f * 0.02f / Scenes.PlayerMass - Scenes.Gravity * 0.02f, Run.Land(p)[1], 1);
		Play.NoErrors();
	}

	[Fact]
	public void MaxFiresCannonsTwelveTenthsHarder() {
		Player p = Run.Ready(3);
		Run.Put("Cannon", p);
		Host.Frames(5);
		Run.Tap(100, 900);
		// The cannon force is 250 × 1.2 = 300; unlike the landing checks, no step of gravity is
		// subtracted here.
		Assert.Equal(250 * 1.2f * 0.02f / Scenes.PlayerMass, Run.Vy(p), 1);
		Play.NoErrors();
	}

	[Fact]
	public void PinkGetsTwelveTenthsFeverFromStars() {
		// Character 4: the two stars give 0.03 × 1.2 = 0.036 of fever, while the score still rises
		// by 110.
		Player p = Run.Ready(4);
		int score = p.score.score;
		Run.Put("Star", p);
		Run.Put("BigStar", p);
		Host.Frame();
		Assert.Equal(0.03f * 1.2f, p.mFeverGauge.Point, 4);
		Assert.Equal(score + 110, p.score.score);
		Play.NoErrors();
	}

	[Fact]
	public void FeverDrainsSlowerForTheFirstCharacter() {
		// Each pass calls Run.Load, which runs Play.Setup before loading, and measures the gauge's
		// fall over 50 frames of the start fever.
		float[] drain = new float[2];
		for (int chara = 0; chara < 2; chara++) {
			Player p = Run.Load(chara);
			Play.Click("Comic", "ComicEnd");
			Run.Until(() => p.GetFeverFlg(), 800);
			float start = p.mFeverGauge.Point;
			Host.Frames(50);
			drain[chara] = start - p.mFeverGauge.Point;
		}
		// Character 0 is expected to lose 50 × 0.003 × 0.8 = 0.12, and character 1 50 × 0.003 =
		// 0.15.
		Assert.Equal(50 * 0.003f * 0.8f, drain[0], 3);
		Assert.Equal(50 * 0.003f, drain[1], 3);
		Play.NoErrors();
	}

	[Fact]
	public void FeverButtonWorksOnlyOnAFullGaugeOutsideCannons() {
		Player p = Run.Ready();
		Rigidbody body = p.GetComponent<Rigidbody>();
		// Ten big stars leave the gauge short of full, and the button then does not freeze the
		// body, the sign of fever starting.
		foreach (GameObject star in Run.Named("BigStar").Take(10)) star.transform.position = p.transform.position;
		Host.Frame();
		Assert.True(p.mFeverGauge.Point < 1);
		Play.Click("Player", "OnClickFeverBt");
		Assert.NotEqual(RigidbodyConstraints.FreezeAll, body.constraints);
		// All the big stars, taken while the cannon holds the player, fill the gauge, but the
		// press is ignored until a tap has fired the player out.
		Run.Put("Cannon", p);
		foreach (GameObject star in Run.Named("BigStar")) star.transform.position = p.transform.position;
		Host.Frames(3);
		Assert.True(p.CannonFlg);
		Assert.Equal(1f, p.mFeverGauge.Point);
		// The full gauge's button pulses down to alpha 0.7 and back.
		tk2dSprite button = p.mFeverGauge.mFeverButton;
		float low = 1;
		// Over 30 frames the lowest alpha must fall between 0.68 and 0.7, and the current alpha
		// above that lowest one shows it rising again.
		for (int i = 0; i < 30; i++) { Host.Frame(); low = Math.Min(low, button.color.a); }
		Assert.InRange(low, 0.68f, 0.7f);
		Assert.True(button.color.a > low);
		Play.Click("Player", "OnClickFeverBt");
		Assert.NotEqual(RigidbodyConstraints.FreezeAll, body.constraints);
		Run.Tap(100, 900);
		Play.Click("Player", "OnClickFeverBt");
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
		Play.NoErrors();
	}

	[Fact]
	public void CannonCannotBeReusedForPointEightSeconds() {
		Player p = Run.Ready();
		Transform cannon = Run.Put("Cannon", p).transform;
		Host.Frames(5);
		Run.Tap(100, 900);
		Assert.False(p.CannonFlg);
		// The cannon is moved onto the player each frame. At 0.02 s a step, the 36 frames where it
		// cannot catch are 0.72 s, and the 8 more it is allowed reach 0.88 s.
		for (int i = 0; i < 36; i++) {
			cannon.position = p.transform.position;
			Host.Frame();
		}
		Assert.False(p.CannonFlg);
		Run.Until(() => { cannon.position = p.transform.position; return p.CannonFlg; }, 8);
		Play.NoErrors();
	}

	[Fact]
	public void TouchesWhilePausedLeaveThePlayerInTheCannons() {
		Player p = Run.Ready();
		Run.Put("Cannon", p);
		Host.Frames(5);
		// A tap while paused must not fire; the player is still in the cannon after unpausing, and
		// the next tap fires.
		Play.Click("Pause", "OnClickPause");
		Run.Tap(100, 900);
		Play.Click("Pause", "OnClickPause");
		Host.Frames(5);
		Assert.True(p.CannonFlg);
		Run.Tap(100, 900);
		Assert.False(p.CannonFlg);
		Run.Put("CannonBig", p);
		Host.Frames(5);
		Vector3 button = Run.Screen(Host.Find("CannonBt").transform.position);
		// The big cannon's button is pressed during the pause and held 20 frames past it; after
		// release the player is still in the big cannon.
		Play.Click("Pause", "OnClickPause");
		Host.TouchDown(button.x, button.y);
		Host.Frame();
		Play.Click("Pause", "OnClickPause");
		Host.Frames(20);
		Host.TouchUp();
		Host.Frame();
		Assert.True(p.CannonBigFlg);
		Play.NoErrors();
	}

	[Fact]
	public void BigCannonFiresOnButtonReleaseAlongItsBarrelThenTurnsSolid() {
		Player p = Run.Ready();
		Rigidbody body = p.GetComponent<Rigidbody>();
		// Entered while still invincible from the start: the cannon's own phase replaces that time.
		CannonBig big = Run.Put("CannonBig", p).GetComponent<CannonBig>();
		Host.Frames(5);
		Assert.True(p.CannonBigFlg);
		Assert.True(Host.Find("CannonGauge").activeSelf);
		Run.Tap(100, 900);
		Assert.True(p.CannonBigFlg);
		FireBigCannon(big);
		Host.Frame();
		Assert.False(p.CannonBigFlg);
		Assert.False(Host.Find("CannonBt").activeSelf);
		// The speed is 100 × 3 × 0.02 / mass, split so that x is −sin and y is cos of the barrel
		// angle, which is measured from upright.
		float angle = big.GetBarrelRotate() * Mathf.Deg2Rad, speed = 100 * 3 * 0.02f / Scenes.PlayerMass;
		Host.Frame();
		Assert.Equal(-Mathf.Sin(angle) * speed, body.velocity.x, 1);
		Assert.Equal(Mathf.Cos(angle) * speed, body.velocity.y, 1);
		// The player is still a trigger after 95 frames, turns solid within 20 more, and then has
		// its guard at full alpha.
		Host.Frames(95);
		Assert.True(p.collider.isTrigger);
		Run.Until(() => !p.collider.isTrigger, 20);
		Assert.True(p.guardblock.gameObject.activeSelf);
		Assert.Equal(1f, p.guardblock.sprite.color.a);
		Play.NoErrors();
	}

	[Fact]
	public void HiddenShotsBounceOffTheWallsAndSolidOnesWarpAcross() {
		Player p = Run.Ready();
		Rigidbody body = p.GetComponent<Rigidbody>();
		CannonBig big = Run.Put("CannonBig", p).GetComponent<CannonBig>();
		Host.Frames(5);
		FireBigCannon(big);
		Host.Frames(2);
		float vx = body.velocity.x;
		// The wait is for the sideways speed to change sign; it then must be −0.7 times its
		// earlier value, with the local x at 29 to 31 from the centre.
		Run.Until(() => body.velocity.x * vx < 0, 100);
		Assert.Equal(-0.7f * vx, body.velocity.x, 2);
		Assert.InRange(Mathf.Abs(p.transform.localPosition.x), 29, 31);
		Run.Until(() => !p.collider.isTrigger, 300);
		// Solid, it warps across each time it goes out of the side, and a warp is not speed.
		int warps = 0;
		// A move of more than 60 in local x within one frame counts as a warp, and the speed seen
		// must stay between 1 and 999 across two warps.
		float last = p.transform.localPosition.x, fastest = 0;
		Run.Until(() => {
			float x = p.transform.localPosition.x;
			if (Mathf.Abs(x - last) > 60) warps++;
			last = x;
			fastest = Math.Max(fastest, Mathf.Abs(p.GetSpeed()));
			return warps == 2;
		}, 400);
		Assert.InRange(fastest, 1, 999);
		Play.NoErrors();
	}

	[Fact]
	public void MovingCannonShuttlesBetweenItsPoints() {
		Run.Load();
		Transform cannon = Host.Find("MovingCannon").transform;
		Vector3[] ends = { Host.Find("MovingCannonEnd1").transform.position, Host.Find("MovingCannonEnd2").transform.position };
		// Each end's closest approach starts at 99 and must fall under 0.5 within 420 frames.
		float[] nearest = { 99, 99 };
		for (int i = 0; i < 420; i++) {
			Host.Frame();
			for (int e = 0; e < 2; e++) nearest[e] = Math.Min(nearest[e], Vector3.Distance(cannon.position, ends[e]));
		}
		Assert.True(nearest[0] < 0.5f && nearest[1] < 0.5f, nearest[0] + " " + nearest[1]);
		Play.NoErrors();
	}

	[Fact]
	public void MagnetLastsTenSeconds() {
		Player p = Run.Ready();
		Run.Put("Magnet", p);
		Host.Frame();
		Run.Put("Cannon", p);
		GameObject area = Host.Find("PlayerMagnetArea");
		// At 0.02 s a step, 480 frames is 9.6 s and 520 is 10.4 s, bracketing ten seconds; the
		// cannon keeps hold of the player throughout.
		Host.Frames(480);
		Assert.True(area.activeSelf);
		Host.Frames(40);
		Assert.False(area.activeSelf);
		Assert.True(p.CannonFlg);
		Play.NoErrors();
	}

	[Fact]
	public void BrokenBlockDissolvesOnlyOnceTouched() {
		Player p = Run.Ready();
		GameObject block = Host.Find("BrokenBlock");
		// Left alone for 20 frames the block stays opaque; touched, it fades to 0.5–0.9 within 10
		// frames and goes inactive within 30 more.
		Host.Frames(20);
		Assert.Equal(1f, block.GetComponent<tk2dSprite>().color.a);
		Run.Put("BrokenBlock", p);
		Host.Frames(10);
		Assert.InRange(block.GetComponent<tk2dSprite>().color.a, 0.5f, 0.9f);
		Run.Until(() => !block.activeSelf, 30);
		Play.NoErrors();
	}

	[Fact]
	public void EveryHundredMetresShowsABannerAndEveryThreeHundredChangesTheSky() {
		Player p = Run.Ready();
		// One jump high up the level; the banners that follow show one hundred more each frame.
		p.transform.position += new Vector3(0, 3050, 0);
		Host.Frame();
		string[] banners = new string[3];
		for (int i = 0; i < 3; i++) {
			banners[i] = Play.Get<TextMesh>("LongInfoText").text;
			Host.Frame();
		}
		Assert.Equal(new[] { "200m OVER", "300m OVER", "400m OVER" }, banners);
		Assert.True(Host.Find("BackLayer2").activeSelf);
		Assert.Equal("back_layer04", Play.Get<tk2dSprite>("BackLayer2").CurrentSpriteName);
		Assert.Equal("billding_01", Play.Get<tk2dSprite>("Building2").CurrentSpriteName);
		Host.Frames(100);
		Assert.True(Play.Get<tk2dSprite>("BackLayer2").color.a > 0.15f);
		Play.NoErrors();
	}

	[Fact]
	public void ResultsActOnceWithTiersLpAndTheWhiteBoardUnlock() {
		Player p = Run.FromTitle();
		// With PlayCount at 49 and 3000 shop points, this death makes play 50 and adds the run's
		// 10000 stars, for 13000 points.
		PlayerPrefs.SetString("PlayCount", "49");
		Define.ShopPoint = 3000;
		p.score.AddScore(10000);
		Result result = Run.Die(p);
		Assert.Equal("50", PlayerPrefs.GetString("PlayCount"));
		Assert.Equal(13000, Define.ShopPoint);
		// The unlocks are compared after an ordinal sort, so the order they were unlocked in does
		// not matter.
		Assert.Equal(new[] { "achievement_50_times_the_number_of_plays", "achievement_get_total_score_10000pt", "achievement_get_total_score_5000pt", "achievement_star_1000_point_get", "achievement_star_3000_point_get" },
			GooglePlayManager.UnlockedAchievements.OrderBy(a => a, StringComparer.Ordinal));
		Assert.Equal(1, PlayerPrefs.GetInt("WhiteModePop"));
		Assert.Single(Run.Named("SystemDialog(Clone)"));
		// Starting the results again must not count the play or the points twice.
		Host.Click(result.gameObject, "StartResult");
		Assert.Equal("50", PlayerPrefs.GetString("PlayCount"));
		Assert.Equal(13000, Define.ShopPoint);
		Play.NoErrors();
	}

	[Fact]
	public void ResultButtonsOpenTheTitleOnRankingOrOnSelect() {
		Run.Results();
		Run.ToTitle("OnClickTitle");
		// The title button opens the title on the ranking, and the select button on the select
		// panel.
		Assert.Equal(TitleBase.SCENE_RANKING, Play.Get<TitleBase>("TitleBase").SceneState);
		Run.Results();
		Run.ToTitle("OnClickSelect");
		Assert.True(Host.Find("SelectPanel").activeSelf);
		Assert.False(Host.Find("TitlePanel").activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void SentNameIsCappedSentOnceAndOfferedNextTime() {
		Run.Results();
		Play.Click("SendScore", "StartSendScore");
		// Eleven letters are typed, but the sent name keeps the first eight, after a full-width
		// space.
		Host.Type("ABCDEFGHIJK");
		Host.Frame();
		Play.Click("SendScore", "ClickSendScoreSendBt");
		// The second send, and a send after cancelling and reopening, add no entry; the saved name
		// is offered again after the retry's results.
		Play.Click("SendScore", "ClickSendScoreSendBt");
		Play.Click("SendScore", "ClickSendScoreCancelBt");
		Play.Click("SendScore", "StartSendScore");
		Play.Click("SendScore", "ClickSendScoreSendBt");
		Assert.Equal(new[] { "　ABCDEFGH" }, GameActivity.Boards[237].Select(e => e.name));
		Run.Die(Run.Retry());
		Play.Click("SendScore", "StartSendScore");
		Play.Click("SendScore", "ClickSendScoreSendBt");
		Assert.Equal(new[] { "　ABCDEFGH", "　ABCDEFGH" }, GameActivity.Boards[237].Select(e => e.name));
		Play.NoErrors();
	}

	[Fact]
	public void EmptyNameSendsNamelessInTheGamesLanguage() {
		Run.Results();
		Play.Click("SendScore", "StartSendScore");
		Play.Click("SendScore", "ClickSendScoreSendBt");
		Assert.Equal("　名無し", GameActivity.Boards[237].Single().name);
		// In English, with Lobi not set up: the server gets it, Lobi does not.
		Run.Results(true);
		// English total text reads "10pt" where Japanese reads "10点"; with NakamapUnity.Ready
		// false, only the server board gets the score.
		NakamapUnity.Ready = false;
		Play.Click("SendScore", "StartSendScore");
		Assert.Equal("10pt", Play.Get<TextMesh>("SendScoreTotal").text);
		Play.Click("SendScore", "ClickSendScoreSendBt");
		Assert.Equal("　Nameless", GameActivity.Boards[237].Single().name);
		Assert.Empty(NakamapUnity.SentRankings);
		Play.NoErrors();
	}

	[Fact]
	public void GameTextsFollowTheLanguageWithShadowsAndEffectsRemoveThemselves() {
		Player p = Run.Load(0, true);
		Host.Frames(30);
		Assert.Equal("Touch to skip.", Play.Get<TextMesh>("TouchNext").text);
		Play.Click("Pause", "OnClickPause");
		Host.Frame();
		Assert.Equal("PAUSE", Play.Get<TextMesh>("PauseText").text);
		Assert.Same(Scenes.EnglishFont, Play.Get<TextMesh>("PauseText").font);
		Play.Click("Pause", "OnClickPause");
		Assert.Equal("CHALK", Play.Get<TextMesh>("ChalkGaugeText").text);
		Assert.Equal("gameover_en", Play.Get<tk2dSprite>("GameOver").CurrentSpriteName);
		TextMesh distance = Play.Get<TextMesh>("Distance");
		TextMesh shadow = distance.transform.Find("ShadowText").GetComponent<TextMesh>();
		Assert.Equal(distance.text, shadow.text);
		// The cut-in's flash and a pickup label go away by themselves.
		Play.Click("Comic", "ComicEnd");
		// The cut-in flash must appear once, then be gone within 80 frames.
		Run.Until(() => Run.Named("TransEffect(Clone)").Length == 1, 200);
		Run.Until(() => Run.Named("TransEffect(Clone)").Length == 0, 80);
		Run.Put("Chalk", p);
		Host.Frame();
		Assert.Single(Run.Named("ItemGet(Clone)"));
		// The pickup label must remove itself within 150 frames, and the shadow text must still
		// match the distance text.
		Host.Frames(150);
		Assert.Empty(Run.Named("ItemGet(Clone)"));
		Assert.Equal(distance.text, shadow.text);
		Play.NoErrors();
	}
}
