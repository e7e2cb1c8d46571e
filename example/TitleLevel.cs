// The "Title" level: title panel with its ranking, world ranking, help and achievement views beside it
// (TitleBase slides the panel by 64 units a view), the character select panel, the fade and the
// first-play dialog; and the character preview prefab the select panel instantiates.
using System;
using UnityEngine;

namespace Example {
	public static partial class Scenes {
		/// <summary>
		/// Character preview prefab built by TitlePrefabs; SelectPanel hands it to
		/// SelectScene.CharSpritePref, so TitlePrefabs must have run before a Title level is built.
		/// </summary>
		static GameObject CharPreview;
		/// <summary>
		/// Order matters: index i pairs icon_i with the OnClick message for CharColors[i], and it
		/// matches SelectCharSprite.CHAR_NAME, which builds Stand_ names from the same index.
		/// </summary>
		static readonly string[] CharColors = { "Red", "Blue", "Green", "Yellow", "Pink" };

		static void TitlePrefabs() {
			GameObject preview = Obj("CharSprite", null, -12, 8, -1);
			Sprite(preview, "Stand_Red_0");
			preview.AddComponent<SelectCharSprite>();
			// Both poses of every color are registered because SelectCharSprite looks sprites up
			// by name; Stand_Blue_1, for example, exists only through this line.
			foreach (string c in CharColors) AddNames("Stand_" + c + "_0", "Stand_" + c + "_1");
			CharPreview = Host.MakePrefab(preview);
		}

		public static void Title() {
			// Managers come first: TitleView finds the SoundManager object by name for Tips.
			Managers();
			GameObject cam = Camera2D("Main Camera", 0, 0, -100).gameObject;
			// The MainCamera tag is what Unity's Camera.main looks for.
			cam.tag = "MainCamera";
			cam.AddComponent<GlobalCameraInfo>();

			// Made before TitleBase so that its Start runs first: the title may open straight on select.
			GameObject selectRoot = Obj("SelectScene");
			TitleBase title = Obj("TitleBase").AddComponent<TitleBase>();
			GameObject tb = title.gameObject;
			// The fade must exist before SelectPanel runs, because its GoBt targets title.fade.
			title.fade = FadeObject();

			TitleScene scene = Obj("TitleScene").AddComponent<TitleScene>();
			GameObject panel = Obj("TitlePanel", scene.gameObject);
			scene.mMyObject = panel;
			// TitleAnimation receives its list of animated buttons later, at the end of TitleView.
			scene.mAnimation = panel.AddComponent<TitleAnimation>();
			title.m_TitleScene = scene;
			title.Title = panel;
			// The views sit side by side along x under one panel: title at 0, ranking at 64, world
			// ranking at 128, help at -64 and achievements at -128.
			TitleView(panel, title);
			title.Ranking = RankingView(panel, title);
			title.world_ranking = WorldRankingView(panel, title);
			HelpView(panel, title);
			GameObject achieve = Obj("AchieveView", panel, -128);
			achieve.AddComponent<AchieveScene>();
			Label("AchieveTitle", achieve, 0, 44, "実績", "ACHIEVEMENTS");
			Button("ShowAchievementBt", achieve, 0, 0, "bt_achievement_list", tb, "ClickShowAchievement");
			Button("AchieveBackBt", achieve, -22, -48, "bt_back", tb, "ClickGoTitle");

			// Built into selectRoot, the object created before TitleBase.
			title.m_SelectScene = SelectPanel(selectRoot, title);

			// At z -30 the dialog is in front of the panels; FirstDialog is left active, while
			// ExDialog below is an empty, inactive object.
			title.FirstDialog = Obj("FirstDialog", null, 0, 0, -30);
			Sprite(title.FirstDialog, "dialog_frame");
			Label("Text", title.FirstDialog, 0, 8, "はじめてのプレイです" + Environment.NewLine + "遊び方を見ますか？", "First time playing?" + Environment.NewLine + "See how to play?");
			Label("Text", Button("FirstOkBt", title.FirstDialog, -12, -12, "dialog_button", tb, "ClickFirstOk"), 0, 0, "OK", "OK");
			Label("Text", Button("FirstCancelBt", title.FirstDialog, 12, -12, "dialog_button", tb, "ClickFirstCancel"), 0, 0, "CANCEL", "CANCEL");
			title.ExDialog = Obj("ExDialog", null, 0, 0, -30);
			title.ExDialog.SetActive(false);

			// Near the top edge, since the camera's half height is 56.8 units; z -60 puts the
			// counter nearer the camera than the fade at -50.
			GameObject fps = Obj("FPS", null, 24, 54, -60);
			fps.AddComponent<tk2dTextMesh>();
			fps.AddComponent<TextMeshObject>();
			fps.AddComponent<FrameRate>();
			Obj("FacebookLoader").AddComponent<Facebook.IOSFacebookLoader>();
			GameObject info = Obj("AppInfo");
			info.AddComponent<GoogleAnalytics>();
			PackageAppInfo app = info.AddComponent<PackageAppInfo>();
			app.packageName = "com.example.game";
			app.versionName = "1.0";
			app.versionCode = "1";
		}

		// Fades the screen open at the start; StartFade/MethodFade close it again.
		static Fade FadeObject() {
			// At z -50 the fade is nearer the camera at z -100 than the dialogs at -30 and -40, so
			// it covers them.
			GameObject go = Obj("Fade", null, 0, 0, -50);
			Sprite(go, "fade_black");
			Fade fade = go.AddComponent<Fade>();
			fade.per_text = Label("LoadingText", go, 16, -50, "ロード中", "Loading");
			fade.load_effect = Obj("LoadEffect", go, 28, -50);
			Sprite(fade.load_effect, "load_circle");
			return fade;
		}

		/// <summary>
		/// All three settings are created so callers can fill any of them, then set the matching
		/// flag.
		/// </summary>
		static TitleMoveAnim Anim(GameObject go) {
			TitleMoveAnim anim = go.AddComponent<TitleMoveAnim>();
			anim.moveSetting = new TitleMoveAnim.MoveSetting();
			anim.colorSetting = new TitleMoveAnim.ColorSetting();
			anim.scaleSetting = new TitleMoveAnim.ScaleSetting();
			return anim;
		}

		static void TitleView(GameObject panel, TitleBase title) {
			GameObject tb = title.gameObject;
			// z 10 keeps the background behind everything else on the panel.
			Sprite(Obj("TitleBg", panel, 0, 0, 10), "title_bg");

			// The character starts 60 units below centre; CharPosition, LogPosition and the logo
			// are separate objects whose positions TitleLog is given.
			GameObject chara = Obj("TitleChara", panel, 0, -60);
			Sprite(chara, "title_chara");
			TitleLog log = chara.AddComponent<TitleLog>();
			log.CharPosition = Obj("CharPosition", panel, 0, 12);
			log.LogPosition = Obj("LogPosition", panel, 0, 38);
			log.LogObj = Obj("TitleLogo", panel, 0, 80, -1);
			Sprite(log.LogObj, "title_logo");
			// LanguageTex holds both logo sprite names, so the English one is registered below
			// even though the logo starts on the Japanese sprite.
			LanguageTex logoTex = log.LogObj.AddComponent<LanguageTex>();
			logoTex.Japanese = "title_logo";
			logoTex.English = "title_logo_en";
			AddNames("title_logo_en");

			// Each row is a star's x and home y; every star starts at that x and at y -80. For i =
			// 2: start (-27, -80), home (-27, 26), LEFT, interval 0.4.
			float[,] stars = { { -24, 46 }, { 24, 48 }, { -27, 26 }, { 27, 24 } };
			for (int i = 0; i < 4; i++) {
				GameObject star = Obj("TitleStar" + i, panel, stars[i, 0], -80);
				Sprite(star, "title_star");
				TitleStar ts = star.AddComponent<TitleStar>();
				ts.vect = i % 2 == 0 ? TitleStar.VEC.LEFT : TitleStar.VEC.RIGHT;
				ts.myInterval = 0.2f + 0.1f * i;
				ts.HomePosition = Obj("StarPosition" + i, panel, stars[i, 0], stars[i, 1]);
			}
			// Ballon 0 goes LEFT with interval 0.3 and home x -18; ballon 1 goes RIGHT with
			// interval 0.5 and home x 18; both homes are at y 0.
			for (int i = 0; i < 2; i++) {
				GameObject ballon = Obj("TitleBallon" + i, panel, 0, -80);
				Sprite(ballon, "title_ballon_" + i);
				TitleBallon tbl = ballon.AddComponent<TitleBallon>();
				tbl.vect = i == 0 ? TitleBallon.VEC.LEFT : TitleBallon.VEC.RIGHT;
				tbl.myInterval = 0.3f + 0.2f * i;
				tbl.HomePosition = Obj("BallonPosition" + i, panel, i == 0 ? -18 : 18, 0);
			}

			BestScore best = Obj("BestScore", panel, -16, -14).AddComponent<BestScore>();
			best.best_title_text = Label("BestTitle", best.gameObject, 0, 3, "ベストスコア", "BEST SCORE");
			best.best_title_text.gameObject.AddComponent<SetTextMeshColor>();
			best.best_score_text = Text(Obj("BestScoreText", best.gameObject, 0, -3));
			Shadow(best.best_score_text);
			// PlayCount starts far left at x -150, with its home mark at x 16 beside BestScore at
			// -16.
			PlayCount count = Obj("PlayCount", panel, -150, -14).AddComponent<PlayCount>();
			count.HomePosition = Obj("PlayCountPosition", panel, 16, -14);
			count.play_title_text = Label("PlayTitle", count.gameObject, 0, 3, "プレイ回数", "PLAYS");
			count.play_count_text = Text(Obj("PlayCountText", count.gameObject, 0, -3));
			Shadow(count.play_count_text);

			// Tips starts at y -130 with its home mark at -28; its six lines sit 2 units apart,
			// from y 5 down to -5.
			Tips tips = Obj("Tips", panel, 0, -130).AddComponent<Tips>();
			Sprite(tips.gameObject, "tips_board");
			tips.TipsPosition = Obj("TipsPosition", panel, 0, -28);
			tips.title_base = title;
			// Relies on Managers having created the SoundManager object earlier in Title.
			tips.sound_manager = Host.Find("SoundManager").GetComponent<SoundManager>();
			tips.text_text = new TextMesh[6];
			for (int i = 0; i < 6; i++) tips.text_text[i] = Text(Obj("TipsLine" + i, tips.gameObject, 0, 5 - 2 * i, -1));

			GameObject start = Button("StartBt", panel, 0, -38, "bt_start", tb, "ClickGoSelectScene");
			TitleMoveAnim anim = Anim(start);
			anim.ScaleFlg = true;
			// The start button scales up from zero over 0.5 s after a 1 s delay.
			anim.scaleSetting.x = anim.scaleSetting.y = 0;
			anim.scaleSetting.useTime = 0.5f;
			anim.scaleSetting.delay = 1.0f;
			// Eleven slots: the start button, its light and the nine table buttons below, which
			// are stored at 2 + i; adding a table row means growing this array.
			TitleMoveAnim[] anims = new TitleMoveAnim[11];
			anims[0] = anim;
			GameObject light = Obj("StartLight", start, 0, 0, -0.5f);
			Sprite(light, "bt_start_light");
			anim = Anim(light);
			anim.ColorFlg = true;
			anim.colorSetting.startColor = new Color(1, 1, 1, 0);
			anim.colorSetting.endColor = new Color(1, 1, 1, 1);
			anim.colorSetting.useTime = 1.0f;
			anim.colorSetting.delay = 1.5f;
			// The light's alpha runs from 0 to 1 over 1 s after a 1.5 s delay, with pinponRoop
			// set.
			anim.colorSetting.pinponRoop = true;
			anims[1] = anim;
			TextMesh startText = Label("StartText", start, 0, 0, "スタート", "START");
			startText.gameObject.AddComponent<NewText>().color = new Color(1, 1, 1, 0.3f);

			object[,] buttons = {
				{ "RankingBt", "bt_ranking", "ClickGoRankingScene" }, { "WorldRankingBt", "bt_world_ranking", "ClickGoWorldRankingScene" },
				{ "AchieveBt", "bt_achieve", "ClickGoAchieveScene" }, { "HelpBt", "bt_help", "ClickGoHelpScene" }, { "GoogleBt", "bt_google", "ClickGoogle" },
				{ "ShareBt", "bt_share", "ClickShare" }, { "GameFeatBt", "bt_gamefeat", "ClickGameFeat" },
				{ "LobiChatBt", "bt_lobi_chat", "ClickLobiChat" }, { "LobiRankingBt", "bt_lobi_ranking", "ClickLobiRanking" } };
			for (int i = 0; i < buttons.GetLength(0); i++) {
				// The first five buttons form a row at y -46, from x -24 to 24 in steps of 12; the
				// rest form a row at y -53 starting at x -24, so GameFeatBt (i = 6) lands at (-12,
				// -53) and SoundBt takes x 24 of that row.
				GameObject bt = Button((string)buttons[i, 0], panel, i < 5 ? -24 + 12 * i : -24 + 12 * (i - 5), i < 5 ? -46 : -53, (string)buttons[i, 1], tb, (string)buttons[i, 2]);
				// Only the second row is tagged TitleBt.
				if (i >= 5) bt.tag = "TitleBt";
				anim = Anim(bt);
				anim.MoveFlg = true;
				anim.moveSetting.y = -70;
				anim.moveSetting.useTime = 0.4f;
				// Each button moves with y -70 over 0.4 s, delayed 1.2 s plus 0.05 s per index, so
				// LobiRankingBt (i = 8) waits 1.6 s.
				anim.moveSetting.delay = 1.2f + 0.05f * i;
				anims[2 + i] = anim;
			}
			title.m_TitleScene.mAnimation.mAnimationObj = anims;
			// Found by name, so it depends on the GoogleBt entry in the table.
			GameObject googleMark = Obj("GoogleMark", panel.transform.FindChild("GoogleBt").gameObject, 3, 3, -0.5f);
			Sprite(googleMark, "google_mark");
			googleMark.AddComponent<bigandsmall>();

			// The target cannot exist until the button is made, so the next line points it at
			// itself; SoundBt switches to Sound_OFF by name, hence the AddNames call.
			GameObject sound = Button("SoundBt", panel, 24, -53, "Sound_ON", null, "ClickSoundBt");
			sound.GetComponent<ButtonLink>().target = sound;
			sound.AddComponent<SoundBt>();
			AddNames("Sound_OFF");

			// Same self-targeting as SoundBt: ClickWhiteMode goes to the button's own object.
			GameObject white = Button("WhiteModeBt", panel, 0, 30, "bt_white_mode", null, "ClickWhiteMode");
			white.GetComponent<ButtonLink>().target = white;
			WhiteModeBt wm = white.AddComponent<WhiteModeBt>();
			wm.text_sound = Text(Obj("WhiteModeText", white, -4, 0, -1));
			wm.text_sound.gameObject.AddComponent<WhiteModeTextColor>();
			wm.text_on_off = Text(Obj("WhiteModeOnOff", white, 12, 0, -1));
		}

		static GameObject RankingView(GameObject panel, TitleBase title) {
			// Five rows from y 28 down to -20, 12 units apart; each row number is tinted (1, 0.8,
			// 0.2) by TextColor.
			GameObject view = Obj("RankingView", panel, 64);
			Ranking ranking = view.AddComponent<Ranking>();
			ranking.title_base = title;
			Label("RankingTitle", view, 0, 44, "ランキング", "RANKING");
			ranking.rank_data_list = new RankData[5];
			for (int i = 0; i < 5; i++) {
				RankData row = Obj("Rank" + (i + 1), view, 0, 28 - 12 * i).AddComponent<RankData>();
				row.num_text = Text(Obj("Num", row.gameObject, -22, 0));
				row.num_text.gameObject.AddComponent<TextColor>().color = new Color(1f, 0.8f, 0.2f);
				row.date_text = Text(Obj("Date", row.gameObject, -6, 0));
				row.score_text = Text(Obj("Score", row.gameObject, 18, 0));
				ranking.rank_data_list[i] = row;
			}
			Button("RankingBackBt", view, -22, -48, "bt_back", title.gameObject, "ClickGoTitle");
			return view;
		}

		static WorldRanking WorldRankingView(GameObject panel, TitleBase title) {
			GameObject view = Obj("WorldRankingView", panel, 128);
			WorldRanking world = view.AddComponent<WorldRanking>();
			world.title_base = title;
			Label("WorldRankingTitle", view, 0, 46, "ワールドランキング", "WORLD RANKING");
			// Twelve rows at y 35 - 7i run from 35 to -42, between the TopFade mark at 36 and the
			// BottomFade mark at -41; every row keeps both marks.
			GameObject top = Obj("TopFade", view, 0, 36), bottom = Obj("BottomFade", view, 0, -41);
			world.rank_data_list = new WorldRankData[12];
			for (int i = 0; i < 12; i++) {
				WorldRankData row = Obj("WorldRank" + (i + 1), view, 0, 35 - 7 * i).AddComponent<WorldRankData>();
				row.TopFade = top;
				row.BottomFade = bottom;
				// The three texts sit under one Texts child, which WorldRankData receives as
				// text_object.
				row.text_object = Obj("Texts", row.gameObject);
				row.num_text = Text(Obj("Num", row.text_object, -22, 0));
				row.name_text = Text(Obj("Name", row.text_object, -4, 0));
				row.score_text = Text(Obj("Score", row.text_object, 18, 0));
				Shadow(row.num_text);
				Shadow(row.name_text);
				Shadow(row.score_text);
				world.rank_data_list[i] = row;
			}
			Button("WorldRankingBackBt", view, -22, -48, "bt_back", title.gameObject, "ClickGoTitle");
			return world;
		}

		static void HelpView(GameObject panel, TitleBase title) {
			GameObject view = Obj("HelpView", panel, -64);
			HelpScene help = view.AddComponent<HelpScene>();
			help.title_base = title;
			help.help_page = Sprite(Obj("HelpPage", view), "helppage_0");
			// Pages 0 to 3 in both languages go into the one collection, so both language fields
			// point at it.
			for (int i = 0; i < 4; i++) AddNames("helppage_" + i, "helppage_" + i + "_en");
			help.japanese_data = help.english_data = Collection;
			Sprite(Obj("HelpHand", view, 10, -10, -1), "help_hand").gameObject.AddComponent<HelpHand>();
			// NextBt goes to the HelpScene on this view, while the back button goes to TitleBase.
			Button("NextBt", view, 22, -48, "bt_next", view, "ClickNextPage");
			Button("HelpBackBt", view, -22, -48, "bt_back", title.gameObject, "ClickGoTitle");
		}

		static SelectScene SelectPanel(GameObject so, TitleBase title) {
			SelectScene select = so.AddComponent<SelectScene>();
			GameObject panel = Obj("SelectPanel", so);
			select.mMyObject = panel;
			// The prefab built by TitlePrefabs.
			select.CharSpritePref = CharPreview;
			Sprite(Obj("SelectBg", panel, 0, 0, 10), "select_bg");

			select.mSelectMessage = Obj("SelectText", panel, 12, 20).AddComponent<SelectTextMessage>();
			select.mSelectMessage.mNameText = Text(Obj("CharName", select.mSelectMessage.gameObject));
			select.mSelectMessage.mDataText = Text(Obj("CharData", select.mSelectMessage.gameObject, 0, -8));
			// The fonts are in Japanese, then English order.
			select.mSelectMessage.LanguageFont = new[] { JapaneseFont, EnglishFont };

			select.mIcon_Sprite = new tk2dSprite[5];
			select.mLockObject = new GameObject[5];
			for (int i = 0; i < 5; i++) {
				// Icons sit at y -30 from x -24 to 24; each sends OnClick plus its color to the
				// select root, so icon_3 sends OnClickYellow.
				GameObject icon = Button("Icon" + CharColors[i], panel, -24 + 12 * i, -30, "icon_" + i, so, "OnClick" + CharColors[i]);
				select.mIcon_Sprite[i] = icon.GetComponent<tk2dSprite>();
				// The lock covers its icon at z -1.
				select.mLockObject[i] = Obj("Lock" + i, icon, 0, 0, -1);
				Sprite(select.mLockObject[i], "icon_lock");
			}
			Label("PointTitle", panel, 8, 48, "所持", "LP");
			select.mPointText = Text(Obj("PointText", panel, 20, 48));
			select.mPointText.gameObject.AddComponent<SetTextMeshColor>();

			select.mSelectComment = Obj("SelectComment", panel, -12, 32).AddComponent<SelectComment>();
			select.mSelectComment.balloon = Sprite(Obj("CommentBalloon", select.mSelectComment.gameObject, 0, 0, -2), "comment_0");
			// SelectComment switches to comment_ plus the character index, so names 0 to 4 are
			// registered.
			for (int i = 0; i < 5; i++) AddNames("comment_" + i);

			select.mChangeBt = Button("ChangeBt", panel, -26, 0, "bt_change", so, "OnClickChange");
			// GoBt sends StartFade with "Game" to the fade object rather than to SelectScene.
			Button("GoBt", panel, 0, -44, "bt_go", title.fade.gameObject, "StartFade", "Game");
			Button("SelectBackBt", panel, -24, -52, "bt_back", title.gameObject, "ClickGoTitleScene");
			Button("ShopBt", panel, 24, -52, "bt_shop", so, "OnClickDialogShop");
			Button("DebugBt", panel, 26, 40, "bt_debug", so, "OnClickDebug");
			return select;
		}
	}
}
