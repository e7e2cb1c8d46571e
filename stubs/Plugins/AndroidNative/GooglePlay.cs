// Stand-in for the Android native plugin's Google Play services part (not vendor code): sign-in state,
// achievements and leaderboards kept in memory, the UI asked for recorded, and the status bar text logged.
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState {
	STATE_DISCONNECTED,
	STATE_CONNECTED,
}

public class GooglePlayConnection : Singleton<GooglePlayConnection> {
	static GPConnectionState state_ = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState state {
		get { return state_; }
	}

	public static bool CheckState() {
		return state_ == GPConnectionState.STATE_CONNECTED;
	}

	public void connect() {
		state_ = GPConnectionState.STATE_CONNECTED;
		PluginLog.Add("GooglePlay connect");
	}

	public void disconnect() {
		state_ = GPConnectionState.STATE_DISCONNECTED;
		PluginLog.Add("GooglePlay disconnect");
	}

	[HostReset]
	static void Reset() {
		state_ = GPConnectionState.STATE_DISCONNECTED;
	}
}

public class GooglePlayManager : Singleton<GooglePlayManager> {
	// "achievements" or "leaderboard <id>", in the order they were shown.
	public static readonly List<string> ShownUI = new List<string>();
	// Best score submitted per leaderboard id.
	public static readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();
	public static readonly HashSet<string> UnlockedAchievements = new HashSet<string>();

	// The service answers only a signed-in player; anything else is dropped with a log line.
	static bool Connected(string what) {
		if (GooglePlayConnection.CheckState()) return true;
		PluginLog.Add("GooglePlay not connected, dropped: " + what);
		return false;
	}

	public void showAchivmentsUI() {
		if (!Connected("achievements UI")) return;
		ShownUI.Add("achievements");
		PluginLog.Add("GooglePlay show achievements");
	}

	public void showLeaderBoardById(string leaderboardId) {
		if (!Connected("leaderboard " + leaderboardId)) return;
		ShownUI.Add("leaderboard " + leaderboardId);
		PluginLog.Add("GooglePlay show leaderboard " + leaderboardId);
	}

	public void submitScoreById(string leaderboardId, long score) {
		if (!Connected("score " + score + " to " + leaderboardId)) return;
		long best;
		if (!BestScores.TryGetValue(leaderboardId, out best) || score > best) {
			BestScores[leaderboardId] = score;
		}
		PluginLog.Add("GooglePlay submit " + score + " to " + leaderboardId);
	}

	public void reportAchievement(string achievementId) {
		if (!Connected("achievement " + achievementId)) return;
		UnlockedAchievements.Add(achievementId);
		PluginLog.Add("GooglePlay unlock " + achievementId);
	}

	[HostReset]
	static void Reset() {
		ShownUI.Clear();
		BestScores.Clear();
		UnlockedAchievements.Clear();
	}
}

// The status bar text is only logged.
public static class SA_StatusBar {
	public static string text {
		set {
			Debug.Log("[status] " + value);
		}
	}
}
