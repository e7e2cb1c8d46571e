// Stand-in for the Android native plugin's Singleton<T> base (not vendor code): `instance` finds the one
// component of T in the scene, or makes a surviving object holding it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	public static T instance {
		get {
			MonoBehaviour known;
			if (SingletonStore.Instances.TryGetValue(typeof(T), out known) && known != null) {
				return (T)known;
			}
			T found = null;
			foreach (GameObject go in Host.SceneObjects) {
				found = go.GetComponent<T>();
				if (found != null) break;
			}
			if (found == null) {
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				found = go.AddComponent<T>();
			}
			SingletonStore.Instances[typeof(T)] = found;
			return found;
		}
	}
}

// The instances known to Singleton<T>, kept outside the generic class so Host.Reset can clear them.
public static class SingletonStore {
	internal static readonly Dictionary<Type, MonoBehaviour> Instances = new Dictionary<Type, MonoBehaviour>();

	[HostReset]
	static void Reset() {
		Instances.Clear();
	}
}
