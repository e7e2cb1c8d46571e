// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		static int nextId = 1;
		int instanceId = nextId++;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal void Renew() { instanceId = nextId++; destroyed = false; }
		// A component made with new (on no object) reads as null, as in Unity.
		internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed || (o is Component && ((Component)o).gameObject is null); }

		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) {
			bool an = Dead(a), bn = Dead(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && Dead(this); }
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool prefab, keepOnLoad;
		bool selfActive = true;
		/// <summary>
		/// Unity accepts only tags defined in the project and throws for others; this field takes
		/// any string.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name, params Type[] components) {
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			this.components.Add(t);
			Engine.scene.Add(this);
			foreach (Type c in components) AddComponent(c);
		}
		// For clones: no components yet, not in the scene.
		internal GameObject(string name, bool active, Transform transform) {
			this.name = name;
			selfActive = active;
			transform.gameObject = this;
			components.Add(transform);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy {
			get { Transform p = transform.parent; return selfActive && (p == null || p.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			if (selfActive == value) return;
			selfActive = value;
			Engine.Refresh(this, Engine.Running);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			if (type == typeof(Transform)) return transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!prefab) Engine.Refresh(this, Engine.Running, false);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (Component c in components)
				if (!c.destroyed) for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		// Self first, then children depth first; only active objects unless includeInactive.
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) {
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, found);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		// Not delivered to an inactive object (Host.Click does that).
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			Engine.Send(this, methodName, value, options, !activeInHierarchy);
		}

		// Active objects only.
		public static GameObject Find(string name) {
			return Engine.scene.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}
		/// <summary>
		/// Unity throws for a tag that is not defined; here any tag just gives the matching active
		/// objects, possibly none.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.scene.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// Engine hooks for built-in components: first activation and one tick per frame while active.
		internal virtual void EngineAwake() { }
		internal virtual void EngineTick() { }
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; if (gameObject != null && !gameObject.prefab) Engine.Refresh(gameObject, Engine.Running, false); }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName, false);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null });
			return Engine.StartCoroutine(this, routine);
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal object waitFor;
		internal int lastFrame;
		internal Coroutine() { }
	}
}
