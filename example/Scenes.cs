// The host's part: builds, in code, what the Unity editor would have saved (scenes, prefabs, resources).
// Art is blank: one sprite collection of names; clips and fonts are named placeholders.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Example {
	// A tk2d button as the scene holds it: a press sends message (with arg) to target. Nothing in the game
	// reads it; the command loop shows it beside the button so a player knows what to click.
	public class ButtonLink : MonoBehaviour {
		public GameObject target;
		public string message;
		public string arg;
	}

	public static partial class Scenes {
		// The one blank-art collection: every sprite name the scenes use.
		public static tk2dSpriteCollectionData Collection;
		public static Font JapaneseFont, EnglishFont;
		public static AudioClip[] BgmClips, SeClips;

		public static void Setup() {
			Host.Reset();
			Collection = new tk2dSpriteCollectionData("Blank");
			Application.dataPath = SourceFolder();
			JapaneseFont = MakeFont("JapaneseFont");
			EnglishFont = MakeFont("EnglishFont");
			BgmClips = new[] { Clip("bgm_title"), Clip("bgm_game") };
			SeClips = new AudioClip[23];
			for (int i = 0; i < SeClips.Length; i++) SeClips[i] = Clip("se_" + i);
			Host.AddLevel("Title", Title);
			Host.AddLevel("Game", Game);
			SharedPrefabs();
			TitlePrefabs();
			GamePrefabs();
		}

		// The repository's src/ folder (GoogleManager reads and writes files under Application.dataPath).
		static string SourceFolder() {
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return Path.Combine(d.FullName, "src");
			return Path.Combine(Directory.GetCurrentDirectory(), "src");
		}

		static Font MakeFont(string name) {
			Font font = new Font { name = name };
			font.material = new Material { name = name };
			return font;
		}

		static AudioClip Clip(string name) {
			return AudioClip.Create(name, 44100, 1, 44100, false);
		}

		// An active object at a local position under parent.
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		// A tk2dSprite on the shared collection; the name is added to it when missing.
		public static tk2dSprite Sprite(GameObject go, string spriteName) {
			if (Collection == null) Collection = new tk2dSpriteCollectionData("Blank");
			AddNames(spriteName);
			tk2dSprite sprite = go.AddComponent<tk2dSprite>();
			sprite.SetSprite(Collection, spriteName);
			return sprite;
		}

		// Sprite names the code switches to by name.
		public static void AddNames(params string[] names) {
			foreach (string n in names)
				if (n != null && Collection.GetSpriteIdByName(n) < 0) Collection.spriteNames.Add(n);
		}

		public static TextMesh Text(GameObject go, string text = "") {
			go.AddComponent<MeshRenderer>().material = new Material();
			TextMesh mesh = go.AddComponent<TextMesh>();
			mesh.text = text;
			mesh.font = JapaneseFont;
			return mesh;
		}

		// An orthographic camera: 1136 screen pixels are 113.6 units.
		static Camera Camera2D(string name, float x, float y, float z) {
			Camera camera = Obj(name, null, x, y, z).AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 56.8f;
			return camera;
		}

		// A text object with its language texts (Language picks one at Start).
		public static TextMesh Label(string name, GameObject parent, float x, float y, string japanese, string english) {
			TextMesh text = Text(Obj(name, parent, x, y));
			Language lang = text.gameObject.AddComponent<Language>();
			lang.JapanFont = JapaneseFont;
			lang.EnglishFont = EnglishFont;
			lang.Japanese = japanese;
			lang.English = english;
			return text;
		}

		// A "ShadowText" child that copies the parent's text as its shadow.
		public static TextMesh Shadow(TextMesh parent) {
			TextMesh shadow = Text(Obj("ShadowText", parent.gameObject, 0, 0, 0.01f));
			shadow.gameObject.AddComponent<ShadowText>();
			return shadow;
		}

		// A button sprite whose press sends message (and arg) to target.
		public static GameObject Button(string name, GameObject parent, float x, float y, string spriteName, GameObject target, string message, string arg = null) {
			GameObject go = Obj(name, parent, x, y);
			Sprite(go, spriteName);
			Link(go, target, message).arg = arg;
			return go;
		}

		// What a press on go sends, and to whom.
		static ButtonLink Link(GameObject go, GameObject target, string message) {
			ButtonLink link = go.AddComponent<ButtonLink>();
			link.target = target;
			link.message = message;
			return link;
		}

		// Sets a field (public or private, on the type or a base type) as the inspector would.
		public static void Set(object target, string field, object value) {
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, value); return; }
			}
			throw new ArgumentException(target.GetType().Name + " has no field " + field);
		}

		// The manager objects both levels hold; each manager's Awake keeps the first.
		public static void Managers() {
			SoundManager sound = Obj("SoundManager").AddComponent<SoundManager>();
			sound.BGM = BgmClips;
			sound.SE = SeClips;

			AdManager ad = Obj("AdManager").AddComponent<AdManager>();
			ad.DIRECT_TAP_APPCODE = "directtap-appcode";
			ad.EXCHANGER_APPCODE = "exchanger-appcode";
			ad.I_MOBILE_PUBLISHER_ID = "imobile-publisher";
			ad.I_MOBILE_MEDIA_ID = "imobile-media";
			ad.I_MOBILE_SPOT_IN_ID = "imobile-spot-in";
			ad.I_MOBILE_SPOT_WALL_ID = "imobile-spot-wall";
			ad.ADMOB_AD_ID = "admob-banner";
			ad.TAP_JOY_APP_ID = "tapjoy-app";
			ad.TAP_JOY_APP_SECRET_KEY = "tapjoy-secret";
			ad.PREF_TAPJOY_POINT = Define.PREF_SHOP_POINT;

			BillingManager billing = Obj("BillingManager").AddComponent<BillingManager>();
			billing.PointPrefsKey = Define.PREF_SHOP_POINT;
			billing.base64EncodedPublicKey = "store-public-key";
			int[] points = { 1000, 4000, 7000, 11000, 15000 };
			billing.mBillingSettings = new BillingManager.BillingSetting[points.Length];
			for (int i = 0; i < points.Length; i++) {
				billing.mBillingSettings[i] = new BillingManager.BillingSetting();
				billing.mBillingSettings[i].SKU = points[i] + "lp";
				billing.mBillingSettings[i].GetPoint = points[i];
			}

			GoogleManager google = Obj("GoogleManager").AddComponent<GoogleManager>();
			google.LEADERBOARD_ID = new[] { "leaderboard_total_score" };
		}

		// The dialogs any scene opens: Prefab/SystemDialog, Prefab/ShopDialog; the name form's skin and box.
		static void SharedPrefabs() {
			GameObject root = Obj("SystemDialog", null, 0, 0, -40);
			SystemDialog dialog = root.AddComponent<SystemDialog>();
			dialog.mFade = Sprite(Obj("Fade", root, 0, 0, 1), "dialog_fade");
			dialog.mDialogObject = Obj("Dialog", root, -100);
			Sprite(dialog.mDialogObject, "dialog_frame");
			dialog.mDialogText = Text(Obj("DialogText", dialog.mDialogObject, 0, 8, -1));
			dialog.mSelectBt = Obj("SelectBt", dialog.mDialogObject, 0, -12, -1);
			dialog.mSelectBtText = new TextMesh[2];
			string[] methods = { "OnClickOK", "OnClickCancel" };
			for (int i = 0; i < 2; i++) {
				GameObject bt = Button("SelectBt" + i, dialog.mSelectBt, i == 0 ? -12 : 12, 0, "dialog_button", root, methods[i]);
				dialog.mSelectBtText[i] = Text(Obj("Text", bt, 0, 0, -1));
			}
			dialog.mWarningBt = Obj("WarningBt", dialog.mDialogObject, 0, -12, -1);
			Button("OkBt", dialog.mWarningBt, 0, 0, "dialog_button", root, "OnClickOK");
			dialog.mWarningBtText = Text(Obj("Text", dialog.mWarningBt, 0, 0, -2));
			Host.AddResource("Prefab/SystemDialog", Host.MakePrefab(root));

			root = Obj("ShopDialog", null, 0, 0, -30);
			ShopDialog shop = root.AddComponent<ShopDialog>();
			shop.mFade = Sprite(Obj("Fade", root, 0, 0, 1), "dialog_fade");
			shop.mDialogObject = Obj("Dialog", root, -100);
			Sprite(shop.mDialogObject, "shop_frame");
			Label("ShopTitle", shop.mDialogObject, 0, 40, "ショップ", "SHOP");
			int[] points = { 1000, 4000, 7000, 11000, 15000 };
			for (int i = 0; i < points.Length; i++) {
				GameObject bt = Button("PointBt_" + points[i], shop.mDialogObject, 0, 28 - i * 10, "shop_button", root, "ClickPointBt_" + points[i]);
				Text(Obj("Text", bt, 0, 0, -1), points[i] + " LP");
			}
			Label("Text", Button("RewardBt", shop.mDialogObject, 0, -24, "shop_reward", root, "ClickReward"), 0, 0, "無料でLPをもらう", "Free LP");
			Button("UserDialogBt", shop.mDialogObject, -16, -36, "shop_user_button", root, "ClickUserDialogOpen");
			Button("CloseBt", shop.mDialogObject, 16, -36, "dialog_close", root, "OnClickClose");
			shop.mUserDialog = Obj("UserDialog", shop.mDialogObject, 0, 0, -2);
			Sprite(shop.mUserDialog, "shop_user_dialog");
			Label("Text", shop.mUserDialog, 0, 10, "購入したLPは" + Environment.NewLine + "キャラクターの解放に使えます", "LP you buy" + Environment.NewLine + "unlock characters");
			Button("UserCloseBt", shop.mUserDialog, 0, -20, "dialog_close", root, "ClickUserDialogClose");
			shop.mUserDialog.SetActive(false);
			Host.AddResource("Prefab/ShopDialog", Host.MakePrefab(root));

			GUISkin skin = new GUISkin();
			skin.name = "NameGUISkin";
			Host.AddResource("GUI Skin/NameGUISkin", skin);
			Texture2D box = new Texture2D(400, 80);
			box.name = "text_box";
			Host.AddResource("Texture/text_box", box);
		}
	}
}
