// Stand-in for the Android native plugin's system calls and event type (not vendor code): the share
// sheet and immersive mode only record what they were asked.
using UnityEngine;

public static class AndroidNative {
	public static bool ImmersiveModeEnabled;

	public static void enableImmersiveMode() {
		ImmersiveModeEnabled = true;
		PluginLog.Add("AndroidNative immersive mode");
	}

	[HostReset]
	static void Reset() {
		ImmersiveModeEnabled = false;
	}
}

public static class AndroidSocialGate {
	public static string LastShareCaption;

	public static void StartShareIntent(string caption, string message, string packageNamePattern) {
		LastShareCaption = caption;
		PluginLog.Add("Share " + caption + " " + message);
	}

	[HostReset]
	static void Reset() {
		LastShareCaption = null;
	}
}

// The plugin's event payload; the game only names it in a delegate type (NativeTypes.cs).
public class CEvent {
}
