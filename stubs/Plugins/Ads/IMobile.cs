// Stand-in for the i-mobile ad SDK's Unity plugin (not vendor code): spots are registered and started in
// memory; show records the spot when it was registered and started. Nothing is reported to the observer.
using System.Collections.Generic;

public static class IMobileSdkAdsUnityPlugin {
	// spot id -> "publisherId/mediaId"
	public static readonly Dictionary<string, string> Registered = new Dictionary<string, string>();
	public static readonly HashSet<string> Started = new HashSet<string>();
	// Spot ids shown, in order.
	public static readonly List<string> Shown = new List<string>();

	public static void register(string publisherId, string mediaId, string spotId) {
		Registered[spotId] = publisherId + "/" + mediaId;
	}

	public static void start(string spotId) {
		if (Registered.ContainsKey(spotId)) Started.Add(spotId);
	}

	public static void addObserver(string gameObjectName) {
	}

	public static void show(string spotId) {
		if (!Started.Contains(spotId)) {
			PluginLog.Add("i-mobile spot " + spotId + " not started: not shown");
			return;
		}
		Shown.Add(spotId);
		PluginLog.Add("i-mobile show spot " + spotId);
	}

	[UnityEngine.HostReset]
	static void Reset() {
		Registered.Clear();
		Started.Clear();
		Shown.Clear();
	}
}
