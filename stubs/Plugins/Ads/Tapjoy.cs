// Stand-in for the Tapjoy SDK's Unity plugin (not vendor code). The offer wall opens nothing that pays:
// points are earned only by a test's own EarnForTest(points), which raises tapPointsEarned.
using System;

public static class TapjoyPlugin {
	public static event Action<int> getTapPointsSucceeded;
	public static event Action<int> tapPointsEarned;
	public static bool Connected;
	public static int Balance;
	public static int OffersShown;

	public static void RequestTapjoyConnect(string appId, string secretKey) {
		Connected = true;
		PluginLog.Add("Tapjoy connect " + appId);
	}

	// Reports the balance; polled every few seconds, so it is not logged.
	public static void GetTapPoints() {
		if (!Connected) return;
		if (getTapPointsSucceeded != null) getTapPointsSucceeded(Balance);
	}

	public static void ShowOffers() {
		OffersShown++;
		PluginLog.Add("Tapjoy offer wall");
	}

	// Test hook: the player earned points on the offer wall.
	public static void EarnForTest(int points) {
		Balance += points;
		PluginLog.Add("Tapjoy earned " + points);
		if (tapPointsEarned != null) tapPointsEarned(points);
	}

	[UnityEngine.HostReset]
	static void Reset() {
		getTapPointsSucceeded = null;
		tapPointsEarned = null;
		Connected = false;
		Balance = 0;
		OffersShown = 0;
	}
}
