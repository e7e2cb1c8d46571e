// Stand-in for the GameFeat ad SDK's Java classes, reached through the Android bridge (not vendor code):
// activation and the ad wall only record the call.
using UnityEngine;

[JavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin")]
public class GameFeatUnityPlugin {
	public static int ShowCount;

	public void activateGF(object activity, bool option1, bool option2, bool option3) {
		PluginLog.Add("GameFeat activate " + option1 + " " + option2 + " " + option3);
	}

	[HostReset]
	static void Reset() {
		ShowCount = 0;
	}
}

[JavaClass("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController")]
public class GameFeatAppController {
	public void show(object activity) {
		GameFeatUnityPlugin.ShowCount++;
		PluginLog.Add("GameFeat show");
	}
}
