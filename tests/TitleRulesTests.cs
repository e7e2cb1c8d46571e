// The rules, branches and error paths the title-side jobs rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleRulesTests {
	static string Text(string obj) { return Play.Get<TextMesh>(obj).text; }
	static TitleBase Base { get { return Play.Get<TitleBase>("TitleBase"); } }
	static bool BannerShown { get { return AndroidAdMobController.Banners.Exists(b => b.IsVisible); } }
	static int Clicks { get { return Host.Sounds.Count(s => s == "se_20"); } }
	static string[] Scores { get { return Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetString("RankingScore" + i, "0")).ToArray(); } }

	static void StoreRanking(params int[] scores) {
		for (int i = 0; i < scores.Length; i++) {
			PlayerPrefs.SetString("RankingScore" + (i + 1), "" + scores[i]);
			PlayerPrefs.SetString("RankingDate" + (i + 1), "day" + (i + 1));
		}
	}

	// A score enters after those it does not beat: a tie with fifth stays out, the fifth falls off, best first.
	[Fact]
	public void RankingInsert() {
		Play.Setup();
		StoreRanking(500, 400, 300, 200, 100);
		Ranking.NewRanking(100);
		Assert.Equal(new[] { "500", "400", "300", "200", "100" }, Scores);
		Ranking.NewRanking(300);
		Assert.Equal(new[] { "500", "400", "300", "300", "200" }, Scores);
		Assert.Equal("day3", PlayerPrefs.GetString("RankingDate3"));
		Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), PlayerPrefs.GetString("RankingDate4"));
		Ranking.NewRanking(900);
		Assert.Equal(new[] { "900", "500", "400", "300", "300" }, Scores);
		PlayerPrefs.SetString("RankingScore2", "abc");
		Assert.Throws<FormatException>(() => Ranking.NewRanking(1000));
		Assert.Equal("900", PlayerPrefs.GetString("RankingScore1"));
		Play.NoErrors();
	}

	// Back from a game (StartTitle 1) the title opens on the ranking view, its intro already done.
	[Fact]
	public void StartTitleOpensOnRanking() {
		Play.Setup();
		PlayerPrefs.SetInt("StartTitle", 1);
		PlayerPrefs.SetInt("FirstPlay", 1);
		Host.LoadLevel("Title");
		Host.Frames(2);
		Assert.Equal(TitleBase.SCENE_RANKING, Base.SceneState);
		Assert.Equal(-64f, Host.Find("TitleScene").transform.localPosition.x);
		Assert.True(Host.Find("Rank1").activeSelf);
		Assert.False(Host.Find("FirstDialog").activeSelf);
		Assert.Equal(Host.Find("LogPosition").transform.position, Host.Find("TitleLogo").transform.position);
		Host.PressKey(KeyCode.Escape);
		Host.Frames(3);
		Assert.Equal(TitleBase.SCENE_TITLE, Base.SceneState);
		Assert.Equal(0, PlayerPrefs.GetInt("StartTitle"));
		Assert.Equal(0, ExchangerPluginAndroid.FinishScreenCount);
		Play.NoErrors();
	}

	// Escape on the select panel returns to the title panel instead of showing the exchanger,
	// also when the title opens on it (the results' select button).
	[Fact]
	public void EscapeOnSelectReturnsToTitle() {
		Play.Title();
		Play.Click("TitleBase", "ClickGoSelectScene");
		Host.Frames(30);
		Host.PressKey(KeyCode.Escape);
		Host.Frames(3);
		Assert.True(Host.Find("TitlePanel").activeInHierarchy);
		Assert.False(Host.Find("SelectPanel").activeInHierarchy);
		Assert.Equal(0, ExchangerPluginAndroid.FinishScreenCount);
		Play.NoErrors();
		Play.Setup();
		PlayerPrefs.SetInt("Pref_SelectSceneFlg", 1);
		Host.LoadLevel("Title");
		Host.Frames(2);
		Assert.True(Host.Find("SelectPanel").activeInHierarchy);
		Host.PressKey(KeyCode.Escape);
		Host.Frames(3);
		Assert.True(Host.Find("TitlePanel").activeInHierarchy);
		Assert.Equal(0, ExchangerPluginAndroid.FinishScreenCount);
		Play.NoErrors();
	}

	// First-play dialog: OK opens help and is remembered, so the next start shows no dialog.
	[Fact]
	public void FirstPlayOkOpensHelp() {
		Play.Title();
		Play.Click("TitleBase", "ClickFirstOk");
		Host.Frames(20);
		Assert.Equal(TitleBase.SCENE_HELP, Base.SceneState);
		Assert.Equal(64f, Host.Find("TitleScene").transform.localPosition.x);
		Host.LoadLevel("Title");
		Host.Frame();
		Assert.False(Host.Find("FirstDialog").activeSelf);
		Play.NoErrors();
	}

	// With sound off nothing plays: no title BGM, no button sounds, no typing clicks.
	[Fact]
	public void SoundOffPlaysNothing() {
		Play.Setup();
		PlayerPrefs.SetInt(Define.DEFINE_SOUND_SETTINGS, Define.SOUND_OFF);
		Host.LoadLevel("Title");
		Host.Frame();
		Play.Click("TitleBase", "ClickGoRankingScene");
		Play.Click("TitleBase", "ClickGoSelectScene");
		Host.Frames(200);
		Play.Click("SelectScene", "OnClickBlue");
		Host.Frames(200);
		Assert.Empty(Host.Sounds);
		Assert.Equal("Sound_OFF", Play.Get<tk2dSprite>("SoundBt").CurrentSpriteName);
		Play.NoErrors();
	}

	// Once unlocked, the white-board button's text and the title's texts follow the mode, and a second
	// click turns it off.
	[Fact]
	public void WhiteModeButtonTextsAndColours() {
		Play.Setup();
		PlayerPrefs.SetInt(Define.DEFINE_WHITE_MODE_POP, 1);
		Host.LoadLevel("Title");
		Host.Frame();
		Assert.Equal("オフ", Text("WhiteModeOnOff"));
		Assert.Equal(Color.white, Host.Find("WhiteModeText").GetComponent<Renderer>().material.color);
		Play.Click("WhiteModeBt", "ClickWhiteMode");
		Assert.Equal("オン", Text("WhiteModeOnOff"));
		Host.LoadLevel("Title");
		Host.Frame();
		Assert.Equal(Color.black, Host.Find("WhiteModeText").GetComponent<Renderer>().material.color);
		Play.Click("WhiteModeBt", "ClickWhiteMode");
		Assert.False(Define.DEFINE_WHITE_MODE_FLG);
		Assert.Equal("オフ", Text("WhiteModeOnOff"));
		Play.NoErrors();
	}

	// A non-Japanese system: English texts, fonts, `_en` sprites and messages.
	[Fact]
	public void EnglishTexts() {
		Play.Title();
		Play.Click("TitleBase", "ClickShare");
		string japanese = AndroidSocialGate.LastShareCaption;
		Play.Setup();
		Application.systemLanguage = SystemLanguage.English;
		PlayerPrefs.SetInt(Define.DEFINE_WHITE_MODE_POP, 1);
		Host.LoadLevel("Title");
		Host.Frame();
		Assert.Equal("title_logo_en", Play.Get<tk2dSprite>("TitleLogo").CurrentSpriteName);
		Assert.Equal("helppage_0_en", Play.Get<tk2dSprite>("HelpPage").CurrentSpriteName);
		Play.Click("HelpView", "ClickNextPage");
		Assert.Equal("helppage_1_en", Play.Get<tk2dSprite>("HelpPage").CurrentSpriteName);
		Assert.Equal("Loading", Text("LoadingText"));
		Assert.Equal("EnglishFont", Play.Get<TextMesh>("LoadingText").font.name);
		Assert.Equal("0", Text("PlayCountText"));
		Assert.Equal("Whiteboard mode:", Text("WhiteModeText"));
		Assert.EndsWith("Tips", Text("TipsLine0"));
		Play.Click("TitleBase", "ClickShare");
		Assert.False(string.IsNullOrEmpty(AndroidSocialGate.LastShareCaption));
		Assert.NotEqual(japanese, AndroidSocialGate.LastShareCaption);
		Play.Click("TitleBase", "ClickGoSelectScene");
		Host.Frames(100);
		Assert.Equal("YUKI", Text("CharName"));
		Play.NoErrors();
	}

	// Taps: the first previews a locked character; the second asks to unlock. A short balance offers
	// the shop and changes nothing; the exact balance is enough.
	[Fact]
	public void UnlockTakesLpOrOffersShop() {
		Play.Title();
		Play.Click("TitleBase", "ClickGoSelectScene");
		Host.Frames(30);
		Define.ShopPoint = 6999;
		Play.Click("SelectScene", "OnClickBlue");
		Host.Frame();
		Assert.Null(Host.Find("SystemDialog(Clone)"));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Play.Get<tk2dSprite>("CharSprite(Clone)").color);
		Assert.False(Host.Find("ChangeBt").activeSelf);
		Play.Click("SelectScene", "OnClickBlue");
		Host.Frames(70);
		Assert.StartsWith("7000LPを消費して", Text("DialogText"));
		Assert.Equal(0, PlayerPrefs.GetInt(Define.PREF_SELECT_CHAR));
		Play.Click("SystemDialog(Clone)", "OnClickOK");
		Host.Frames(30);
		Assert.Equal("SHOP", Host.Find("SelectBt1").transform.Find("Text").GetComponent<TextMesh>().text);
		Play.Click("SystemDialog(Clone)", "OnClickCancel");
		Assert.NotNull(Host.Find("ShopDialog(Clone)"));
		Assert.Equal(6999, Define.ShopPoint);
		Assert.Equal(0, PlayerPrefs.GetInt("Pref_OpenChar_1"));
		Define.ShopPoint = 7000;
		Play.Click("SelectScene", "OnClickOpenBt");
		Assert.Equal(0, Define.ShopPoint);
		Assert.Equal(1, PlayerPrefs.GetInt("Pref_OpenChar_1"));
		Assert.False(Host.Find("Lock1").activeSelf);
		Assert.True(Host.Find("ChangeBt").activeSelf);
		Assert.Contains("achievement_charactorloxyrelease", GooglePlayManager.UnlockedAchievements);
		Host.Frame();
		Assert.Equal("0 LP", Text("PointText"));
		Play.NoErrors();
	}

	// Returning from a game to select (Pref_SelectSceneFlg 1) opens select on the saved character, once.
	[Fact]
	public void SelectFlagOpensSavedCharacter() {
		Play.Setup();
		PlayerPrefs.SetInt(Define.PREF_SELECT_FLG, 1);
		PlayerPrefs.SetInt(Define.PREF_SELECT_CHAR, 2);
		PlayerPrefs.SetInt("Pref_OpenChar_2", 1);
		Host.LoadLevel("Title");
		Host.Frames(60);
		Assert.True(Host.Find("SelectPanel").activeInHierarchy);
		Assert.False(Host.Find("TitlePanel").activeInHierarchy);
		Assert.Equal("ハヤテ", Text("CharName"));
		Assert.Equal("Stand_Green_0", Play.Get<tk2dSprite>("CharSprite(Clone)").CurrentSpriteName);
		Assert.Single(Host.SceneObjects, g => g.name == "CharSprite(Clone)");
		Assert.Equal(0, PlayerPrefs.GetInt(Define.PREF_SELECT_FLG));
		Assert.Equal(2, PlayerPrefs.GetInt(Define.PREF_SELECT_CHAR));
		Play.NoErrors();
	}

	// Select texts: ~20 steps of wait, then a character every 3 steps with a click each, name before description.
	[Fact]
	public void SelectTextTypesOut() {
		Play.Title();
		Play.Click("TitleBase", "ClickGoSelectScene");
		Host.Frames(400);
		Host.Sounds.Clear();
		Play.Click("SelectScene", "OnClickBlue");
		Host.Frames(18);
		Assert.Equal("", Text("CharName"));
		Host.Frames(8);
		Assert.Equal("ロ", Text("CharName"));
		Host.Frames(7);
		Assert.Equal("ロクシー", Text("CharName"));
		Assert.Equal("", Text("CharData"));
		Host.Frames(300);
		string data = Text("CharData");
		Assert.StartsWith("町を守る女性警官", data);
		Assert.EndsWith("が溜まりやすい", data);
		Assert.Equal(4 + 1 + data.Length, Clicks);
		Play.NoErrors();
	}

	// System dialog text: nothing for 30 frames, then a character every 3 frames, one click each.
	[Fact]
	public void DialogTextTypesOut() {
		Play.Title();
		Host.Sounds.Clear();
		TapjoyPlugin.EarnForTest(300);
		Host.Frames(33);
		Assert.Equal("", Text("DialogText"));
		Host.Frame();
		Assert.Equal("G", Text("DialogText"));
		Host.Frames(27);
		Assert.Equal("Get 300 LP", Text("DialogText"));
		Host.Frames(20);
		Assert.Equal(10, Clicks);
		Play.NoErrors();
	}

	// Billing: only when ready, only known SKUs, and points only for a purchase the test made paid.
	[Fact]
	public void BillingPaysOnlyPaidPurchases() {
		Play.Title();
		Define.ShopPoint = 500;
		Play.Click("SelectScene", "OnClickDialogShop");
		Host.Frames(15);
		Play.Click("ShopDialog(Clone)", "ClickPointBt_11000");
		Assert.Equal(500, Define.ShopPoint);
		GameBillingManagerExample.PayForTest(true);
		Play.Click("ShopDialog(Clone)", "ClickPointBt_11000");
		Assert.Equal(11500, Define.ShopPoint);
		BillingManager.instance.ShowBillingWindow("999lp");
		GameBillingManagerExample.isInited = false;
		Play.Click("ShopDialog(Clone)", "ClickPointBt_4000");
		Assert.Equal(new[] { "11000lp", "11000lp" }, GameBillingManagerExample.Requested);
		Assert.Equal(11500, Define.ShopPoint);
		Play.Click("ShopDialog(Clone)", "OnClickClose");
		Host.Frames(30);
		Assert.Null(Host.Find("ShopDialog(Clone)"));
		Play.NoErrors();
	}

	// The title's ads wait 3 s after each entry to the title, and never come while select is up.
	[Fact]
	public void TitleAdsTimer() {
		Play.Title();
		Host.Frames(100);
		Play.Click("TitleBase", "ClickGoSelectScene");
		Host.Frames(200);
		Assert.False(BannerShown);
		Assert.Null(DirectTapPluginAndroid.ShownIcon);
		Play.Click("TitleBase", "ClickGoTitleScene");
		Host.Frames(100);
		Assert.False(BannerShown);
		Host.Frames(80);
		Assert.True(BannerShown);
		Assert.NotNull(DirectTapPluginAndroid.ShownIcon);
		Play.NoErrors();
	}

	// i-mobile shows by percentage; a hidden banner stays hidden when its ad reloads.
	[Fact]
	public void AdManagerCalls() {
		Play.Title();
		AdManager.Instance.iMobileSetPercentage(0);
		AdManager.Instance.ShowiMobileSpotIn();
		Assert.DoesNotContain("imobile-spot-in", IMobileSdkAdsUnityPlugin.Shown);
		AdManager.Instance.iMobileSetPercentage(100);
		AdManager.Instance.ShowiMobileSpotIn();
		Assert.Single(IMobileSdkAdsUnityPlugin.Shown, s => s == "imobile-spot-in");
		AdManager.Instance.ShowAdmobBanner(false);
		AdManager.Instance.AdmobBannerRefresh();
		Assert.False(BannerShown);
		Play.NoErrors();
	}

	// Signed out: the UI is not shown but a Connect/Back dialog; Back stays signed out; reports are dropped.
	[Fact]
	public void GooglePlaySignedOut() {
		Play.Title();
		Play.Click("TitleBase", "ClickGoogle");
		Play.Click("TitleBase", "ClickGoWorldRankingScene");
		GoogleManager.instance.ReportAchievement(GoogleManager.ACHIEVE_TYPE.HEIGHT, 0);
		Host.Frames(20);
		Assert.Empty(GooglePlayManager.ShownUI);
		Assert.Empty(GooglePlayManager.UnlockedAchievements);
		Assert.Equal("Back", Host.Find("SelectBt1").transform.Find("Text").GetComponent<TextMesh>().text);
		Play.Click("SystemDialog(Clone)", "OnClickCancel");
		Assert.False(GooglePlayConnection.CheckState());
		Play.NoErrors();
	}

	// Indexes past the end report and submit nothing; achievementdata.txt has one line per ids.xml achievement.
	[Fact]
	public void GooglePlayIndexesAndIdList() {
		Play.Title();
		GoogleManager.instance.ReportAchievement(GoogleManager.ACHIEVE_TYPE.CHAR_RELEASE, 4);
		GoogleManager.instance.SubmitLeaderBoard(1, 100);
		Assert.Empty(GooglePlayManager.UnlockedAchievements);
		Assert.Empty(GooglePlayManager.BestScores);
		string ids = System.IO.File.ReadAllText(Application.dataPath + "/Plugins/Android/res/values/ids.xml");
		string[] lines = System.IO.File.ReadAllLines(Application.dataPath + "/Manager/GoogleManager/achievementdata.txt");
		Assert.Equal(ids.Split("name=\"achievement_").Length - 1, lines.Length);
		Assert.All(lines, l => Assert.Matches("^\"achievement_[a-z0-9_]+\",$", l));
		Play.NoErrors();
		// A built game's data folder has no ids.xml: the title starts, and nothing is written.
		Play.Setup();
		Application.dataPath = System.IO.Directory.CreateTempSubdirectory().FullName;
		Host.LoadLevel("Title");
		Host.Frame();
		Assert.Empty(System.IO.Directory.GetFileSystemEntries(Application.dataPath));
		System.IO.Directory.Delete(Application.dataPath);
		Play.NoErrors();
	}

	// World ranking: the panel's view, 12 rows with ordinals and shadowed names, extra entries dropped,
	// rows past the bottom edge faded; leaving hides them.
	[Fact]
	public void WorldRankingRows() {
		Play.Title();
		for (int i = 1; i <= 13; i++) GameActivity.Current.CallSendScore(237, "P" + i, 1000 - i);
		Base.SceneState = TitleBase.SCENE_WORLD_RANKING;
		Host.Frames(30);
		WorldRankData[] rows = Play.Get<WorldRanking>("WorldRankingView").rank_data_list;
		Assert.Equal("1st 2nd 3rd 4th 11th 12th", string.Join(" ", new[] { 0, 1, 2, 3, 10, 11 }.Select(i => rows[i].num_text.text)));
		Assert.Equal("P12 988pt", rows[11].name_text.text + " " + rows[11].score_text.text);
		Assert.Equal(1f, rows[0].num_text.color.a);
		Assert.Equal(0.5f, rows[11].num_text.color.a, 3);
		Assert.Equal(0.25f, rows[11].num_text.transform.Find("ShadowText").GetComponent<TextMesh>().color.a, 3);
		Assert.Equal("P1", rows[0].name_text.transform.Find("ShadowText").GetComponent<TextMesh>().text);
		Assert.Equal(-128f, Host.Find("TitleScene").transform.localPosition.x);
		Play.Click("TitleBase", "ClickGoTitle");
		Host.Frame();
		Assert.False(rows[0].gameObject.activeSelf);
		Play.NoErrors();
	}

	// No board yet: rows wait; the rows fill once the server answers, and are not refilled later.
	[Fact]
	public void WorldRankingFillsOnce() {
		Play.Title();
		Base.SceneState = TitleBase.SCENE_WORLD_RANKING;
		Host.Frames(5);
		WorldRankData[] rows = Play.Get<WorldRanking>("WorldRankingView").rank_data_list;
		Assert.Equal("", rows[0].name_text.text);
		GameActivity.Current.CallSendScore(237, "AKI", 500);
		Host.Frame();
		Assert.Equal("AKI", rows[0].name_text.text);
		GameActivity.Current.CallSendScore(237, "BEN", 900);
		Host.Frames(5);
		Assert.Equal("AKI", rows[0].name_text.text);
		Play.NoErrors();
	}

	// Method fade: the panels switch only once the screen is black, then it reopens and hides itself.
	[Fact]
	public void MethodFadeSwitchesWhileBlack() {
		Play.Title();
		Host.Frames(20);
		Play.Click("TitleBase", "ClickGoSelectScene");
		Host.Frames(5);
		Assert.False(Host.Find("SelectPanel").activeInHierarchy);
		Host.Frames(7);
		Assert.True(Host.Find("SelectPanel").activeInHierarchy);
		Assert.True(Play.Get<tk2dSprite>("Fade").color.a > 0.8f);
		Host.Frames(15);
		Assert.False(Host.Find("Fade").activeSelf);
		Play.NoErrors();
	}

	// GlobalCameraInfo keeps the first size it is given.
	[Fact]
	public void CameraInfoSetOnce() {
		Play.Setup();
		GlobalCameraInfo.screenInitFlg = false;
		GlobalCameraInfo.SetInit(640, 1136);
		GlobalCameraInfo.SetInit(320, 480);
		Assert.Equal(640, GlobalCameraInfo.screenWidth);
		Assert.Equal(1136, GlobalCameraInfo.screenHeight);
		Play.NoErrors();
	}
}
