// The host's command loop: starts "Title" and turns typed lines into frames, touches, keys and button presses.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example {
	public static class Program {
		public static int Main(string[] args) {
			Console.OutputEncoding = Encoding.UTF8;
			bool verbose = args.Contains("-v") || Environment.GetEnvironmentVariable("EXAMPLE_LOG") == "1";
			Scenes.Setup();
			Host.Quiet = !verbose;
			Host.LoadLevel("Title");
			int shown = PrintErrors(0);
			string line;
			while ((line = Console.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				try {
					Run(line);
				} catch (Exception e) {
					Console.WriteLine("  ? " + e.Message);
				}
				shown = PrintErrors(shown);
			}
			return Host.Exceptions.Count > 0 ? 1 : 0;
		}

		static int plugins, urls;

		// New errors, and what the services and the system were asked since the last command.
		static int PrintErrors(int shown) {
			for (; plugins < PluginLog.Lines.Count; plugins++) Console.WriteLine("  * " + PluginLog.Lines[plugins]);
			for (; urls < Host.OpenedUrls.Count; urls++) Console.WriteLine("  * open " + Host.OpenedUrls[urls]);
			for (; shown < Host.Errors.Count; shown++) Console.WriteLine("  ERROR " + Host.Errors[shown]);
			return shown;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// One command; touches, keys and typing run the frames they need to be seen.
		static void Run(string line) {
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (w[0]) {
			case "frames": Host.Frames(int.Parse(w[1])); break;
			case "click": Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
			case "touch": Host.TouchDown(F(w[1]), F(w[2])); Host.Frame(); break;
			case "drag": Host.TouchMove(F(w[1]), F(w[2])); Host.Frame(); break;
			case "release": Host.TouchUp(); Host.Frame(); break;
			case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Host.Frames(2); break;
			case "type": Host.Type(line.Substring(line.IndexOf(' ') + 1)); Host.Frame(); break;
			case "lang": Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), w[1]); break;
			case "set": SetField(w[1], w[2], w[3], w[4]); break;
			case "screen": Screen(); break;
			default: Console.WriteLine("  ? commands: frames N | click OBJECT MESSAGE [ARG] | touch X Y | drag X Y | release | key NAME | type TEXT | lang Japanese|English | set OBJECT COMPONENT FIELD VALUE | screen"); break;
			}
		}

		// A public field set as the inspector would (e.g. TitleBase's SceneState, which no button sets).
		static void SetField(string name, string component, string field, string value) {
			GameObject go = Host.Find(name);
			Component c = go == null ? null : go.GetComponent(component);
			System.Reflection.FieldInfo f = c == null ? null : c.GetType().GetField(field);
			if (f == null) { Console.WriteLine("  ? no field " + component + "." + field + " on " + name); return; }
			f.SetValue(c, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
		}

		// A button press: the message goes to the named object, active or not; the engine turns ARG
		// into the int, float or enum the receiving method takes.
		static void Click(string name, string message, string arg) {
			GameObject go = Host.Find(name);
			if (go == null) { Console.WriteLine("  ? no object " + name); return; }
			Host.Click(go, message, arg);
		}

		// What a player sees: each active object in a camera's view with its sprite and texts (shadows
		// left out), one object a line as parent/name; a button also shows the click it stands for.
		static void Screen() {
			Camera[] cams = Host.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray();
			foreach (GameObject go in Host.SceneObjects) {
				if (!go.activeInHierarchy || go.GetComponent<ShadowText>() != null) continue;
				if (cams.Length > 0 && !cams.Any(c => InView(c, go.transform.position))) continue;
				StringBuilder sb = new StringBuilder();
				Renderer r = go.GetComponent<Renderer>();
				tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
				if (sprite != null && sprite.enabled && (r == null || r.enabled) && sprite.color.a > 0 && sprite.CurrentSpriteName != null)
					sb.Append(" [" + sprite.CurrentSpriteName + Alpha(sprite.color.a) + "]");
				TextMesh text = go.GetComponent<TextMesh>();
				float a = text == null ? 0 : r != null && r.sharedMaterial != null ? Math.Min(text.color.a, r.sharedMaterial.color.a) : text.color.a;
				if (text != null && !string.IsNullOrEmpty(text.text) && (r == null || r.enabled) && a > 0)
					sb.Append(" \"" + text.text.Replace("\r", "").Replace("\n", "/") + "\"" + Alpha(a));
				tk2dTextMesh tk = go.GetComponent<tk2dTextMesh>();
				if (tk != null && !string.IsNullOrEmpty(tk.shownText) && tk.color.a > 0) sb.Append(" \"" + tk.shownText + "\"");
				if (sb.Length == 0) continue;
				ButtonLink b = go.GetComponent<ButtonLink>();
				if (b != null && b.target != null) sb.Append("  -> click " + b.target.name + " " + b.message + (b.arg != null ? " " + b.arg : ""));
				Transform parent = go.transform.parent;
				Console.WriteLine("  " + (parent != null ? parent.name + "/" : "") + go.name + ":" + sb);
			}
			AudioSource bgm = PlayingBgm();
			Console.WriteLine("  (BGM " + (bgm != null ? bgm.clip.name : "off")
				+ ", banner " + (AndroidAdMobController.Banners.Exists(b => b.IsVisible) ? "shown" : "hidden")
				+ ", ad icons " + (DirectTapPluginAndroid.ShownIcon != null ? "shown" : "hidden")
				+ ", Google Play " + (GooglePlayConnection.CheckState() ? "connected" : "not connected") + ")");
			GameObject player = Host.Find("Player");
			if (player != null && player.activeInHierarchy && Camera.main != null) {
				Vector3 p = Camera.main.WorldToScreenPoint(player.transform.position);
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  (player at screen {0:0} {1:0})", p.x, p.y));
			}
		}

		// The looping audio source that is playing (the BGM), or null.
		public static AudioSource PlayingBgm() {
			return Host.SceneObjects.SelectMany(g => g.GetComponents<AudioSource>()).FirstOrDefault(a => a.isPlaying && a.loop);
		}

		static bool InView(Camera cam, Vector3 position) {
			Vector3 p = cam.WorldToScreenPoint(position);
			return p.x >= -1 && p.y >= -1 && p.x <= UnityEngine.Screen.width + 1 && p.y <= UnityEngine.Screen.height + 1;
		}

		static string Alpha(float a) { return a < 0.99f ? string.Format(CultureInfo.InvariantCulture, " a={0:0.##}", a) : ""; }
	}
}
