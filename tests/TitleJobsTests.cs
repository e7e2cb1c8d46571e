// One short test for each title-side job, started as the example's host starts it.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the title level through the shared Play helpers and the Host driver, then checks what
/// each title job leaves behind: transforms, texts, prefs, played sounds, and the counters and
/// lists kept by the plugin classes. Most tests start from Play.Title, so the world and the game's
/// statics are reset before the level loads; LocalRanking starts from Run instead. Time moves only
/// through Host.Frame and Host.Frames, so the frame counts decide when each animation or delay is
/// checked. Every test ends with Play.NoErrors, and tests run one at a time because they share
/// static state.
/// </summary>
public class TitleJobsTests {
	/// <summary>
	/// Play.Get asserts that the named object exists, so a wrong name fails with "no object" rather
	/// than returning empty text.
	/// </summary>
	static string Text(string obj) { return Play.Get<TextMesh>(obj).text; }
	static TitleBase Base { get { return Play.Get<TitleBase>("TitleBase"); } }
	/// <summary>
	/// Local x of the sliding title panel; the navigation test compares it with each view's offset.
	/// </summary>
	static float PanelX { get { return Host.Find("TitleScene").transform.localPosition.x; } }
	/// <summary>
	/// Counts only visible banners, so a banner that exists but is hidden reads as not shown.
	/// </summary>
	static bool BannerShown { get { return AndroidAdMobController.Banners.Exists(b => b.IsVisible); } }
	/// <summary>
	/// Used after reloading the level to check that managers kept across loads are not created a
	/// second time.
	/// </summary>
	static int Count<T>() where T : Component { return Host.SceneObjects.Count(g => g.GetComponent<T>() != null); }

	// Managers, title BGM, Google Play, the intro animations and the ads 3 s later.
	[Fact]
	public void TitleScreen() {
		Play.Title();
		Host.Frames(30);
		// After 30 frames the start button still has zero scale, so its intro has not grown it
		// yet.
		Assert.Equal(0f, Host.Find("StartBt").transform.localScale.x);
		Host.Frames(100);
		// At 130 frames neither ad is up, and by 160 both are, which places the ad delay between
		// those two checks.
		Assert.False(BannerShown);
		Assert.Null(DirectTapPluginAndroid.ShownIcon);
		Host.Frames(30);
		Assert.True(BannerShown);
		Assert.NotNull(DirectTapPluginAndroid.ShownIcon);
		Assert.Equal("bgm_title", Play.Bgm);
		Assert.True(GooglePlayConnection.CheckState());
		// Compared to 3 decimal places so rounding at the end of the scale tween still passes.
		Assert.Equal(1f, Host.Find("StartBt").transform.localScale.x, 3);
		Assert.Equal(Host.Find("LogPosition").transform.position, Host.Find("TitleLogo").transform.position);
		// The star only has to end within 3 units of its target position, not exactly on it.
		Assert.InRange(Vector3.Distance(Host.Find("StarPosition0").transform.position, Host.Find("TitleStar0").transform.position), 0f, 3f);
		// Fresh prefs give a zero best score and a zero play count.
		Assert.Equal("0 pt", Text("BestScoreText"));
		Assert.Equal("0回", Text("PlayCountText"));
		Assert.StartsWith("Tips その", Text("TipsLine0"));
		// Reloading Title in the same session must leave exactly one of each manager.
		Host.LoadLevel("Title");
		Host.Frame();
		Assert.Equal(1, Count<SoundManager>());
		Assert.Equal(1, Count<AdManager>());
		Assert.Equal(1, Count<BillingManager>());
		Assert.Equal(1, Count<GoogleManager>());
		Play.NoErrors();
	}

	// The panel slides to each view's offset; first start shows the first-play dialog.
	[Fact]
	public void TitleNavigation() {
		Play.Title();
		// On a first start the dialog is already active after the single frame Play.Title runs.
		Assert.True(Host.Find("FirstDialog").activeSelf);
		Play.Click("TitleBase", "ClickFirstCancel");
		Assert.False(Host.Find("FirstDialog").activeSelf);
		Play.Click("TitleBase", "ClickGoRankingScene");
		Host.Frames(20);
		// Ranking sits at -64, the title at 0, help at 64 and achievements at 128; the 128 slide
		// is given 40 frames instead of 20.
		Assert.Equal(-64f, PanelX);
		Play.Click("TitleBase", "ClickGoTitle");
		Host.Frames(20);
		Assert.Equal(0f, PanelX);
		Play.Click("TitleBase", "ClickGoHelpScene");
		Host.Frames(20);
		Assert.Equal(64f, PanelX);
		Play.Click("TitleBase", "ClickGoAchieveScene");
		Host.Frames(40);
		Assert.Equal(128f, PanelX);
		// The first Escape only slides a side view back to 0; the second Escape, now on the title,
		// asks the exchanger plugin for its finish screen.
		Host.PressKey(KeyCode.Escape);
		Host.Frames(40);
		Assert.Equal(0f, PanelX);
		Assert.Equal(0, ExchangerPluginAndroid.FinishScreenCount);
		Host.PressKey(KeyCode.Escape);
		Host.Frames(3);
		Assert.Equal(1, ExchangerPluginAndroid.FinishScreenCount);
		Play.NoErrors();
	}

	// Each game's total enters the ranking; after a game the title opens on it, and its best
	// score shows on the title.
	[Fact]
	public void LocalRanking() {
		Run.Results();
		Player p = Run.Retry();
		// The retried game collects a BigStar before dying, and its total is expected at the top
		// of the ranking as 100pt.
		Run.Put("BigStar", p);
		Host.Frame();
		Run.Die(p);
		Run.ToTitle("OnClickTitle");
		Host.Frame();
		Assert.Equal("100 pt", Text("BestScoreText"));
		RankData[] rows = Play.Get<Ranking>("RankingView").rank_data_list;
		// Leaving through OnClickTitle reopens the title on the ranking view, so its rows are
		// already active.
		Assert.True(rows[0].gameObject.activeInHierarchy);
		Assert.Equal(new[] { "1st", "2nd", "3rd" }, rows.Take(3).Select(r => r.num_text.text));
		// Totals are listed highest first: 100, then 10, then 0.
		Assert.Equal(new[] { "100pt", "10pt", "0pt" }, rows.Take(3).Select(r => r.score_text.text));
		Assert.Equal(System.DateTime.Now.ToString("yyyy/MM/dd"), rows[0].date_text.text);
		// The third row keeps the dash date that stands in for a date, while the top row carries
		// today's date in yyyy/MM/dd.
		Assert.Equal("ーーーーーーー", rows[2].date_text.text);
		Play.NoErrors();
	}

	// The next button cycles pages 0-3 and back to 0.
	[Fact]
	public void HelpPages() {
		Play.Title();
		Play.Click("TitleBase", "ClickGoHelpScene");
		tk2dSprite page = Play.Get<tk2dSprite>("HelpPage");
		Assert.Equal("helppage_0", page.CurrentSpriteName);
		string seen = "";
		// Four clicks from page 0 step through 1, 2 and 3, then wrap back to 0.
		for (int i = 0; i < 4; i++) {
			Play.Click("HelpView", "ClickNextPage");
			seen += page.CurrentSpriteName + " ";
		}
		Assert.Equal("helppage_1 helppage_2 helppage_3 helppage_0 ", seen);
		// Opening help records an analytics event with this path.
		Assert.Contains("アクティブ/ボタン/ヘルプ/1", GameActivity.AnalyticsEvents);
		Play.NoErrors();
	}

	// The sound button turns BGM and sound effects off and on again.
	[Fact]
	public void SoundSetting() {
		Play.Title();
		Play.Click("SoundBt", "ClickSoundBt");
		// The pref is 1 while sound is off and 0 while it is on.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundSettings"));
		Assert.Equal("Sound_OFF", Play.Get<tk2dSprite>("SoundBt").CurrentSpriteName);
		Assert.Null(Play.Bgm);
		// Cleared so the next check sees only sounds played while navigating with sound off, which
		// must be none.
		Host.Sounds.Clear();
		Play.Click("TitleBase", "ClickGoRankingScene");
		Assert.Empty(Host.Sounds);
		Play.Click("SoundBt", "ClickSoundBt");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundSettings"));
		Assert.Equal("Sound_ON", Play.Get<tk2dSprite>("SoundBt").CurrentSpriteName);
		Assert.Equal("bgm_title", Play.Bgm);
		// Turning sound back on restarts the title BGM and then plays se_5, in that order.
		Assert.Equal(new[] { "bgm_title", "se_5" }, Host.Sounds);
		Play.NoErrors();
	}

	// To the select panel; names type out; pose toggles; an unlocked choice is saved with a comment.
	[Fact]
	public void CharacterSelect() {
		Play.Title();
		Play.Click("TitleBase", "ClickGoSelectScene");
		Host.Frames(30);
		Assert.True(Host.Find("SelectPanel").activeInHierarchy);
		Assert.False(Host.Find("TitlePanel").activeInHierarchy);
		// The extra 300 frames let the name and the description finish typing out.
		Host.Frames(300);
		Assert.Equal("ユウキ", Text("CharName"));
		Assert.StartsWith("正義感が強い熱血漢", Text("CharData"));
		// OnClickChange switches to the other pose, so the sprite name ends in 1 instead of 0.
		Play.Click("SelectScene", "OnClickChange");
		Host.Frame();
		Assert.Equal("Stand_Red_1", Play.Get<tk2dSprite>("CharSprite(Clone)").CurrentSpriteName);
		// After OnClickDebug, a first green click only previews Stand_Green_0; a second click
		// opens a dialog whose OK unlocks the character.
		Play.Click("SelectScene", "OnClickDebug");
		Play.Click("SelectScene", "OnClickGreen");
		Host.Frame();
		Assert.Equal("Stand_Green_0", Play.Get<tk2dSprite>("CharSprite(Clone)").CurrentSpriteName);
		Play.Click("SelectScene", "OnClickGreen");
		Host.Frames(20);
		Play.Click("SystemDialog(Clone)", "OnClickOK");
		Host.Frames(300);
		Assert.Equal("ハヤテ", Text("CharName"));
		// The unlock leaves 0 LP and hides Lock2.
		Assert.Equal("0 LP", Text("PointText"));
		Assert.False(Host.Find("Lock2").activeSelf);
		// A third green click selects the character: the pref stores 2 and the comment balloon
		// shows for less than 120 frames.
		Play.Click("SelectScene", "OnClickGreen");
		Assert.Equal(2, PlayerPrefs.GetInt(Define.PREF_SELECT_CHAR));
		Assert.True(Host.Find("CommentBalloon").activeSelf);
		Assert.Equal("comment_2", Play.Get<tk2dSprite>("CommentBalloon").CurrentSpriteName);
		Host.Frames(120);
		Assert.False(Host.Find("CommentBalloon").activeSelf);
		Play.NoErrors();
	}

	// The shop slides in, buying answers unpaid, reward opens the offer wall, the shop leaves.
	[Fact]
	public void Shop() {
		Play.Title();
		Play.Click("SelectScene", "OnClickDialogShop");
		Host.Frames(30);
		GameObject shop = Host.Find("ShopDialog(Clone)");
		Assert.Equal(0f, shop.transform.Find("Dialog").position.x);
		// After 30 frames the dialog has reached x 0 and the fade behind it has an alpha of at
		// least 0.8.
		Assert.True(shop.transform.Find("Fade").GetComponent<tk2dSprite>().color.a >= 0.8f);
		Play.Click("ShopDialog(Clone)", "ClickPointBt_1000");
		// The purchase request is recorded, but with no payment answer the shop points stay at 0.
		Assert.Equal(new[] { "1000lp" }, GameBillingManagerExample.Requested);
		Assert.Equal(0, Define.ShopPoint);
		Play.Click("ShopDialog(Clone)", "ClickUserDialogOpen");
		Assert.True(Host.Find("UserDialog").activeSelf);
		Play.Click("ShopDialog(Clone)", "ClickUserDialogClose");
		Assert.False(Host.Find("UserDialog").activeSelf);
		// Reward opens the offer wall once, and 30 frames later the shop dialog has been
		// destroyed.
		Play.Click("ShopDialog(Clone)", "ClickReward");
		Assert.Equal(1, TapjoyPlugin.OffersShown);
		Host.Frames(30);
		Assert.Null(Host.Find("ShopDialog(Clone)"));
		Play.NoErrors();
	}

	// A dialog slides in, types its text, and its button sends the message and closes it.
	[Fact]
	public void SystemDialogs() {
		Play.Title();
		// Clicking while connected disconnects, so asking for achievements then brings up the
		// dialog instead of the achievements UI.
		Play.Click("TitleBase", "ClickGoogle");
		Assert.False(GooglePlayConnection.CheckState());
		Play.Click("TitleBase", "ClickShowAchievement");
		Host.Frames(150);
		GameObject dialog = Host.Find("SystemDialog(Clone)");
		Assert.Equal(0f, dialog.transform.Find("Dialog").position.x);
		// The dialog text holds a platform newline between its two lines.
		Assert.Equal("Google+に接続されて" + System.Environment.NewLine + "いません", Text("DialogText"));
		Assert.Equal("Connect", Host.Find("SelectBt0").transform.Find("Text").GetComponent<TextMesh>().text);
		// OK on this dialog reconnects before the dialog slides out.
		Play.Click("SystemDialog(Clone)", "OnClickOK");
		Assert.True(GooglePlayConnection.CheckState());
		Host.Frames(30);
		Assert.Null(Host.Find("SystemDialog(Clone)"));
		Play.NoErrors();
	}

	// Sign-in toggles; achievements and leaderboard UI shown when connected; reports kept
	// (achievementdata.txt: TitleRulesTests.GooglePlayIndexesAndIdList).
	[Fact]
	public void GooglePlay() {
		Play.Title();
		Assert.True(GooglePlayConnection.CheckState());
		Play.Click("TitleBase", "ClickShowAchievement");
		Play.Click("TitleBase", "ClickGoWorldRankingScene");
		// The two UI requests are recorded in click order.
		Assert.Equal(new[] { "achievements", "leaderboard leaderboard_total_score" }, GooglePlayManager.ShownUI);
		// Play-time level 2 is expected to unlock the 200-plays achievement id.
		GoogleManager.instance.ReportAchievement(GoogleManager.ACHIEVE_TYPE.PLAY_TIME, 2);
		GoogleManager.instance.SubmitLeaderBoard(0, 4321);
		Assert.Contains("achievement_200_times_the_number_of_plays", GooglePlayManager.UnlockedAchievements);
		Assert.Equal(4321, GooglePlayManager.BestScores["leaderboard_total_score"]);
		// Two clicks toggle sign-in off and then back on.
		Play.Click("TitleBase", "ClickGoogle");
		Assert.False(GooglePlayConnection.CheckState());
		Play.Click("TitleBase", "ClickGoogle");
		Assert.True(GooglePlayConnection.CheckState());
		Play.NoErrors();
	}

	// The ads the title asks for, GameFeat, share, and Tapjoy points added to LP with a dialog.
	[Fact]
	public void AdsAndPoints() {
		Play.Title();
		Play.Click("TitleBase", "ClickGameFeat");
		// The title's GameFeat button shows the spot wall, while AdManager.ShowGameFeat counts
		// separately on the GameFeat plugin.
		Assert.Equal(new[] { "imobile-spot-wall" }, IMobileSdkAdsUnityPlugin.Shown);
		Play.Click("TitleBase", "ClickShare");
		Assert.False(string.IsNullOrEmpty(AndroidSocialGate.LastShareCaption));
		AdManager.Instance.ShowGameFeat();
		Assert.Equal(1, GameFeatUnityPlugin.ShowCount);
		Define.ShopPoint = 1000;
		// Earning 300 on top of 1000 gives 1300 at once; the dialog reporting it appears within
		// 100 frames; spending 100 leaves 1200.
		TapjoyPlugin.EarnForTest(300);
		Assert.Equal(1300, Define.ShopPoint);
		Host.Frames(100);
		Assert.Equal("Get 300 LP", Text("DialogText"));
		Assert.True(Host.Find("WarningBt").activeSelf);
		Play.Click("SystemDialog(Clone)", "OnClickOK");
		AdManager.Instance.TapJoyExpendPoint(100);
		Assert.Equal(1200, AdManager.Instance.TapJoyGetPoint());
		Host.Frames(30);
		Assert.Null(Host.Find("SystemDialog(Clone)"));
		Play.NoErrors();
	}

	// Lobi chat and ranking open.
	[Fact]
	public void Lobi() {
		Play.Title();
		Play.Click("TitleBase", "ClickLobiChat");
		Play.Click("TitleBase", "ClickLobiRanking");
		// Each Lobi button opens its view exactly once.
		Assert.Equal(1, NakamapUnity.ChatViewCount);
		Assert.Single(NakamapUnity.OpenedRankings);
		Play.NoErrors();
	}

	// The start button fades to black, stops the BGM and loads the game level.
	[Fact]
	public void SceneChange() {
		Play.Title();
		Host.Frames(20);
		Assert.False(Host.Find("Fade").activeSelf);
		Assert.Equal("ロード中", Text("LoadingText"));
		// After 5 frames the fade is part-way, with alpha between 0.3 and 0.7, and Title is still
		// loaded; by 15 frames Game has replaced it.
		Play.Click("Fade", "StartFade", "Game");
		Host.Frames(5);
		Assert.InRange(Play.Get<tk2dSprite>("Fade").color.a, 0.3f, 0.7f);
		Assert.Equal("Title", Application.loadedLevelName);
		Host.Frames(10);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Null(Host.Find("TitleBase"));
		Assert.NotEqual("bgm_title", Play.Bgm);
		Play.NoErrors();
	}

	// FPS readout, text colours, shadows and blinking texts, immersive mode through one kept object.
	[Fact]
	public void SmallParts() {
		Play.Title();
		Host.Frames(60);
		string fps = Play.Get<tk2dTextMesh>("FPS").text;
		Assert.StartsWith("FPS:", fps);
		// Substring(4) skips "FPS:", and the invariant culture keeps the decimal point parsing the
		// same on any locale.
		Assert.InRange(float.Parse(fps.Substring(4), System.Globalization.CultureInfo.InvariantCulture), 45f, 55f);
		// The channels are 200, 60 and 20 out of 255.
		Assert.Equal(new Color(200f / 255f, 60f / 255f, 20f / 255f), Play.Get<TextMesh>("BestTitle").color);
		TextMesh shadow = Host.Find("BestScoreText").transform.Find("ShadowText").GetComponent<TextMesh>();
		Assert.Equal("0 pt", shadow.text);
		Assert.Equal(new Color(0, 0, 0, 0.7f), shadow.color);
		float[] alphas = new float[20];
		Renderer blink = Host.Find("StartText").GetComponent<Renderer>();
		// Twenty frames of the blinking text's alpha must reach a low of 0.2 to 0.4 and a high of
		// 1 to 1.1.
		for (int i = 0; i < 20; i++) { Host.Frame(); alphas[i] = blink.material.color.a; }
		Assert.InRange(alphas.Min(), 0.2f, 0.4f);
		Assert.InRange(alphas.Max(), 1f, 1.1f);
		Assert.Equal("Facebook loaded IOSFacebook", PluginLog.Lines.First(l => l.StartsWith("Facebook")));
		Assert.True(AndroidNative.ImmersiveModeEnabled);
		// Reloading must keep a single ImmersiveMode object, and no frame is run between the load
		// and the count.
		Host.LoadLevel("Title");
		Assert.Equal(1, Count<ImmersiveMode>());
		Play.NoErrors();
	}
}
