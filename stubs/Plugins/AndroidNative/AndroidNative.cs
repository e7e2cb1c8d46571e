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
	public static int ShareCount;
	public static string LastShareCaption;
	public static string LastShareMessage;
	public static string LastSharePackage;

	public static void StartShareIntent(string caption, string message, string packageNamePattern) {
		ShareCount++;
		LastShareCaption = caption;
		LastShareMessage = message;
		LastSharePackage = packageNamePattern;
		PluginLog.Add("Share " + caption + " " + message);
	}

	[HostReset]
	static void Reset() {
		ShareCount = 0;
		LastShareCaption = LastShareMessage = LastSharePackage = null;
	}
}

// The plugin's event payload; the game only names it in a delegate type (NativeTypes.cs).
public class CEvent {
}
