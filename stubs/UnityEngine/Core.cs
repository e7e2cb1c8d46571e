// Stand-in for the Unity engine: Time, Input, PlayerPrefs, Application, Resources, Debug, Screen and their enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	// One frame is one fixed step: fixedDeltaTime (0.02 s) scaled by timeScale.
	public static class Time {
		static double now, real, levelStart;
		static float scale = 1;
		internal static double exactTime { get { return now; } }
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; private set; } = 0.02f;
		public static float unscaledDeltaTime { get { return fixedDeltaTime; } }
		public static float time { get { return (float)now; } }
		public static float fixedTime { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static int frameCount { get; private set; }
		public static float timeScale {
			get { return scale; }
			set { if (value < 0) Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); else scale = value; }
		}
		internal static void Reset() { now = real = levelStart = 0; scale = 1; fixedDeltaTime = 0.02f; deltaTime = 0.02f; frameCount = 0; }
		internal static void BeginFrame() {
			frameCount++;
			deltaTime = fixedDeltaTime * scale;
			now += deltaTime;
			real += fixedDeltaTime;
		}
		internal static void LevelLoaded() { levelStart = now; }
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	// Mouse button 0 is the touch. Host events are queued and applied one per frame, at its start.
	public static class Input {
		static Vector3 mouse;
		static bool held, down, up;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
		static string typed = "";
		internal static Queue<Action> events = new Queue<Action>();

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key) || key == KeyCode.Mouse0 && held; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key) || key == KeyCode.Mouse0 && down; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key) || key == KeyCode.Mouse0 && up; }
		public static bool anyKey { get { return keys.Count > 0 || held; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || down; } }
		public static string inputString { get { return typed; } }

		internal static void Reset() {
			mouse = Vector3.zero; held = down = up = false; typed = "";
			keys.Clear(); keysDown.Clear(); keysUp.Clear(); releaseNext.Clear(); events.Clear();
		}
		internal static void BeginFrame() {
			down = up = false; typed = "";
			keysDown.Clear(); keysUp.Clear();
			foreach (KeyCode k in releaseNext) { keys.Remove(k); keysUp.Add(k); }
			releaseNext.Clear();
			if (events.Count > 0) events.Dequeue()();
		}
		internal static void Down(float x, float y) { events.Enqueue(() => { mouse = new Vector3(x, y, 0); held = true; down = true; }); }
		internal static void Move(float x, float y) { events.Enqueue(() => { mouse = new Vector3(x, y, 0); }); }
		internal static void Up() { events.Enqueue(() => { held = false; up = true; }); }
		internal static void Key(KeyCode k) { events.Enqueue(() => { keys.Add(k); keysDown.Add(k); releaseNext.Add(k); }); }
		internal static void Type(string text) { events.Enqueue(() => { typed = text; }); }
	}

	// In memory; when Host.PrefsFile is set, loaded from it and written back on every change.
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static string File {
			get { return file; }
			set { file = value; values.Clear(); if (file != null && System.IO.File.Exists(file)) Load(); }
		}
		internal static void Clear() { values.Clear(); file = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		// One line per key: type, key, value (escaped).
		public static void Save() {
			if (file == null) return;
			System.IO.File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
		static void Load() {
			foreach (string line in System.IO.File.ReadAllLines(file)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") values[key] = int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
				else values[key] = value;
			}
		}
	}

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1 : 0; } }
		public bool allowSceneActivation = true;
		public int priority;
	}

	public static class Application {
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
		public static string dataPath = DefaultDataPath();
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }

		internal static string DefaultDataPath() {
			string src = Path.Combine(Directory.GetCurrentDirectory(), "src");
			return Directory.Exists(src) ? src : Directory.GetCurrentDirectory();
		}
		internal static void Reset() { systemLanguage = SystemLanguage.Japanese; dataPath = DefaultDataPath(); loadedLevelName = ""; platform = RuntimePlatform.Android; }

		// Loads at the end of the frame: every scene object not kept by DontDestroyOnLoad goes, the host's builder runs.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; Engine.pendingOp = null; }
		public static AsyncOperation LoadLevelAsync(string name) {
			LoadLevel(name);
			return Engine.pendingOp = new AsyncOperation();
		}
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Host.QuitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Resources {
		public static Object Load(string path) { Object o; return Engine.resources.TryGetValue(path, out o) && o ? o : null; }
		public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class Debug {
		public static void Log(object message) { if (!Host.Quiet) Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { if (!Host.Quiet) Console.Error.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Host.Errors.Add("" + message); Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.Report(e); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Screen {
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 1136;
		public static int sleepTimeout;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
}
