// Stand-in for the game's own Android activity and the ranking server behind it, reached through the
// Android bridge (not the game's server): an in-memory ranking board per kind, and analytics events kept.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[JavaClass("com.unity3d.player.UnityPlayer")]
public class UnityPlayerClass {
	public GameActivity currentActivity {
		get { return GameActivity.Current; }
	}
}

public class GameActivity {
	public class Entry {
		public string name;
		public int score;
	}

	public const int WorldRankingKind = 237;

	public static GameActivity Current = new GameActivity();
	// Entries per ranking kind, in the order they were sent.
	public static readonly Dictionary<int, List<Entry>> Boards = new Dictionary<int, List<Entry>>();
	// "category/action/label/value", in order.
	public static readonly List<string> AnalyticsEvents = new List<string>();
	static bool lastSendStored;

	// The server's answer comes at once, so no access is ever in progress.
	public bool GetAccessFlg() {
		return false;
	}

	public void CallSendScore(int kind, string name, int score) {
		lastSendStored = !string.IsNullOrEmpty(name);
		if (!lastSendStored) return;
		List<Entry> board;
		if (!Boards.TryGetValue(kind, out board)) {
			board = new List<Entry>();
			Boards[kind] = board;
		}
		Entry entry = new Entry();
		entry.name = name;
		entry.score = score;
		board.Add(entry);
		PluginLog.Add("Ranking " + kind + " stored " + score + " " + name);
	}

	public bool GetSendScoreFlg() {
		return lastSendStored;
	}

	// The world ranking board, best first (earlier entries first on ties): "score name" joined by ','.
	public string GetRankingData() {
		List<Entry> board;
		if (!Boards.TryGetValue(WorldRankingKind, out board) || board.Count == 0) return null;
		return string.Join(",", board.OrderByDescending(e => e.score).Select(e => e.score + " " + e.name));
	}

	public void CallGoogleAnalyticsEvent(string category, string action, string label, string value) {
		string line = category + "/" + action + "/" + label + "/" + value;
		AnalyticsEvents.Add(line);
		Debug.Log("[analytics] " + line);
	}

	[HostReset]
	static void Reset() {
		Current = new GameActivity();
		Boards.Clear();
		AnalyticsEvents.Clear();
		lastSendStored = false;
	}
}
