// Stand-in for Lobi's Unity plugin (not vendor code): the chat and ranking views only record that they
// were opened; sent ranking scores are kept. Ready stands for a set-up SDK and may be turned off by a test.
using System.Collections.Generic;

public static class NakamapUnity {
	public class RankingEntry {
		public long score;
	}

	public static bool Ready = true;
	public static int ChatViewCount;
	public static readonly List<string> OpenedRankings = new List<string>();
	public static readonly List<RankingEntry> SentRankings = new List<RankingEntry>();

	public static bool NakamapIsReady() {
		return Ready;
	}

	public static void NakamapChatView() {
		ChatViewCount++;
		PluginLog.Add("Lobi chat view");
	}

	public static void NakamapOpenRankingEntries(string rankingId) {
		OpenedRankings.Add(rankingId);
		PluginLog.Add("Lobi ranking " + rankingId);
	}

	public static void NakamapSendRanking(string gameObjectName, string callbackMethod, string userId, string rankingId, long score, bool flag) {
		if (!Ready) return;
		RankingEntry entry = new RankingEntry();
		entry.score = score;
		SentRankings.Add(entry);
		PluginLog.Add("Lobi send " + score + " to " + rankingId);
	}

	[UnityEngine.HostReset]
	static void Reset() {
		Ready = true;
		ChatViewCount = 0;
		OpenedRankings.Clear();
		SentRankings.Clear();
	}
}
