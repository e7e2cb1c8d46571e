// Stand-in for the Exchanger ad SDK's Android plugin (not vendor code): start and the finish screen ad
// only record what was asked.
public static class ExchangerPluginAndroid {
	public static bool Started;
	public static int FinishScreenCount;

	public static void Start(string appCode, int orientation, bool testMode) {
		Started = true;
		PluginLog.Add("Exchanger start " + appCode + (testMode ? " (test)" : ""));
	}

	public static void ShowFinishScreen(bool option1, bool option2) {
		if (!Started) {
			PluginLog.Add("Exchanger not started: finish screen not shown");
			return;
		}
		FinishScreenCount++;
		PluginLog.Add("Exchanger finish screen " + option1 + " " + option2);
	}

	[UnityEngine.HostReset]
	static void Reset() {
		Started = false;
		FinishScreenCount = 0;
	}
}
