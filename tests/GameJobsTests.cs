// One short test a game-side job, started as the example's host starts it.
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// Starting and driving a run: the example's Game level, real touches and clicks.
static class Run {
	public static Player Load(int chara = 0, bool english = false) {
		Play.Setup();
		if (english) Application.systemLanguage = SystemLanguage.English;
		PlayerPrefs.SetInt(Define.PREF_SELECT_CHAR, chara);
		Host.LoadLevel("Game");
		return Play.Get<Player>("Player");
	}

	// As the select screen starts it (Google Play connected on the title), after what the title does first.
	public static Player FromTitle(Action onTitle = null) {
		Play.Title();
		if (onTitle != null) onTitle();
		Play.Click("Fade", "StartFade", "Game");
		Until(() => Host.Find("Player") != null, 200);
		Host.Frame();
		return Play.Get<Player>("Player");
	}

	// Past the opening comic, the start cut-in and the start boost's fever: solid, free, invincible for 5 s.
	public static Player Ready(int chara = 0) {
		Player p = Load(chara);
		Start(p);
		return p;
	}

	public static void Start(Player p) {
		Play.Click("Comic", "ComicEnd");
		Until(() => p.GetFeverFlg(), 800);
		Until(() => !p.GetFeverFlg() && !p.collider.isTrigger, 800);
	}

	public static void Until(Func<bool> done, int max) {
		for (int i = 0; i < max && !done(); i++) Host.Frame();
		Assert.True(done(), "state not reached in " + max + " frames");
	}

	// Moves a level object onto the player (plus an offset).
	public static GameObject Put(string name, Player p, float dx = 0, float dy = 0) {
		GameObject go = Host.Find(name);
		go.transform.position = p.transform.position + new Vector3(dx, dy, 0);
		return go;
	}

	public static Vector3 Screen(Vector3 world) {
		return Play.Get<Camera>("Main Camera").WorldToScreenPoint(world);
	}

	public static void Draw(float x0, float y0, float x1, float y1) {
		Host.TouchDown(x0, y0);
		Host.Frame();
		Host.TouchMove(x1, y1);
		Host.Frame();
		Host.TouchUp();
		Host.Frame();
	}

	public static void Tap(float x, float y) {
		Host.TouchDown(x, y);
		Host.Frame();
		Host.TouchUp();
		Host.Frame();
	}

	public static GameObject[] Named(string name) { return Host.SceneObjects.Where(g => g.name == name).ToArray(); }

	public static float Vy(Player p) { return p.GetComponent<Rigidbody>().velocity.y; }

	// Game over by a needle right after the level loads (a star taken first), then the results.
	public static Result Results(bool english = false) {
		Player p = Load(0, english);
		Put("Star", p);
		Host.Frame();
		return Die(p);
	}

	// A results button that fades to the title (OnClickTitle, OnClickSelect), once the title has started.
	public static void ToTitle(string button) {
		Play.Click("Result", button);
		Until(() => Host.Find("TitleBase") != null, 100);
		Host.Frame();
	}

	// The results' retry, once the new run's level has loaded.
	public static Player Retry() {
		Play.Click("Result", "OnClickRetry");
		Until(() => !Host.Find("Result").activeSelf, 100);
		Host.Frame();
		return Play.Get<Player>("Player");
	}

	public static Result Die(Player p) {
		Put("Needle", p);
		Result result = Play.Get<Result>("Result");
		Until(() => result.gameObject.activeSelf, 200);
		return result;
	}

	// Draws a line under the falling player and waits for the landing; returns the frames until the
	// jump and the jump's change of speed.
	public static float[] Land(Player p) {
		Until(() => Vy(p) < 0, 300);
		Vector3 at = Screen(p.transform.position);
		Draw(at.x - 100, at.y - 60, at.x + 100, at.y - 60);
		Until(() => p.JumpFlg, 60);
		float before = Vy(p);
		int wait = 0;
		for (; Vy(p) <= before; wait++) { before = Vy(p); Host.Frame(); }
		return new float[] { wait, Vy(p) - before };
	}
}

public class GameJobsTests {
	static GameObject[] Named(string name) { return Run.Named(name); }

	[Fact]
	public void RunStartsWithComicFadeBgmCutInShuttersAndCountdown() {
		Player p = Run.FromTitle();
		TitleMoveAnim[] pages = Play.Get<ComicScene>("Comic").mAnimationObj;
		// Each page waits for the ones before it: delays add up.
		Assert.True(pages[0].moveSetting.delay > 0);
		for (int i = 1; i < pages.Length; i++) Assert.Equal((i + 1) * pages[0].moveSetting.delay, pages[i].moveSetting.delay, 3);
		Host.Frames(60);
		Assert.Equal("num_tex2", Play.Get<tk2dSprite>("StartNum").CurrentSpriteName);
		float left = Host.Find("ShooterLeft").transform.position.x;
		Play.Click("Comic", "ComicEnd");
		float white = 0;
		Run.Until(() => { white = Math.Max(white, Play.Get<tk2dSprite>("ComicFade").color.a); return p.PlayerState == Player.STATE_NORMAL; }, 100);
		Assert.True(white >= 0.99f);
		Assert.Equal("bgm_game", Play.Bgm);
		Assert.Equal(RigidbodyConstraints.FreezeAll, p.GetComponent<Rigidbody>().constraints);
		Assert.False(Host.Find("Comic").activeSelf);
		Host.Frames(150);
		Assert.Equal("Stand_Red_1", Play.Get<tk2dSprite>("CutInChara").CurrentSpriteName);
		Assert.True(Host.Find("ShooterLeft").transform.position.x < left - 5);
		Assert.Null(Host.Find("StartSignal"));
		Run.Until(() => p.GetFeverFlg(), 200);
		Host.Frames(10);
		Assert.True(Run.Vy(p) > 100);
		Play.NoErrors();
	}

	[Fact]
	public void DrawingMakesALineCostingItsLengthWithTheLaserFromThePlayer() {
		Player p = Run.Ready();
		ChalkLineManager lines = Play.Get<ChalkLineManager>("ChalkLineManager");
		Camera cam = Play.Get<Camera>("Main Camera");
		// Falling: the camera stands still. The line goes down to the right, clear of the player.
		Run.Until(() => Run.Vy(p) < 0, 300);
		Vector3 at = Run.Screen(p.transform.position);
		Host.TouchDown(at.x + 50, at.y - 300);
		Host.Frame();
		Host.TouchMove(at.x + 250, at.y - 300);
		Host.Frames(2);
		Assert.Equal(20, lines.GetChalkPrototype().transform.localScale.x, 2);
		Assert.True(lines.laser.GetShowFlg());
		// The beam ends at the finger and starts at the hand on that side (right-down).
		Vector3 finger = cam.ScreenToWorldPoint(new Vector3(at.x + 250, at.y - 300, 0));
		Assert.Equal(finger.x, lines.laser.mLaser.positions[1].x, 2);
		Assert.Equal("right_down", p.image_anime.CurrentClipName);
		Assert.True(lines.laser.mLaser.positions[0].x > p.transform.position.x);
		Host.TouchMove(at.x - 300, at.y + 300);
		Host.Frames(2);
		Assert.Equal("left_up", p.image_anime.CurrentClipName);
		Assert.True(lines.laser.mLaser.positions[0].x < p.transform.position.x);
		Host.TouchMove(at.x + 250, at.y - 300);
		Host.Frame();
		Host.TouchUp();
		Host.Frame();
		Assert.True(lines.GetChalkPrototype() == null);
		ChalkLine line = Named("ChalkLine(Clone)").Single().GetComponent<ChalkLine>();
		Assert.Equal(20, line.transform.localScale.x, 2);
		Assert.Equal(finger.y, line.transform.position.y, 1);
		Assert.Equal(1 - 0.02f, lines.line_gauge.Point, 4);
		Host.Frames(100);
		Assert.Equal((70 - 10.1f) / 70, line.sprite.color.a, 2);
		Play.NoErrors();
	}

	[Fact]
	public void LandingOnALineJumpsAfterAMomentAndTheClimbIsShown() {
		Player p = Run.Ready();
		Transform cam = Host.Find("Main Camera").transform;
		Run.Until(() => Run.Vy(p) < 0, 300);
		float top = cam.position.y;
		float[] jump = Run.Land(p);
		// The camera kept the top of the flight while the player fell.
		Assert.Equal(top, cam.position.y);
		Assert.Equal(p.distance_max + Scenes.CameraOffset, top, 1);
		GameObject line = Named("ChalkLine(Clone)").Single();
		Assert.InRange(jump[0], 7, 8);
		// A flat line sends it straight up.
		Assert.Equal(0, p.GetComponent<Rigidbody>().velocity.x);
		// 90 for one step on the body, less a step of gravity.
		Assert.Equal(90 * 0.02f / Scenes.PlayerMass - Scenes.Gravity * 0.02f, jump[1], 1);
		Host.Frames(80);
		Assert.True(cam.position.y > top);
		Assert.Equal(p.distance_max + Scenes.CameraOffset, cam.position.y, 1);
		Assert.DoesNotContain(line, Host.SceneObjects);
		Assert.Equal((int)p.Distance + "m", p.distance_text.text);
		Assert.True(p.Distance > 100);
		Assert.EndsWith("km/h", p.speed_display.text);
		Assert.Equal("100m OVER", Play.Get<TextMesh>("LongInfoText").text);
		Play.NoErrors();
	}

	[Fact]
	public void ItemsGiveScoreFeverChalkMagnetAndSpeed() {
		Player p = Run.Ready();
		LineGauge gauge = Play.Get<LineGauge>("LineGauge");
		for (int i = 0; i < 5; i++) Run.Draw(0, 50, 640, 50);
		Assert.Equal(1 - 5 * 0.064f, gauge.Point, 3);
		// Near the top of the flight, where the magnet can keep up.
		Run.Until(() => Run.Vy(p) < 10, 300);
		int score = p.score.score;
		GameObject[] old = Named("StarParticle(Clone)");
		Run.Put("Star", p);
		Run.Put("BigStar", p);
		Host.Frame();
		Assert.Equal(score + 110, p.score.score);
		Assert.Equal(0.03f, p.mFeverGauge.Point, 4);
		GameObject[] flying = Named("StarParticle(Clone)").Except(old).ToArray();
		Assert.Equal(2, flying.Length);
		Run.Put("Chalk", p);
		Host.Frame();
		Assert.Equal(1 - 5 * 0.064f + 0.3f, gauge.Point, 3);
		Assert.Equal("GetItemSprite_2", Named("ItemGet(Clone)").Single().GetComponent<tk2dSprite>().CurrentSpriteName);
		Run.Put("Magnet", p);
		GameObject star = Run.Put("Star", p, 15, -10);
		Host.Frame();
		Assert.True(Host.Find("PlayerMagnetArea").activeSelf);
		Run.Until(() => !Host.SceneObjects.Contains(star), 60);
		Assert.Equal(score + 120, p.score.score);
		Run.Put("SpeedUp", p);
		Host.Frames(2);
		Assert.Equal(180 * 0.02f / Scenes.PlayerMass - Scenes.Gravity * 0.02f, Run.Vy(p), 1);
		Host.Frames(150);
		Assert.Empty(Host.SceneObjects.Intersect(flying));
		Play.NoErrors();
	}

	[Fact]
	public void CannonHoldsThePlayerAndATapFiresItAlongTheBarrel() {
		Player p = Run.Ready();
		Cannon cannon = Run.Put("Cannon", p, 2, 2).GetComponent<Cannon>();
		Host.Frames(20);
		Assert.True(p.CannonFlg);
		Assert.False(p.GetComponent<MeshRenderer>().enabled);
		Assert.True(Host.Find("CannonInfo").activeSelf);
		Assert.True(Vector3.Distance(p.transform.position, cannon.transform.position) < 0.8f);
		Run.Tap(100, 900);
		Assert.False(p.CannonFlg);
		Assert.Equal(250 * 0.02f / Scenes.PlayerMass, Run.Vy(p), 1);
		Assert.False(cannon.CheckUse());
		Assert.Empty(Named("ChalkLine(Clone)"));
		Play.NoErrors();
	}

	[Fact]
	public void FullGaugeOpensFeverThatFliesThroughAndEndsInvincible() {
		Player p = Run.Ready();
		GameObject button = Host.Find("FeverButton");
		Play.Click("Player", "OnClickFeverBt");
		Assert.False(button.activeSelf);
		foreach (GameObject star in Named("BigStar")) star.transform.position = p.transform.position;
		Host.Frame();
		Assert.Equal(1f, p.mFeverGauge.Point);
		Host.Frames(2);
		Assert.True(button.activeSelf);
		// Pressed while the full bar fades out: the bar shows whole through the fever.
		Run.Until(() => p.mFeverGauge.mGauge.color.a < 1, 60);
		Play.Click("Player", "OnClickFeverBt");
		Assert.Equal(RigidbodyConstraints.FreezeAll, p.GetComponent<Rigidbody>().constraints);
		Run.Until(() => p.GetFeverFlg(), 300);
		Host.Frames(5);
		Assert.Equal(1f, p.mFeverGauge.mGauge.color.a);
		Assert.True(p.collider.isTrigger);
		Assert.True(Run.Vy(p) > 100);
		Vector3 at = Run.Screen(p.transform.position);
		Host.TouchDown(at.x, at.y - 100);
		Host.Frame();
		Assert.True(Play.Get<ChalkLineManager>("ChalkLineManager").GetChalkPrototype() == null);
		Host.TouchUp();
		bool blinked = false, unguarded = false;
		while (p.GetFeverFlg()) {
			Host.Frame();
			blinked |= p.image_anime.color.a < 0.9f;
			unguarded |= !p.guardblock.gameObject.activeSelf;
		}
		Assert.True(blinked && unguarded);
		Assert.False(button.activeSelf);
		Assert.True(p.guardblock.gameObject.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void NeedleKillsOnlyWhenNotInvincible() {
		Player p = Run.Ready();
		Run.Put("SpeedUp", p);
		Host.Frame();
		GuardBlock guard = p.guardblock;
		// Beside the player as the boost carries it past (below it, the player would land on it).
		Run.Put("Needle", p, 4, 2.4f);
		Host.Frames(20);
		Assert.Equal(Player.STATE_NORMAL, p.PlayerState);
		Assert.True(guard.transform.localScale.x > 24);
		Run.Until(() => guard.sprite.color.a < 0.5f, 200);
		Run.Put("Needle", p);
		Host.Frame();
		Assert.Equal(Player.STATE_RESULT, p.PlayerState);
		Assert.False(p.gameObject.activeSelf);
		Assert.Single(Named("DeadAnime(Clone)"));
		Play.NoErrors();
	}

	[Fact]
	public void PauseStopsTimeCutInFeverAndDrawing() {
		Player p = Run.Load();
		Play.Click("Comic", "ComicEnd");
		Host.Frames(100);
		Play.Click("Pause", "OnClickPause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Host.Find("PauseScreen").activeSelf);
		// The cut-in, 290 steps long, holds.
		Host.Frames(400);
		Assert.False(p.GetFeverFlg());
		Play.Click("Pause", "OnClickPause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Host.Find("PauseScreen").activeSelf);
		Run.Until(() => p.GetFeverFlg(), 300);
		Play.Click("Pause", "OnClickPause");
		float point = p.mFeverGauge.Point, y = p.transform.position.y;
		Host.Frames(50);
		Assert.Equal(point, p.mFeverGauge.Point);
		Assert.Equal(y, p.transform.position.y);
		Play.Click("Pause", "OnClickPause");
		Run.Until(() => !p.GetFeverFlg() && !p.collider.isTrigger, 600);
		Play.Click("Pause", "OnClickPause");
		Run.Draw(0, 50, 640, 50);
		Assert.Empty(Named("ChalkLine(Clone)"));
		Play.Click("Pause", "OnClickPause");
		Run.Draw(0, 50, 640, 50);
		Assert.Single(Named("ChalkLine(Clone)"));
		Play.NoErrors();
	}

	[Fact]
	public void FallingOffEndsTheGameWithResultsThatAreRecorded() {
		Player p = Run.FromTitle();
		Run.Start(p);
		Run.Until(() => !p.gameObject.activeSelf, 400);
		Assert.Single(Named("DeadAnime(Clone)"));
		Transform banner = Host.Find("GameOver").transform;
		float x = banner.position.x;
		GameObject result = Host.Find("Result");
		Host.Frames(128);
		Assert.True(banner.position.x < x - 300);
		Assert.False(result.activeSelf);
		Host.Frames(4);
		Assert.True(result.activeSelf);
		int stars = p.score.score, total = (int)(p.Distance + stars);
		Assert.True(stars > 0);
		Assert.Equal((int)p.Distance + "m", Play.Get<TextMesh>("ResultDistance").text);
		Assert.Equal(stars + "pt", Play.Get<TextMesh>("ResultStar").text);
		Assert.Equal(p.max_speed + "km/h", Play.Get<TextMesh>("ResultSpeed").text);
		Assert.Equal(total + "pt", Play.Get<TextMesh>("ResultTotal").text);
		Assert.Equal("" + total, PlayerPrefs.GetString("RankingScore1"));
		Assert.Equal("1", PlayerPrefs.GetString("PlayCount"));
		Assert.Equal(stars, Define.ShopPoint);
		Assert.Equal(total, GooglePlayManager.BestScores["leaderboard_total_score"]);
		Assert.Empty(GooglePlayManager.UnlockedAchievements);
		Assert.Equal(0, PlayerPrefs.GetInt("WhiteModePop"));
		Assert.Empty(Named("SystemDialog(Clone)"));
		// Retry: the record flag stands at the best height reached.
		float best = PlayerPrefs.GetFloat("LongestRecord");
		Assert.True(best > 1200);
		Assert.NotSame(p, Run.Retry());
		Assert.Equal(best, Host.Find("LongestFlag").transform.position.y, 3);
		Play.NoErrors();
	}

	[Fact]
	public void HouseAdShowsOneTimeInThreeAndOpensEachAdsStore() {
		Run.Results();
		GameObject ad = Host.Find("HouseAd");
		// Before it pops, neither button does anything.
		Play.Click("HouseAd", "ClickBatu");
		Play.Click("HouseAd", "ClickAd");
		Assert.Empty(Host.OpenedUrls);
		// Each results screen shows the ad's object and asks it to pop; a shown ad is clicked.
		var urls = new System.Collections.Generic.Dictionary<string, string>();
		int shown = 0;
		for (int i = 0; i < 300; i++) {
			ad.SetActive(true);
			Play.Click("HouseAd", "Pop", true);
			if (!ad.activeSelf) continue;
			shown++;
			string kind = ad.GetComponent<tk2dSprite>().CurrentSpriteName;
			Play.Click("HouseAd", "ClickAd");
			Assert.False(ad.activeSelf);
			urls[kind] = Host.OpenedUrls.Last();
		}
		Assert.InRange(shown, 70, 130);
		Assert.Equal(3, urls.Count);
		Assert.All(urls.Values, url => Assert.StartsWith("market://", url));
		Assert.Equal(3, urls.Values.Distinct().Count());
		// × closes a shown ad and opens nothing.
		int opened = Host.OpenedUrls.Count;
		do { ad.SetActive(true); Play.Click("HouseAd", "Pop", true); } while (!ad.activeSelf);
		Play.Click("HouseAd", "ClickBatu");
		Assert.False(ad.activeSelf);
		Assert.Equal(opened, Host.OpenedUrls.Count);
		Play.NoErrors();
	}

	// The score sent with a name from the results is the world ranking's first row on the title.
	[Fact]
	public void SentScoreShowsInTheWorldRanking() {
		Run.Results();
		Play.Click("SendScore", "StartSendScore");
		Assert.Equal("10点", Play.Get<TextMesh>("SendScoreTotal").text);
		Host.Type("Taro");
		Host.Frame();
		Play.Click("SendScore", "ClickSendScoreSendBt");
		Host.Frame();
		GameActivity.Entry entry = GameActivity.Boards[237].Single();
		Assert.Equal("　Taro", entry.name);
		Assert.Equal(10, entry.score);
		Assert.Equal(10, NakamapUnity.SentRankings.Single().score);
		Assert.False(Host.Find("SendScoreSendBt").activeSelf);
		Assert.Equal("Taro", PlayerPrefs.GetString("SaveName"));
		Run.ToTitle("OnClickTitle");
		Play.Get<TitleBase>("TitleBase").SceneState = TitleBase.SCENE_WORLD_RANKING;
		Host.Frames(30);
		WorldRankData row = Play.Get<WorldRanking>("WorldRankingView").rank_data_list[0];
		Assert.Equal("1st 　Taro 10pt", row.num_text.text + " " + row.name_text.text + " " + row.score_text.text);
		Play.NoErrors();
	}

	// A game's total of 10000 opens white-board mode: its button on the title turns it on, and the game's
	// texts, chalk, guard and blocks take its colours.
	[Fact]
	public void WhiteBoardModeOpensAtTenThousandAndRecoloursTheGame() {
		try {
			Player p = Run.FromTitle(() => Assert.False(Host.Find("WhiteModeBt").activeSelf));
			p.score.AddScore(10000);
			Run.Die(p);
			Run.ToTitle("OnClickTitle");
			Assert.True(Host.Find("WhiteModeBt").activeSelf);
			Play.Click("WhiteModeBt", "ClickWhiteMode");
			Assert.True(Define.DEFINE_WHITE_MODE_FLG);
			Play.Click("Fade", "StartFade", "Game");
			Run.Until(() => Host.Find("Player") != null, 200);
			Host.Frame();
			p = Play.Get<Player>("Player");
			Assert.Equal("マーカー", Play.Get<TextMesh>("ChalkGaugeText").text);
			Assert.Equal(Color.black, Play.Get<TextMesh>("Distance").renderer.material.color);
			Run.Start(p);
			Assert.False(p.guardblock.gameObject.activeSelf);
			Run.Draw(0, 50, 640, 50);
			Host.Frame();
			Color chalk = Named("ChalkLine(Clone)").Single().GetComponent<tk2dSprite>().color;
			Assert.Equal(0, chalk.r + chalk.g + chalk.b);
			Run.Put("BrokenBlock", p);
			Host.Frame();
			Assert.Equal(0, Play.Get<tk2dSprite>("BrokenBlock").color.r);
			Play.NoErrors();
		} finally {
			Define.DEFINE_WHITE_MODE_FLG = false;
		}
	}
}
