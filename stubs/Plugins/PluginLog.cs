// Shared record of the plugin and service stand-ins (not vendor code): every call a stand-in is asked
// to carry out, one line each, in order, for the example's screen and the tests.
using System.Collections.Generic;
using UnityEngine;

public static class PluginLog {
	public static readonly List<string> Lines = new List<string>();

	public static void Add(string line) {
		Lines.Add(line);
		Debug.Log("[plugin] " + line);
	}

	[HostReset]
	static void Reset() {
		Lines.Clear();
	}
}
