// Stand-in for the Unity engine: the player loop (lifecycle, coroutines, end-of-frame destroys and level loads)
// and Instantiate's deep copy. Internal; the host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> prefabs = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static string pendingLevel;
		internal static int frame, runDepth;
		internal static bool building;
		// Game code is running (a frame or a host click): Awake happens at once. Host code between frames
		// (building a scene) defers Awake to the end of the build or the next frame, as a scene load would.
		internal static bool Running { get { return runDepth > 0 && !building; } }

		internal static void Clear() {
			foreach (GameObject go in scene.Concat(prefabs)) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			scene.Clear(); prefabs.Clear(); coroutines.Clear(); destroyQueue.Clear(); levels.Clear(); resources.Clear();
			pendingLevel = null; frame = 0; runDepth = 0; building = false;
		}

		// ---- reflection and calls ----
		sealed class Callbacks { public MethodInfo Awake, Start, Update, FixedUpdate, OnGUI; }
		static Dictionary<Type, Callbacks> callbacks = new Dictionary<Type, Callbacks>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static Callbacks Of(MonoBehaviour mb) {
			Type t = mb.GetType();
			Callbacks c;
			if (!callbacks.TryGetValue(t, out c)) {
				callbacks[t] = c = new Callbacks {
					Awake = FindMethod(t, "Awake", false), Start = FindMethod(t, "Start", false), Update = FindMethod(t, "Update", false),
					FixedUpdate = FindMethod(t, "FixedUpdate", false), OnGUI = FindMethod(t, "OnGUI", false)
				};
				foreach (FieldInfo f in typeof(Callbacks).GetFields()) {
					MethodInfo m = (MethodInfo)f.GetValue(c);
					if (m != null && m.GetParameters().Length != 0) f.SetValue(c, null);
				}
			}
			return c;
		}

		// An instance method declared by the script classes (public or private), with 0 or 1 parameters;
		// preferring one that takes an argument when there is one.
		internal static MethodInfo FindMethod(Type type, string name, bool withArg) {
			string key = type.AssemblyQualifiedName + ":" + name + ":" + withArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
			}
			return methods[key] = found;
		}

		internal static object Call(object target, MethodInfo m, object[] args) {
			if (m == null) return null;
			runDepth++;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (Exception e) { Report(e); }
			finally { runDepth--; }
			return null;
		}

		internal static void Report(Exception e) {
			Host.Exceptions.Add(e);
			Host.Errors.Add(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options, bool skip) {
			bool received = false;
			if (!skip && !go.destroyed) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					MethodInfo m = FindMethod(mb.GetType(), name, value != null);
					if (m == null) continue;
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					object[] args = null;
					if (ps.Length == 1) {
						try { args = new object[] { Convert(value, ps[0].ParameterType) }; }
						catch (Exception) { Debug.LogError("SendMessage " + name + ": cannot pass " + value + " as " + ps[0].ParameterType.Name); continue; }
					}
					Call(mb, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static object Convert(object value, Type type) {
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (type.IsEnum && value is string) return Enum.Parse(type, (string)value);
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		// ---- activation: Awake on first activation; coroutines stop when the object goes inactive ----
		internal static void Refresh(GameObject go, bool allowAwake, bool recurse = true) {
			if (go.prefab || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) {
				if (c.destroyed || go.destroyed) continue;
				bool active = go.activeInHierarchy;
				MonoBehaviour mb = c as MonoBehaviour;
				if (active && !c.awoken) {
					if (!allowAwake) continue;
					c.awoken = true;
					if (mb != null) Call(mb, Of(mb).Awake, null);
					else c.EngineAwake();
					active = go.activeInHierarchy;
				}
				if (mb != null && mb.awoken && !mb.destroyed && !active) StopCoroutines(mb);
			}
			if (recurse) foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject, allowAwake);
		}

		static bool Live(MonoBehaviour mb) {
			return !mb.destroyed && mb.awoken && mb.enabled && !mb.gameObject.destroyed && !mb.gameObject.prefab && mb.gameObject.activeInHierarchy;
		}

		// ---- one frame ----
		internal static void Frame() {
			frame++;
			Time.BeginFrame();
			Input.BeginFrame();
			runDepth++;
			try {
				foreach (GameObject go in scene.ToArray()) if (!go.destroyed && go.activeInHierarchy) Refresh(go, true, false);
				FlushDestroyed();	// what destroyed itself in Awake is gone before Start
				List<MonoBehaviour> all = new List<MonoBehaviour>();
				foreach (GameObject go in scene.ToArray()) foreach (Component c in go.components) if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
				foreach (MonoBehaviour mb in all) {
					if (!Live(mb) || mb.started) continue;
					mb.started = true;
					IEnumerator routine = Call(mb, Of(mb).Start, null) as IEnumerator;
					if (routine != null) StartCoroutine(mb, routine);
				}
				// Unity runs FixedUpdate zero or more times per frame from accumulated time; here
				// it runs once per frame while timeScale is above 0, and physics advances by
				// fixedDeltaTime times timeScale.
				if (Time.timeScale > 0) {
					Phase(all, c => c.FixedUpdate);
					try { Physics.Simulate(Time.fixedDeltaTime * Time.timeScale); }
					catch (Exception e) { Report(e); }
				}
				// Unity resumes yielded coroutines after Update; this stub steps them before
				// Update, so a coroutine sees each frame before Update does.
				StepCoroutines();
				Phase(all, c => c.Update);
				// Unity calls OnGUI more than once a frame, once per GUI event, and runs
				// LateUpdate after Update; this stub calls OnGUI once per frame and has no
				// LateUpdate phase.
				Phase(all, c => c.OnGUI);
				foreach (GameObject go in scene.ToArray())
					if (!go.destroyed && go.activeInHierarchy) foreach (Component c in go.components.ToArray()) if (!(c is MonoBehaviour) && !c.destroyed) c.EngineTick();
				EndOfFrame();
			} finally { runDepth--; }
		}

		static void Phase(List<MonoBehaviour> all, Func<Callbacks, MethodInfo> pick) {
			foreach (MonoBehaviour mb in all) {
				if (!mb.started || !Live(mb)) continue;
				MethodInfo m = pick(Of(mb));
				if (m != null) Call(mb, m, null);
			}
		}

		static void EndOfFrame() {
			FlushDestroyed();
			if (pendingLevel != null) LoadNow();
		}

		static void FlushDestroyed() {
			foreach (KeyValuePair<Object, double> e in destroyQueue.ToArray())
				if (e.Value <= Time.exactTime + 1e-4) { destroyQueue.Remove(e); DestroyNow(e.Key); }
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float delay) {
			if (Object.Dead(obj)) return;
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.exactTime + delay));
		}

		internal static void DestroyNow(Object obj) {
			if (Object.Dead(obj)) return;
			if (obj is GameObject) {
				GameObject go = (GameObject)obj;
				Transform p = go.transform.parent;
				Kill(go);
				if (p != null) p.children.Remove(go.transform);
				scene.RemoveAll(g => g.destroyed);
				prefabs.RemoveAll(g => g.destroyed);
			} else if (obj is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			} else if (obj is Component) {
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else obj.destroyed = true;
		}

		static void Kill(GameObject go) {
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
		}

		// ---- levels ----
		static void LoadNow() {
			string name = pendingLevel;
			pendingLevel = null;
			Action build;
			if (!levels.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in scene.ToArray()) if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) Kill(go);
			scene.RemoveAll(g => g.destroyed);
			destroyQueue.RemoveAll(e => Object.Dead(e.Key));
			Application.loadedLevelName = name;
			building = true;
			try { build(); }
			catch (Exception e) { Report(e); }
			finally { building = false; }
			runDepth++;
			try { foreach (GameObject go in scene.ToArray()) if (!go.destroyed && go.activeInHierarchy) Refresh(go, true, false); }
			finally { runDepth--; }
		}

		internal static void MakePrefab(GameObject go) {
			if (go.transform.parent != null) go.transform.parent = null;
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
				t.gameObject.prefab = true;
				scene.Remove(t.gameObject);
				prefabs.Add(t.gameObject);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy || owner.gameObject.prefab) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.done = true;
		}

		static void Advance(Coroutine c) {
			c.lastFrame = frame;
			runDepth++;
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					// A coroutine waiting on this one goes on at once, as in Unity.
					foreach (Coroutine outer in coroutines.ToArray()) if (outer.waitFor == c && !outer.done) Advance(outer);
					return;
				}
				object w = c.routine.Current;
				if (w is IEnumerator) w = StartCoroutine(c.owner, (IEnumerator)w);
				c.waitFor = w;
				if (w is WaitForSeconds) c.resumeAt = (float)(Time.exactTime + ((WaitForSeconds)w).seconds);
			} catch (Exception e) {
				c.done = true;
				Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			} finally { runDepth--; }
		}

		static void StepCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				GameObject go = c.owner.destroyed ? null : c.owner.gameObject;
				if (go == null || go.destroyed || go.prefab || !go.activeInHierarchy) { c.done = true; continue; }
				if (c.lastFrame == frame) continue;
				object w = c.waitFor;
				if (w is WaitForSeconds && Time.exactTime + 1e-4 < c.resumeAt) continue;
				if (w is Coroutine && !((Coroutine)w).done) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}

	// Instantiate: copies a GameObject hierarchy with every component and its fields; references to objects
	// inside the copied hierarchy (also in arrays, lists and [Serializable] classes) point into the copy.
	internal static class Cloner {
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null) {
				Object copy = (Object)memberwise.Invoke(original, null);
				copy.Renew();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(src, map, made);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			root.name = src.name + "(Clone)";
			Transform t = root.transform;
			t.localPos = position ?? src.transform.position;
			t.localRot = (rotation ?? src.transform.rotation).Sane();
			t.localScl = src.transform.localScale;
			Engine.scene.AddRange(made);
			// Awake at once, except while the host builds a level (then with the rest of the scene).
			Engine.runDepth++;
			try { Engine.Refresh(root, !Engine.building); }
			finally { Engine.runDepth--; }
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<GameObject> made) {
			Transform st = src.transform, tt = new Transform();
			tt.localPos = st.localPos; tt.localRot = st.localRot; tt.localScl = st.localScl;
			GameObject go = new GameObject(src.name, src.activeSelf, tt);
			go.tag = src.tag;
			made.Add(go);
			map[src] = go; map[st] = tt;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children) {
				GameObject cc = CopyTree(child.gameObject, map, made);
				cc.transform.parentT = tt;
				tt.children.Add(cc.transform);
			}
			return go;
		}

		// Fields of the component's own classes; the engine's bookkeeping in the base classes is not copied.
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map) {
			// Unity's Instantiate copies only serialized fields, so a clone's non-serialized
			// fields keep their initial values; this stub copies every instance field, private and
			// non-serialized ones included, and delegates are shared by reference between original
			// and clone.
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				if (t == typeof(Behaviour)) { ((Behaviour)dst).enabled = ((Behaviour)src).enabled; continue; }
				foreach (FieldInfo f in t.GetFields(Fields)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
			}
			if (dst is Component) ((Component)dst).OnCloned();
		}

		static object CopyValue(object v, Dictionary<object, object> map) {
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object || v is Delegate) return v;
			Type t = v.GetType();
			if (t.IsArray) {
				Array a = (Array)((Array)v).Clone();
				map[v] = a;
				if (!t.GetElementType().IsPrimitive) for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(t);
				map[v] = list;
				foreach (object item in (IList)v) list.Add(CopyValue(item, map));
				return list;
			}
			if (!t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && !t.Assembly.GetName().Name.StartsWith("System")) {
				object copy = memberwise.Invoke(v, null);
				map[v] = copy;
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(Fields)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
				return copy;
			}
			return v;
		}
	}
}
