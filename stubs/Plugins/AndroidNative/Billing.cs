// Stand-in for the Android native plugin's in-app billing example manager (not vendor code). The store
// answers unpaid: purchase(sku) buys nothing. Only a test's own PayForTest(true) makes it answer paid;
// then the bought SKU is reported through Purchased.
using System;
using System.Collections.Generic;

public static class GameBillingManagerExample {
	public static bool isInited;
	// SKU of every completed purchase; BillingManager adds the SKU's points.
	public static event Action<string> Purchased;
	public static readonly List<string> Requested = new List<string>();
	static bool paid;

	public static void init() {
		isInited = true;
		PluginLog.Add("Billing store connected");
	}

	public static void purchase(string sku) {
		Requested.Add(sku);
		if (!isInited) {
			PluginLog.Add("Billing not connected: " + sku);
			return;
		}
		if (!paid) {
			PluginLog.Add("Billing " + sku + " not paid: nothing bought");
			return;
		}
		PluginLog.Add("Billing bought " + sku);
		if (Purchased != null) Purchased(sku);
	}

	// Test hook: true makes later purchases answer paid.
	public static void PayForTest(bool pay) {
		paid = pay;
	}

	[UnityEngine.HostReset]
	static void Reset() {
		isInited = false;
		paid = false;
		Purchased = null;
		Requested.Clear();
	}
}
