// Host driver for the Unity engine stand-in. This is NOT Unity API: it is what the example and the tests use
// to build scenes, run frames and feed input (Unity itself would load scenes and read the device).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// Host.Reset() calls every static parameterless method marked with this (other stand-ins reset their state).
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class HostResetAttribute : Attribute { }

	public static class Host {
		public static List<string> Errors = new List<string>();
		public static List<Exception> Exceptions = new List<Exception>();
		public static List<string> OpenedUrls = new List<string>();
		// Names of the clips played (AudioSource.Play / PlayOneShot on an enabled source), in order.
		public static List<string> Sounds = new List<string>();
		public static bool Quiet;

		public static void Reset() {
			Engine.Clear();
			Errors.Clear(); Exceptions.Clear(); OpenedUrls.Clear(); Sounds.Clear();
			PlayerPrefs.Clear();
			Input.Reset();
			Time.Reset();
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Application.Reset();
			GUI.Reset();
			Random.Reseed(0);
			AndroidJavaObject.Reset();
			foreach (MethodInfo m in StubTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
				if (m.IsDefined(typeof(HostResetAttribute), false) && m.GetParameters().Length == 0) m.Invoke(null, null);
		}

		// Types of the stubs assembly and of every loaded assembly built against it.
		internal static IEnumerable<Type> StubTypes() {
			Assembly stubs = typeof(Host).Assembly;
			// The stubs first, so that a class registered by another assembly (a test) takes over.
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a != stubs)) {
				if (a != stubs && !a.GetReferencedAssemblies().Any(n => n.Name == stubs.GetName().Name)) continue;
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types) yield return t;
			}
		}

		public static void AddLevel(string name, Action build) { Engine.levels[name] = build; }
		public static void LoadLevel(string name) { Application.LoadLevel(name); Frame(); }
		public static void Frame() { Engine.Frame(); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

		// Screen pixels, (0,0) bottom-left. Queued: each takes effect at the start of a later frame, one per frame.
		public static void TouchDown(float x, float y) { Input.Down(x, y); }
		public static void TouchMove(float x, float y) { Input.Move(x, y); }
		public static void TouchUp() { Input.Up(); }
		public static void PressKey(KeyCode key) { Input.Key(key); }
		public static void Type(string text) { Input.Type(text); }

		// A button press: SendMessage to the target even when it is inactive; a missing receiver logs an error.
		public static void Click(GameObject target, string message, object arg = null) {
			if (Object.Dead(target)) { Debug.LogError("Host.Click: no target for " + message); return; }
			Engine.runDepth++;
			try { Engine.Send(target, message, arg, SendMessageOptions.RequireReceiver, false); }
			finally { Engine.runDepth--; }
		}

		public static GameObject MakePrefab(GameObject go) { Engine.MakePrefab(go); return go; }
		public static void AddResource(string path, Object asset) { Engine.resources[path] = asset; }

		public static IEnumerable<GameObject> SceneObjects { get { return Engine.scene.Where(g => !g.destroyed).ToArray(); } }
		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => !g.destroyed && g.name == name); }
	}
}
