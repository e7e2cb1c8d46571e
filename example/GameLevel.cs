// The "Game" level: the camera that follows the climb (side walls on it) and one for the dialogs, the
// player and its effects, the chalk line manager and touch input, the HUD (height, speed, score, chalk and
// fever gauges, cut-in, cannon button, pause), the opening comic, game over / results / score sending, and
// a fixed level of blocks, items and cannons on the column the player climbs; and the prefabs the game
// instantiates.
// Screen pixels map to world units 10:1 (orthographic size 56.8 over 1136 pixels); the camera sits at
// x 162, so pixel x 320 is the middle of the column and the player rests 200 pixels below the centre.
using UnityEngine;

namespace Example {
	public static partial class Scenes {
		// The physics the project would set: a 0.03 player under gravity 45 jumps about 32 units off a line
		// (90 force for one step), flies 133 units/s in fever and 167 units/s out of a cannon.
		public const float PlayerMass = 0.03f, Gravity = 45f, PlayerRadius = 3f;
		public const float ColumnX = 162, CameraOffset = 20;

		static GameObject AfterImagePrefab, TransEffectPrefab;
		static DeadAnime DeadAnimePrefab;
		static ChalkLine ChalkLinePrefab;
		static MoveStarParticle StarParticlePrefab;
		static GetSterEffect StarEffectPrefab;
		static readonly string[] PlayerClips = { "jump", "Wait", "Fever", "bigcannonjump", "left", "left_down", "down", "right_down", "right", "right_up", "up", "left_up" };
		static readonly Color[] CharTints = { new Color(1, 0.25f, 0.25f), new Color(0, 0.4f, 1), new Color(0.5f, 1, 0), new Color(1, 1, 0.3f), new Color(1, 0.6f, 1) };

		static void GamePrefabs() {
			GameObject item = Obj("ItemGet");
			Sprite(item, "GetItemSprite_0");
			AddNames("GetItemSprite_1", "GetItemSprite_2");
			item.transform.localScale = new Vector3(8, 8, 1);
			item.AddComponent<ItemGetWord>();
			Host.AddResource("Prefab/ItemGet", Host.MakePrefab(item));

			AfterImagePrefab = Obj("AfterImage");
			Sprite(AfterImagePrefab, "red_jump");
			AfterImagePrefab.AddComponent<AfterImage>();
			Host.MakePrefab(AfterImagePrefab);

			GameObject dead = Obj("DeadAnime", null, 0, 0, -2);
			Sprite(dead, "red_dead");
			foreach (string c in CharColors) AddNames(c.ToLower() + "_dead");
			dead.AddComponent<Rigidbody>().mass = PlayerMass;
			DeadAnimePrefab = dead.AddComponent<DeadAnime>();
			Host.MakePrefab(dead);

			GameObject line = Obj("ChalkLine");
			line.tag = Define.DEFINE_TAG_LINE;
			ChalkLinePrefab = line.AddComponent<ChalkLine>();
			ChalkLinePrefab.sprite = Sprite(line, "stick_base_0");
			line.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
			Host.MakePrefab(line);

			GameObject particle = Obj("StarParticle", null, 0, 0, -2);
			StarParticlePrefab = particle.AddComponent<MoveStarParticle>();
			StarParticlePrefab.particle = particle.AddComponent<ParticleSystem>();
			Host.MakePrefab(particle);

			GameObject effect = Obj("GetStarEffect", null, 0, 0, -2);
			effect.AddComponent<ParticleSystem>();
			StarEffectPrefab = effect.AddComponent<GetSterEffect>();
			Host.MakePrefab(effect);

			// The flash the cut-in leaves when the character lands: two bursts on a timeline.
			TransEffectPrefab = Obj("TransEffect", null, 0, 0, -3);
			HeroesEffectTemplate hero = TransEffectPrefab.AddComponent<HeroesEffectTemplate>();
			hero.particles = new[] { Particle("Flash", TransEffectPrefab, 0, 0, true), Particle("Ring", TransEffectPrefab, 0, 0, true) };
			hero.startTime = new float[] { 0, 0.1f, 0, 0, 0 };
			hero.stopTime = new float[] { 0.4f, 0.6f, 0, 0, 0 };
			hero.DestroyTime = 1.2f;
			hero.Sounds = new AudioClip[0];
			Host.MakePrefab(TransEffectPrefab);
		}

		public static void Game() {
			Managers();
			Physics.gravity = new Vector3(0, -Gravity, 0);
			Obj("EffectParent");

			Camera camera = Camera2D("Main Camera", ColumnX, CameraOffset, -50);
			GameObject cam = camera.gameObject;
			cam.tag = "MainCamera";
			// The dialogs (Prefab/SystemDialog) open at the origin, away from the climb: a camera of their
			// own sees them there, as the title's camera does.
			Camera2D("DialogCamera", 0, 0, -100);
			GameObject hud = Obj("HUD", cam, 0, 0, 20);
			// Side walls ride with the camera at the player's depth: past ±35 the player warps across.
			foreach (float side in new float[] { -40, 40 }) {
				GameObject wall = Obj("Wall", cam, side, 0, 50);
				wall.tag = "Wall";
				Box(wall, 10, 240, 20, true);
			}

			GameObject stage = Obj("Stage", null, ColumnX, 0, 0);
			Player player = MakePlayer(stage);
			cam.AddComponent<CameraMove>().player = player;
			player.PlayerObject = Obj("StartPoint", stage);
			Fade fade = FadeObject();
			fade.transform.parent = hud.transform;
			fade.transform.localPosition = new Vector3(0, 0, -12);

			GameObject pauseBt = Button("Pause", hud, 27, 52, "pause_bt", null, "OnClickPause");
			pauseBt.GetComponent<ButtonLink>().target = pauseBt;
			Pause pause = pauseBt.AddComponent<Pause>();
			pause.pause_screen = Obj("PauseScreen", hud, 0, 0, -6);
			Sprite(pause.pause_screen, "pause_back");
			Label("PauseText", pause.pause_screen, 0, 10, "ポーズ中", "PAUSE");
			Label("Text", Button("ResumeBt", pause.pause_screen, 0, -10, "bt_resume", pauseBt, "OnClickPause"), 0, 0, "もどる", "RESUME");

			// Lines, the laser and touches.
			ChalkLineManager lines = Obj("ChalkLineManager").AddComponent<ChalkLineManager>();
			lines.camera = camera;
			lines.chalk_model = ChalkLinePrefab;
			lines.mPlayer = player;
			lines.laser = MakeLaser();
			lines.line_gauge = MakeLineGauge(hud);
			player.chalk_line_manager = lines;
			TouchAndMouse touch = Obj("TouchAndMouse").AddComponent<TouchAndMouse>();
			touch.pause = pause;
			touch.player = player;
			touch.chalk_line_manager = lines;
			lines.touch_and_mouse = touch;

			// Height, speed, score, FPS.
			player.distance_text = HudText("Distance", hud, -22, 52, "0m");
			player.speed_display = HudText("Speed", hud, -22, 47, "0km/h");
			TextMesh scoreText = HudText("Score", hud, 12, 52, "0pt");
			player.score = scoreText.gameObject.AddComponent<Score>();
			Obj("StarPosition", hud, 4, 52);
			GameObject fps = Obj("FPS", hud, 24, -54);
			fps.AddComponent<tk2dTextMesh>();
			fps.AddComponent<TextMeshObject>();
			fps.AddComponent<FrameRate>();
			LongInfo longInfo = Obj("LongInfo", hud, 0, 24, -1).AddComponent<LongInfo>();
			longInfo.mBackFade = Sprite(Obj("LongInfoFade", longInfo.gameObject, 0, 0, 0.1f), "black_band");
			longInfo.mText = Text(Obj("LongInfoText", longInfo.gameObject, -82.5f, 0));
			longInfo.mPlayer = player;

			// Fever: the speed lines and flash, the cut-in, the gauge and its button.
			FeverMode feverMode = Obj("FeverMode", hud, 0, 0, 2).AddComponent<FeverMode>();
			feverMode.mSpeedEffect = new[] { Particle("SpeedLine0", feverMode.gameObject, -20, 0, true), Particle("SpeedLine1", feverMode.gameObject, 20, 0, true) };
			feverMode.mFade = Sprite(Obj("FeverFlash", feverMode.gameObject), "white_fade");
			feverMode.pPause = pause;
			CutIn cutIn = Obj("CutIn", hud, 0, 0, -2).AddComponent<CutIn>();
			GameObject ci = cutIn.gameObject;
			cutIn.mBackFade = Sprite(Obj("CutInFade", ci, 0, 0, 0.2f), "black_fade");
			cutIn.mBackFade.color = new Color(0, 0, 0, 0);
			cutIn.mBackFrame = Sprite(Obj("CutInFrame", ci, 0, 0, 0.1f), "stick_base_0");
			cutIn.mBackFrame.color = new Color(1, 1, 1, 0);
			cutIn.mBackFrame.transform.localScale = new Vector3(1, 0, 1);
			cutIn.mCutIn = Sprite(Obj("CutInChara", ci, -81, 0), "Stand_Red_0");
			cutIn.mBackEffect = new[] { Particle("CutInEffect0", ci), Particle("CutInEffect1", ci), Particle("CutInEffect2", ci) };
			cutIn.mTransEffectPref = TransEffectPrefab;
			cutIn.mPlayer = player;
			cutIn.pPause = pause;
			cutIn.pFeverMode = feverMode;
			player.mCutIn = cutIn;
			player.mFeverGauge = MakeFeverGauge(hud, player, pause, feverMode);

			// Cannon hints, the big cannon's button and gauge.
			player.cannon_info = Label("CannonInfo", hud, 0, -20, "タップで発射!", "Tap to fire!").gameObject.AddComponent<CannonInfo>();
			player.cannon_big_info = Label("CannonBigInfo", hud, 0, -20, "ボタンを押して離すと発射!", "Press and release the button!").gameObject.AddComponent<CannonInfo>();
			GameObject cannonBt = Obj("CannonBt", hud, 0, -36);
			Sprite(cannonBt, "cannon_bt");
			Box(cannonBt, 20, 10, 1, false);
			player.cannon_bt = touch.cannon_bt = cannonBt.AddComponent<CannonBt>();
			player.cannon_bt.cameraObject = camera;
			player.cannon_bt.PowerText = Text(Obj("CannonPower", cannonBt, 0, 0, -0.1f), "0");
			player.cannon_gauge = Obj("CannonGauge", hud, 0, -28).AddComponent<CannonGauge>();
			Sprite(player.cannon_gauge.gameObject, "cannon_gauge");
			player.cannon_gauge.cannon_bt = player.cannon_bt;
			player.cannon_gauge.gauge_list = Obj("GaugeList", player.cannon_gauge.gameObject);

			// The end: banners, results, score sending, the house ad.
			HouseAd houseAd = Obj("HouseAd", hud, 0, -14, -9).AddComponent<HouseAd>();
			Sprite(houseAd.gameObject, "house_ad_cannon");
			AddNames("house_ad_dash", "house_ad_fanmagi");
			Link(houseAd.gameObject, houseAd.gameObject, "ClickAd");
			Button("HouseAdCloseBt", houseAd.gameObject, 14, 8, "bt_batu", houseAd.gameObject, "ClickBatu");
			Result result = MakeResult(hud, player, fade, houseAd);
			player.result = result;
			player.gameover_message = Banner<GameOverMessage>("GameOver", hud, "gameover");
			player.gameover_message.result = result;
			player.goal_message = Banner<GoalMessage>("Goal", hud, "goal");
			player.goal_message.result = result;
			player.goal_message.fade = fade;

			// The start: countdown, shutters, comic.
			StartSignal signal = Obj("StartSignal", hud, 0, 10, -1).AddComponent<StartSignal>();
			signal.num_text = Sprite(Obj("StartNum", signal.gameObject), "num_tex3");
			AddNames("num_tex2", "num_tex1", "num_tex0");
			signal.player = player;
			StartShooterOpen shooter = Obj("StartShooter", stage, 0, 0, -1).AddComponent<StartShooterOpen>();
			shooter.left = Obj("ShooterLeft", shooter.gameObject, -5, 0);
			Sprite(shooter.left, "shooter_left");
			shooter.right = Obj("ShooterRight", shooter.gameObject, 5, 0);
			Sprite(shooter.right, "shooter_right");
			MakeComic(hud, player, shooter);

			Backgrounds(cam, stage, player);
			LongestFlag flag = Obj("LongestFlag", stage, 28, 0, 1).AddComponent<LongestFlag>();
			flag.sprite = Sprite(flag.gameObject, "stick_base_0");
			Level(stage);
		}

		// The player: body, sphere, animated sprite with one animation library a character, smoke, fever
		// glow, guard bar, after-image and death prefabs, and the magnet area that follows it.
		static Player MakePlayer(GameObject stage) {
			GameObject go = Obj("Player", stage);
			go.tag = Define.DEFINE_TAG_PLAYER;
			Rigidbody body = go.AddComponent<Rigidbody>();
			body.mass = PlayerMass;
			// Held still until the start boost (PlayerStart's cut-in frees it).
			body.constraints = RigidbodyConstraints.FreezeAll;
			go.AddComponent<MeshRenderer>();
			go.AddComponent<SphereCollider>().radius = PlayerRadius;
			tk2dAnimatedSprite sprite = go.AddComponent<tk2dAnimatedSprite>();
			go.AddComponent<tk2dSpriteAnimator>();
			Player player = go.AddComponent<Player>();
			player.PlayerState = Player.STATE_START;
			player.char_animation = new tk2dSpriteAnimation[CharColors.Length];
			for (int i = 0; i < CharColors.Length; i++) {
				string color = CharColors[i].ToLower();
				tk2dSpriteAnimation library = new tk2dSpriteAnimation(color);
				foreach (string clip in PlayerClips) {
					AddNames(color + "_" + clip);
					library.clips.Add(new tk2dSpriteAnimationClip(clip, 10, true, color + "_" + clip));
				}
				player.char_animation[i] = library;
			}
			sprite.SetSprite(Collection, "red_Wait");

			player.smoke = Particle("Smoke", go, 0, -3).gameObject.AddComponent<Smoke>();
			player.jumpsmoke = Particle("JumpSmoke", go, 0, -3).gameObject.AddComponent<JumpSmoke>();
			player.guardblock = Obj("GuardBlock", go, 0, -3.5f, -0.5f).AddComponent<GuardBlock>();
			player.guardblock.sprite = Sprite(player.guardblock.gameObject, "stick_base_0");
			PlayerFeverEffect glow = Obj("FeverEffect", go, 0, 0, 0.5f).AddComponent<PlayerFeverEffect>();
			Sprite(glow.gameObject, "FeverEffect_0");
			glow.mParticle = new[] { Particle("FeverParticle0", glow.gameObject), Particle("FeverParticle1", glow.gameObject) };
			player.mFeverEffect = glow;
			for (int i = 0; i < 5; i++) AddNames("stick_base_" + i, "FeverEffect_" + i, "Stand_" + CharColors[i] + "_0", "Stand_" + CharColors[i] + "_1");
			player.mAfterImagePref = AfterImagePrefab;
			player.dead_anime = DeadAnimePrefab;

			GameObject area = Obj("PlayerMagnetArea", stage);
			area.tag = Define.DEFINE_TAG_PLAYER_MAGNET_AREA;
			Ball(area, 20, true);
			area.AddComponent<Rigidbody>().useGravity = false;
			player.player_magnet_area = area.AddComponent<PlayerTracking>();
			player.player_magnet_area.player = player;

			// A probe kept 20 units in front of the player (it touches nothing there).
			GameObject protect = Obj("PositionProtect", stage, 0, 0, -20);
			protect.AddComponent<Rigidbody>().useGravity = false;
			Ball(protect, 1, true);
			protect.AddComponent<PositionProtect>().mObj = Obj("ProtectPoint", go, 0, 0, -20);
			return player;
		}

		static LaserEffect MakeLaser() {
			GameObject go = Obj("Laser", null, 0, 0, -1);
			LaserEffect laser = go.AddComponent<LaserEffect>();
			laser.mLaser = Obj("LaserBeam", go).AddComponent<LineRenderer>();
			laser.mLaserCenter = Obj("LaserCore", go).AddComponent<LineRenderer>();
			laser.mLaserLightEffect = Particle("LaserLight", go, 0, 0, true);
			laser.mLaserWideMax = 1.5f;
			laser.mLaserColor = CharTints;
			return laser;
		}

		static LineGauge MakeLineGauge(GameObject hud) {
			GameObject go = Obj("LineGauge", hud, -14, -50);
			LineGauge gauge = go.AddComponent<LineGauge>();
			Sprite(Obj("GaugeFrame", go, 0, 0, 0.1f), "gauge_frame");
			gauge.gauge = Sprite(Obj("Gauge", go), "gauge_chalk");
			gauge.gauge_sub = Sprite(Obj("GaugeSub", go, 0, 0, 0.05f), "gauge_chalk_sub");
			gauge.gauge_info = Label("GaugeInfo", go, 0, 6, "チョークが残りわずか!", "Chalk is running low!").gameObject.AddComponent<GaugeInfo>();
			ChalkGaugeText text = Text(Obj("ChalkGaugeText", go, -12, 0)).gameObject.AddComponent<ChalkGaugeText>();
			text.Japanese = "チョーク";
			text.English = "CHALK";
			text.JapaneseWhite = "マーカー";
			text.EnglishWhite = "MARKER";
			return gauge;
		}

		static FeverGauge MakeFeverGauge(GameObject hud, Player player, Pause pause, FeverMode feverMode) {
			GameObject go = Obj("FeverGauge", hud, 12, -50);
			FeverGauge fever = go.AddComponent<FeverGauge>();
			fever.Point = 1;
			fever.mGaugeShadow = Clipped(Obj("FeverGaugeShadow", go, 0, 0, 0.05f), "fever_gauge_shadow");
			fever.mGauge = Clipped(Obj("FeverGaugeBar", go), "fever_gauge");
			fever.start_pos = Obj("FeverGaugeStart", go, -8, 0);
			fever.end_pos = Obj("FeverGaugeEnd", go, 8, 0);
			fever.star_pos = Obj("FeverGaugeStar", go, -8, 0, -0.1f);
			Sprite(fever.star_pos, "fever_star");
			GameObject button = Button("FeverButton", hud, 24, -40, "fiver_push", player.gameObject, "OnClickFeverBt");
			AddNames("fever_bt");
			fever.mFeverButton = button.GetComponent<tk2dSprite>();
			fever.mFeverBtEffect = Particle("FeverBtEffect", button);
			fever.mFeverBtEffect2 = Particle("FeverBtEffect2", button);
			fever.mPlayer = player;
			fever.pPause = pause;
			fever.pFeverMode = feverMode;
			fever.mFeverEffect = player.mFeverEffect;
			return fever;
		}

		// Hidden until StartResult; its buttons retry, go to the title (ranking) or to character select.
		static Result MakeResult(GameObject hud, Player player, Fade fade, HouseAd houseAd) {
			GameObject go = Obj("Result", hud, 0, 0, -4);
			Sprite(go, "result_board");
			Result result = go.AddComponent<Result>();
			result.player = player;
			result.score = player.score;
			result.fade = fade;
			result.house_ad = houseAd;
			Label("ResultTitle", go, 0, 40, "リザルト", "RESULT");
			result.distance_text = ResultRow(go, "Distance", 28, "高さ", "HEIGHT");
			result.star_text = ResultRow(go, "Star", 20, "スター", "STARS");
			result.speed_text = ResultRow(go, "Speed", 12, "最高速度", "TOP SPEED");
			result.total_text = ResultRow(go, "Total", 2, "合計", "TOTAL");
			Label("Text", Button("ResultRetryBt", go, -20, -30, "bt_retry", go, "OnClickRetry"), 0, 0, "リトライ", "RETRY");
			Label("Text", Button("ResultTitleBt", go, 0, -30, "bt_title", go, "OnClickTitle"), 0, 0, "タイトル", "TITLE");
			Label("Text", Button("ResultSelectBt", go, 20, -30, "bt_select", go, "OnClickSelect"), 0, 0, "キャラ選択", "SELECT");

			GameObject window = Obj("SendScore", hud, 0, 0, -8);
			Sprite(window, "send_score_board");
			SendScore send = window.AddComponent<SendScore>();
			send.result = result;
			Label("SendScoreTitle", window, 0, 20, "名前を入れてスコアを送信", "Enter your name and send");
			send.total_score_text = Text(Obj("SendScoreTotal", window, 0, 10, -0.1f));
			send.SendBt = Button("SendScoreSendBt", window, -12, -14, "bt_send", window, "ClickSendScoreSendBt");
			send.send_text = Label("Text", send.SendBt, 0, 0, "送信", "SEND");
			send.cancel_text = Label("Text", Button("SendScoreCancelBt", window, 12, -14, "bt_cancel", window, "ClickSendScoreCancelBt"), 0, 0, "閉じる", "CLOSE");
			Label("Text", Button("ResultSendBt", go, 0, -42, "bt_send_score", window, "StartSendScore"), 0, 0, "スコア送信", "SEND SCORE");
			go.SetActive(false);
			return result;
		}

		static TextMesh ResultRow(GameObject board, string name, float y, string japanese, string english) {
			Label("Result" + name + "Label", board, -14, y, japanese, english);
			return Text(Obj("Result" + name, board, 14, y, -0.1f));
		}

		// The opening comic: four panels slide in one after another; the skip button (or 30 s) ends it.
		static void MakeComic(GameObject hud, Player player, StartShooterOpen shooter) {
			GameObject go = Obj("Comic", hud, 0, 0, -10);
			ComicScene comic = go.AddComponent<ComicScene>();
			GameObject back = Obj("ComicBack", go, 0, 0, 0.5f);
			tk2dSprite white = Sprite(Obj("ComicFade", go, 0, 0, -1), "white_fade");
			white.color = new Color(1, 1, 1, 0);
			comic.fade = new[] { Sprite(back, "comic_back"), white };
			comic.mAnimationObj = new TitleMoveAnim[4];
			for (int i = 0; i < 4; i++) {
				GameObject page = Obj("ComicPage" + (i + 1), back, i % 2 == 0 ? -14 : 14, 36 - i * 22, -0.1f);
				Sprite(page, "comic_" + (i + 1));
				TitleMoveAnim anim = comic.mAnimationObj[i] = Anim(page);
				anim.MoveFlg = anim.ColorFlg = true;
				anim.moveSetting.x = i % 2 == 0 ? -80 : 80;
				anim.moveSetting.delay = 0.6f;
				anim.moveSetting.useTime = 0.4f;
				anim.colorSetting.startColor = new Color(1, 1, 1, 0);
				anim.colorSetting.endColor = Color.white;
				anim.colorSetting.useTime = 0.4f;
			}
			GameObject skip = Button("ComicSkipBt", back, 0, -50, "comic_skip", go, "ComicEnd");
			TouchNext next = skip.AddComponent<TouchNext>();
			next.text_mesh = Text(Obj("TouchNext", skip, 0, 0, -0.1f));
			next.Japanese = "タッチでスキップ";
			next.English = "Touch to skip";
			comic.pPlayer = player;
			comic.shooter = shooter;
		}

		// Three stacked tiles that leapfrog the camera, the cloud and building layers that cross-fade every
		// 300 m, and two parallax clouds.
		static void Backgrounds(GameObject cam, GameObject stage, Player player) {
			Material normal = new Material { name = "back_normal" }, ex = new Material { name = "back_ex" }, white = new Material { name = "back_white" };
			for (int i = 0; i < 3; i++) {
				BackGround tile = Obj("BackGround", stage, 0, i * 113.6f, 60).AddComponent<BackGround>();
				tile.gameObject.AddComponent<MeshRenderer>();
				tile.camera_object = cam;
				tile.player = player;
				tile.normal_material = normal;
				tile.ex_material = ex;
				tile.white_material = white;
			}
			ChangeBackGround change = player.changeBackGround = Obj("ChangeBackGround", cam, 0, 0, 90).AddComponent<ChangeBackGround>();
			GameObject g = change.gameObject;
			change.sprite = new[] { Sprite(Obj("BackLayer", g, 0, 0, 2), "back_layer03"), Sprite(Obj("Building", g, 0, -30, 1), "billding_00") };
			change.sprite2 = new[] { Sprite(Obj("BackLayer2", g, 0, 0, 1.5f), "back_layer04"), Sprite(Obj("Building2", g, 0, -30, 0.5f), "billding_01") };
			AddNames("back_layer05", "billding_02");
			foreach (float[] c in new[] { new float[] { -16, 60 }, new float[] { 14, 140 } }) {
				BGMultipleScroll cloud = Obj("Cloud", stage, c[0], c[1], 50).AddComponent<BGMultipleScroll>();
				Sprite(cloud.gameObject, "cloud");
				cloud.camera_object = cam;
				cloud.player = player;
			}
		}

		// The fixed level, on the column the player climbs (x 0 is the middle of the screen). Heights suit
		// the first character: its start boost ends near 1150 and coasts to about 1310.
		static void Level(GameObject stage) {
			// The start boost flies through these.
			for (int i = 0; i < 10; i++) Star(stage, 0, 100 + i * 100);
			Block(stage, 0, 500, 14);
			// A line a jump (about 39 units each): a big star, a magnet that pulls in the stars beside it,
			// chalk, then a speed-up into the cannon.
			BigStar(stage, 0, 1325);
			Item<Magnet>(stage, "Magnet", Define.DEFINE_TAG_MAGNET, 0, 1350, "magnet", "magnet_white");
			for (int i = 0; i < 6; i++) Star(stage, i % 2 == 0 ? -14 : 14, 1360 + i * 8);
			Item<Chalk>(stage, "Chalk", Define.DEFINE_TAG_CHALK, 0, 1378, "chalk", "chalk_white");
			Item<SpeedUp>(stage, "SpeedUp", Define.DEFINE_TAG_SPEED_UP, 0, 1405, "speed_up", "speed_up_white");
			MakeCannon<Cannon>(stage, "Cannon", Define.DEFINE_TAG_CANNON, 0, 1545, 0);
			// The cannon shot passes forty big stars: a full fever gauge.
			for (int i = 0; i < 40; i++) BigStar(stage, 0, 1565 + i * 7);
			// The fever flight passes sixty big stars, a needle, a block and a cannon that shuttles across
			// the column.
			for (int i = 0; i < 60; i++) BigStar(stage, 0, 1908 + i * 16);
			Needle(stage, 0, 2200);
			Block(stage, 0, 2500, 14);
			Cannon moving = MakeCannon<Cannon>(stage, "MovingCannon", Define.DEFINE_TAG_CANNON, -20, 2700, 0);
			moving.MovePosition1 = Obj("MovingCannonEnd1", stage, 20, 2700);
			moving.MovePosition2 = Obj("MovingCannonEnd2", stage, 0, 2740);
			moving.MovePoint = 2;
			for (int i = 0; i < 6; i++) Star(stage, 0, 2300 + i * 100);
			// The big cannon a line above where that fever ends, and stars on its straight shot.
			CannonBig big = (CannonBig)MakeCannon<CannonBig>(stage, "CannonBig", Define.DEFINE_TAG_CANNON_BIG, 0, 3170, 0);
			big.MaxRotate = 15;
			big.MiniRotate = -15;
			big.RotateSpeed = 0.5f;
			big.particle = Particle("CannonBigSmoke", big.gameObject);
			GearAngleRes gear = big.barrel_sprite.gameObject.AddComponent<GearAngleRes>();
			gear.max_z = big.MaxRotate;
			gear.min_z = big.MiniRotate;
			for (int i = 0; i < 8; i++) Star(stage, 0, 3300 + i * 60);
			// A needle just right of the top of that shot: the player brushes it while the shot's guard holds,
			// and lives.
			Needle(stage, 4.5f, 4021.5f);
			// Left of the straight path, where a line at 30° under the top of that shot sends the player: a
			// broken block to land on, and a needle above it that kills once the invincibility is over.
			BrokenBlock(stage, -26, 4025, 16);
			Needle(stage, -29, 4058);
		}

		static void Needle(GameObject stage, float x, float y) {
			Item<global::Needle>(stage, "Needle", Define.DEFINE_TAG_NEEDLE, x, y, "needle", null).GetComponent<SphereCollider>().isTrigger = false;
		}

		static void Star(GameObject stage, float x, float y) {
			global::Star star = Item<global::Star>(stage, "Star", Define.DEFINE_TAG_STAR, x, y, "star", "star_white");
			star.move_star_particle = StarParticlePrefab;
			star.get_star_effect = StarEffectPrefab;
		}

		static void BigStar(GameObject stage, float x, float y) {
			global::BigStar star = Item<global::BigStar>(stage, "BigStar", Define.DEFINE_TAG_BIGSTAR, x, y, "star3", "star3_white");
			star.move_star_particle = StarParticlePrefab;
			star.get_star_effect = StarEffectPrefab;
			star.transform.localScale = new Vector3(2, 2, 1);
		}

		// A pickup: sprite, trigger ball, the tag Player checks and its script (each has a Sprite field).
		static T Item<T>(GameObject stage, string name, string tag, float x, float y, string sprite, string whiteSprite) where T : MonoBehaviour {
			GameObject go = Obj(name, stage, x, y);
			go.tag = tag;
			tk2dSprite s = Sprite(go, sprite);
			AddNames(whiteSprite);
			Ball(go, 2, true);
			T item = go.AddComponent<T>();
			Set(item, "Sprite", s);
			return item;
		}

		static void Block(GameObject stage, float x, float y, float width) {
			GameObject go = Obj("Block", stage, x, y);
			go.tag = Define.DEFINE_TAG_BLOCK;
			Sprite(go, "block").scale = new Vector3(width / 10, 1, 1);
			Box(go, width, 3, 10, false);
		}

		static void BrokenBlock(GameObject stage, float x, float y, float width) {
			GameObject go = Obj("BrokenBlock", stage, x, y);
			go.tag = Define.DEFINE_TAG_BLOCK;
			global::BrokenBlock block = go.AddComponent<global::BrokenBlock>();
			block.sprite = Sprite(go, "broken_block");
			block.sprite.scale = new Vector3(width / 10, 1, 1);
			Box(go, width, 3, 10, false);
			block.smoke = Particle("BrokenSmoke", go).gameObject.AddComponent<BrokenSmoke>();
		}

		// A cannon: trigger ball, base sprite, battery and barrel (turned angle degrees; 0 fires straight up).
		static Cannon MakeCannon<T>(GameObject stage, string name, string tag, float x, float y, float angle) where T : Cannon {
			GameObject go = Obj(name, stage, x, y);
			go.tag = tag;
			Ball(go, 4, true);
			Cannon cannon = go.AddComponent<T>();
			cannon.Sprite = Sprite(go, tag == Define.DEFINE_TAG_CANNON ? "cannon_base" : "cannon_big_base");
			cannon.battery_sprite = Sprite(Obj("Battery", go, 0, -2, -0.1f), "cannon_battery");
			GameObject barrel = Obj("Barrel", go, 0, 0, -0.2f);
			barrel.transform.localEulerAngles = new Vector3(0, 0, angle);
			cannon.barrel_sprite = Sprite(barrel, tag == Define.DEFINE_TAG_CANNON ? "cannon_barrel" : "cannon_big_barrel");
			return cannon;
		}

		static T Banner<T>(string name, GameObject hud, string sprite) where T : MonoBehaviour {
			GameObject go = Obj(name, hud, 100, 10, -3);
			Sprite(go, sprite);
			LanguageTex tex = go.AddComponent<LanguageTex>();
			tex.Japanese = sprite;
			tex.English = sprite + "_en";
			AddNames(sprite + "_en");
			return go.AddComponent<T>();
		}

		static TextMesh HudText(string name, GameObject hud, float x, float y, string text) {
			TextMesh mesh = Text(Obj(name, hud, x, y), text);
			mesh.gameObject.AddComponent<WhiteModeTextColor>();
			Shadow(mesh);
			return mesh;
		}

		static tk2dClippedSprite Clipped(GameObject go, string name) {
			AddNames(name);
			tk2dClippedSprite sprite = go.AddComponent<tk2dClippedSprite>();
			sprite.SetSprite(Collection, name);
			return sprite;
		}

		static ParticleSystem Particle(string name, GameObject parent, float x = 0, float y = 0, bool play = false) {
			ParticleSystem p = Obj(name, parent, x, y).AddComponent<ParticleSystem>();
			p.playOnAwake = play;
			return p;
		}

		static BoxCollider Box(GameObject go, float w, float h, float d, bool trigger) {
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(w, h, d);
			box.isTrigger = trigger;
			return box;
		}

		static SphereCollider Ball(GameObject go, float radius, bool trigger) {
			SphereCollider ball = go.AddComponent<SphereCollider>();
			ball.radius = radius;
			ball.isTrigger = trigger;
			return ball;
		}
	}
}
