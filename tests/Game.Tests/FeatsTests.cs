/*
 * Checks the stats, leaderboard, rank and achievements screens against games and feats recorded
 * directly, without playing. FinishGame builds an inactive GameManager, fills its private counters
 * by reflection and calls updatePrefs, so the records come from the game's own code. At finds a
 * live object by the tail of its hierarchy path, and Text reads that object's text through Device.
 * The constructor clears GooglePlayGames so each test starts with no scores or achievements.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FeatsTests : PlayerTest
{
	public FeatsTests() { GooglePlayGames.Reset(); }

	/// <summary>The object at the end of a path of names (a suffix of its place in the hierarchy).</summary>
	static GameObject At(string path)
	{
		string[] p = path.Split('/');
		// Single throws when no live object matches, or when more than one does. Paths must be
		// long enough to pick out one object.
		return Host.objects.Single(g => !g.destroyed && Under(g.transform, p, p.Length - 1));
	}
	/// <summary>
	/// Matches names from the last path part back to the first, walking up the parents; anything
	/// above the first part is not checked. For example, "Check2/Checked" matches any Checked whose
	/// parent is Check2.
	/// </summary>
	static bool Under(Transform t, string[] p, int i) { return t != null && t.gameObject.name == p[i] && (i == 0 || Under(t.parent, p, i - 1)); }
	static string Text(string path) { return Device.Text(At(path)); }

	/// <summary>The end of a two-minute arcade game at Normal speed, recorded by GameManager's own updatePrefs.</summary>
	static void FinishGame(int score, int massives)
	{
		GameObject go = new GameObject("GameManager");
		go.SetActive(false);
		GameManager gm = (GameManager)go.AddComponent(typeof(GameManager));
		gm.arcadeType = true;
		gm.featManager = Find<FeatManager>();
		// These are name and value pairs for non-public fields. A gameTime of 130 and an
		// arcadeSpeedClass of 2 stand for the two-minute Normal game.
		object[] values = { "score", score, "countM", massives, "countSM", 1, "countAC", 2, "count4x", 3, "count5x", 0, "gameTime", 130f, "arcadeSpeedClass", 2f };
		for (int i = 0; i < values.Length; i += 2)
			typeof(GameManager).GetField((string)values[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gm, values[i + 1]);
		gm.updatePrefs();
	}

	[Fact]
	public void FinishedGamesReachTheLeaderboardsTheStatsButtonShowsAndTheStatsShowTheBestTotals()
	{
		Launch();
		FinishGame(2400, 2);
		FinishGame(1300, 5);
		Load("Menu Stats");
		// All-time figures are the best in each category, not sums: the 2400 score comes from the
		// first game and the 5 Massives from the second.
		Assert.Equal("All-time score: 2400\nAll-time Massives(M): 5\nAll-time SuperMassives(SM): 1\nAll-time 4x Combos: 3\nAll-time 5x Combos: 0\nAll-time All Clears: 2", Text("Stats"));

		Tap("Leaderboards");
		// Each game submits once to each leaderboard, and scores print highest first whatever
		// order the games were played in.
		Assert.Contains("[games] leaderboard High Score: 2400, 1300", log);
		Assert.Contains("[games] leaderboard Massives: 5, 2", log);
		Assert.Contains("[games] leaderboard 5x Combos: 0, 0", log);
		log.Clear();
		// After the log is cleared, GoogleManagerJS's own show call must list the boards again.
		Find<GoogleManagerJS>().ManageShowLeaderboards();
		Assert.Contains("[games] leaderboard All Clears: 2, 2", log);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void CompletingARanksFeatsUnlocksTheNextRankOnceWithARankAlertAndReportsIt()
	{
		Launch();
		FeatManager fm = Find<FeatManager>();
		AlertManager am = Find<AlertManager>();
		Assert.Equal(new[] { "rank_1" }, GooglePlayGames.achievements);
		fm.AchieveFeat("arcade_F_AC_lv1"); // rank 2 is still locked: not achievable
		foreach (string feat in new[] { "arcade_F_playonce", "arcade_F_onecombo", "arcade_F_M_lv1" })
			fm.AchieveFeat(feat);
		// Rank 2 is unlocked and saved, and rank 3 stays locked. The feat tried while its rank was
		// locked stays unachieved.
		fm.UpdateFeatLevel();
		fm.UnlockFeatLevel(2);
		Assert.Equal(1, PlayerPrefs.GetInt("FeatArcadeLevel2"));
		Assert.Equal(0, PlayerPrefs.GetInt("FeatArcadeLevel3"));
		Assert.False(fm.GetFeat("arcade_F_AC_lv1").IsAchieved());
		Assert.Equal(new[] { "rank_1", "rank_2" }, GooglePlayGames.achievements);
		// The three feat alerts carry rank -1; the last alert, the rank alert, carries 1.
		Assert.Equal(new[] { -1, -1, -1, 1 }, am.alerts.Select(a => a.rank));

		am.FireAlerts();
		// Each OK comes after the alert has had time to drop in, and three of them clear the feat
		// alerts ahead of the rank alert.
		for (int i = 0; i < 3; i++) { Wait(0.6f); Tap("OK"); }
		Assert.Equal("Rank Awarded!", Text("AlertHeader"));
		Assert.Equal("NEOPHYTE", Text("OldRankName"));
		Wait(1.5f);
		Assert.False(At("OldRank").activeInHierarchy);
		Assert.Equal("NOVICE", Text("NewRankName"));
		Assert.Equal("RankImages/rank_2_big", ((SpriteRenderer)At("NewRankImage").GetComponent(typeof(SpriteRenderer))).sprite.name);
		Assert.Contains("[audio] sfx sfx_menuAlertRank", log);
		Tap("OK");
		Assert.False(am.doingAlerts);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheAchievementsScreenShowsTheRankItsFeatsCheckedTheRankPagesAndTheRecords()
	{
		Launch();
		Find<FeatManager>().AchieveFeat("arcade_F_onecombo");
		PlayerPrefs.SetInt("unlock_speed_2", 1);
		PlayerPrefs.SetInt("BestArcadeScoreNormal", 1500);
		PlayerPrefs.SetFloat("BestArcadeStarScoreNormal", 2);
		PlayerPrefs.SetInt("BestArcadeScoreTotal", 1500);
		Load("Menu Achievements");
		Wait(0.1f);
		Assert.Equal("NEOPHYTE", Text("RankName"));
		Assert.Equal("Progress Rank 1:", Text("RankLevel"));
		Assert.Equal("Form a combo", Text("FeatRows/Feat2"));
		// Only the second feat, the combo, is done, so Check2 is ticked and Check1 is not.
		Assert.True(At("Check2/Checked").activeSelf);
		Assert.False(At("Check1/Checked").activeSelf);
		Assert.True(At("Rank 1/Feats/Feat2/Check/Checked").activeInHierarchy);
		Assert.False(At("Rank 1/Feats/Feat3/Check/Checked").activeInHierarchy);
		Assert.False(At("Rank 2").activeSelf);
		Assert.StartsWith("HIGH SCORES:\n1500\n", Text("HiScores"));
		Assert.Equal("1500", Text("Normal/Best"));
		StarSet stars = (StarSet)At("Normal/Stars").GetComponent(typeof(StarSet));
		Assert.True(stars.star2.fullSprite.enabled && !stars.star3.fullSprite.enabled);
		Assert.False(At("Adept").activeSelf);

		// Rank 2 is locked, so its page shows the lock and the hidden icon instead of feats and a
		// badge.
		Tap("Next");
		Assert.True(At("Rank 2/Lock").activeInHierarchy);
		Assert.False(At("Rank 2/Feats").activeSelf);
		Assert.False(At("Rank 2/RankBadge").activeSelf);
		Assert.Equal("RankImages/hidden_rank_small", ((SpriteRenderer)At("Rank 2/RankIcon").GetComponent(typeof(SpriteRenderer))).sprite.name);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheGrandmasterRankHasItsOwnAlertSoundAndHidesTheFeatRows()
	{
		Launch();
		FeatManager fm = Find<FeatManager>();
		AlertManager am = Find<AlertManager>();
		// Fifteen DevNextFeatLevel calls raise rank 1 to 16.
		for (int i = 1; i < 16; i++) fm.DevNextFeatLevel();
		Assert.Equal(16, fm.GetCurrentFeatLevel());
		Assert.Contains("rank_16", GooglePlayGames.achievements);
		// Only the last queued alert is kept, so firing plays that rank alert alone.
		am.alerts.RemoveRange(0, am.alerts.Count - 1);
		am.FireAlerts();
		Wait(0.1f);
		Assert.Contains("[audio] sfx sfx_menuAlertGrandmaster", log);

		Load("Menu Achievements");
		Wait(0.1f);
		Assert.Equal("GRANDMASTER", Text("RankName"));
		Assert.False(At("FeatRows").activeSelf);
		Assert.True(At("Rank 16").activeSelf);
		Assert.Equal("Grandmaster", Text("Rank 16/Feats/Feat1"));
		// A three-row feat display at this one-feat rank hides its other rows.
		FeatDisplay rows = Find<FeatDisplay>();
		rows.featLabels = new[] { 1, 2, 3 }.Select(i => (FeatLabel)At("Rank 15/Feats/Feat" + i).GetComponent(typeof(FeatLabel))).ToArray();
		rows.UpdateFeatsDisplay();
		Assert.Equal(new[] { true, false, false }, rows.featLabels.Select(l => l.gameObject.activeSelf));
		Assert.Empty(Host.errors);
	}
}
