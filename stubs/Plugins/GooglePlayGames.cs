// Stand-in for the Google Play games services (leaderboards and achievements) that GoogleManagerJS
// reports to: it keeps each score reported per leaderboard and each achievement unlocked (the
// ranks), and "shows" the leaderboards by printing them, best score first.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GooglePlayGames
{
	internal static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
	internal static readonly SortedSet<string> achievements = new SortedSet<string>();

	internal static void Reset() { scores.Clear(); achievements.Clear(); }

	public static void SubmitScore(string leaderboardId, long score)
	{
		if (!scores.ContainsKey(leaderboardId)) scores[leaderboardId] = new List<long>();
		scores[leaderboardId].Add(score);
	}

	public static void UnlockAchievement(string achievementId) { achievements.Add(achievementId); }

	public static void ShowLeaderboards()
	{
		if (scores.Count == 0) Debug.Log("[games] leaderboards: no scores yet");
		foreach (KeyValuePair<string, List<long>> board in scores)
			Debug.Log("[games] leaderboard " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s)));
	}
}
