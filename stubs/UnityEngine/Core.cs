// Stand-in for the Unity engine: Time, Input, PlayerPrefs, Application, Resources, Debug, Screen and their enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	// One frame is one fixed step: fixedDeltaTime (0.02 s) scaled by timeScale.
	public static class Time {
		static double now, real;
		static float scale = 1;
		internal static double exactTime { get { return now; } }
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; private set; } = 0.02f;
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeScale {
			get { return scale; }
			set { if (value < 0) Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); else scale = value; }
		}
		internal static void Reset() { now = real = 0; scale = 1; fixedDeltaTime = 0.02f; deltaTime = 0.02f; }
		internal static void BeginFrame() {
			// Scaled time advances by fixedDeltaTime × timeScale (0.02 × 0.5 = 0.01 s), while
			// realtimeSinceStartup always adds the unscaled 0.02. Unity measures both from the
			// real clock.
			deltaTime = fixedDeltaTime * scale;
			now += deltaTime;
			real += fixedDeltaTime;
		}
	}

	public enum KeyCode {
		Escape = 27, Space = 32
	}

	// Mouse button 0 is the touch. Host events are queued and applied one per frame, at its start.
	public static class Input {
		static Vector3 mouse;
		static bool held, down, up;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
		static string typed = "";
		internal static Queue<Action> events = new Queue<Action>();

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static string inputString { get { return typed; } }

		internal static void Reset() {
			mouse = Vector3.zero; held = down = up = false; typed = "";
			keys.Clear(); keysUp.Clear(); releaseNext.Clear(); events.Clear();
		}
		internal static void BeginFrame() {
			down = up = false; typed = "";
			keysUp.Clear();
			foreach (KeyCode k in releaseNext) { keys.Remove(k); keysUp.Add(k); }
			releaseNext.Clear();
			if (events.Count > 0) events.Dequeue()();
		}
		internal static void Down(float x, float y) { events.Enqueue(() => { mouse = new Vector3(x, y, 0); held = true; down = true; }); }
		internal static void Move(float x, float y) { events.Enqueue(() => { mouse = new Vector3(x, y, 0); }); }
		internal static void Up() { events.Enqueue(() => { held = false; up = true; }); }
		internal static void Key(KeyCode k) { events.Enqueue(() => { keys.Add(k); releaseNext.Add(k); }); }
		internal static void Type(string text) { events.Enqueue(() => { typed = text; }); }
	}

	// In memory only.
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Clear() { values.Clear(); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
	}

	public enum SystemLanguage {
		English, Japanese
	}

	public class AsyncOperation { }

	public static class Application {
		/// <summary>
		/// systemLanguage and dataPath are writable fields here with fixed defaults: Japanese, and
		/// the working directory's src folder if it exists. In Unity both are read-only and come
		/// from the device and the build.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
		public static string dataPath = DefaultDataPath();
		public static string loadedLevelName { get; internal set; } = "";

		internal static string DefaultDataPath() {
			string src = Path.Combine(Directory.GetCurrentDirectory(), "src");
			return Directory.Exists(src) ? src : Directory.GetCurrentDirectory();
		}
		internal static void Reset() { systemLanguage = SystemLanguage.Japanese; dataPath = DefaultDataPath(); loadedLevelName = ""; }

		// Loads at the end of the frame: every scene object not kept by DontDestroyOnLoad goes, the host's builder runs.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); Debug.Log("Application.OpenURL: " + url); }
	}

	public static class Resources {
		public static Object Load(string path) { Object o; return Engine.resources.TryGetValue(path, out o) && o ? o : null; }
	}

	public static class Debug {
		public static void Log(object message) { if (!Host.Quiet) Console.WriteLine(message); }
		public static void LogError(object message) { Host.Errors.Add("" + message); Console.Error.WriteLine("Error: " + message); }
	}

	public static class Screen {
		/// <summary>
		/// This stub always reports 640 × 1136, whereas Unity reports the current screen or window
		/// size.
		/// </summary>
		public static int width { get; } = 640;
		public static int height { get; } = 1136;
	}
}
