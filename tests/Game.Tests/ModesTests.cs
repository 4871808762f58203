/*
 * Plays whole game modes through board taps: the first-launch tutorial, a puzzle, survival and
 * practice. Begin taps Start and returns the manager the new round created, and TapInTurn and
 * Clear drive that manager until its round ends. Each test then checks the scene reached and the
 * prefs the results screen reads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModesTests : GameTest
{
	/// <summary>Taps the given blocks of the board in turn, by their array index (bottom first).</summary>
	void TapInTurn(GameManager gm, params int[] blocks)
	{
		// Indices refer to a copy taken before any tap, so blocks a tap adds or removes do not
		// shift later indices.
		BlockClass[] board = gm.blockArray.ToArray();
		foreach (int i in blocks)
		{
			TapBlock(board[i]);
			Wait(0.5f);
		}
	}

	/// <summary>Taps a fused group, else an empty block, until the scene changes or the game restarts.</summary>
	void Clear(GameManager gm)
	{
		// Stops after 100 passes, or once the GameManager found is no longer this one because the
		// round ended or restarted.
		for (int i = 0; i < 100 && Find<GameManager>() == gm; i++)
		{
			// A fused group is tapped first; an empty block only when none is fused. If neither
			// exists, the pass just waits.
			BlockClass b = gm.blockArray.FirstOrDefault(x => x.isFused) ?? gm.blockArray.FirstOrDefault(x => x.isEmpty());
			if (b != null) TapBlock(b);
			Wait(0.3f);
		}
	}

	GameManager Begin()
	{
		Wait(0.1f);
		Tap("Start");
		return Find<GameManager>();
	}

	[Fact]
	public void TheFirstLaunchTutorialMovesOnWhenAGoalIsMetOffersRetryWhenMissedAndEndsAtTheProgressIntro()
	{
		Launch();
		GameManager gm = Begin();
		TapInTurn(gm, 1);
		Assert.True(gm.tutorialEndHolder.activeSelf);
		Tap("Next");
		gm = Begin();
		Assert.Equal("Colour the blocks from the bottom up, then clear them all", gm.tutGoalText.text);
		TapInTurn(gm, 0, 2, 1, 3);
		Assert.True(gm.tutorialRetryHolder.activeSelf);
		Assert.Equal("Try again.", gm.tutRetryText.text);
		Tap("Retry Last");
		gm = Begin();
		TapInTurn(gm, 0, 1, 2, 3, 0, 3);
		Assert.True(gm.tutorialEndHolder.activeSelf);
		Tap("Next");
		gm = Begin();
		TapInTurn(gm, 1, 0);
		Tap("Next");
		Assert.Equal("Menu Progress Intro", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("doingTutorial"));
	}

	[Fact]
	public void APuzzleEndsWhenItsColoursRunOutAndKeepsItsBestScore()
	{
		GameManager gm = Play(2.1f);
		Wait(0.1f);
		Assert.Equal("moves 150", gm.timerLabel.text + " " + gm.timerText.text);
		// A short puzzle: the five colours showing are all that is left; four colours, so two match.
		ColorPreview previews = Find<ColorPreview>();
		previews.SetColorLimit(5);
		int[] colors = { previews.prev5.getColor(), previews.prev4.getColor(), previews.prev3.getColor(), previews.prev2.getColor(), previews.prev1.getColor() };
		// For colours {3,1,3,2,4}, a is 0, the first colour that appears again later, and b is 2,
		// its next index. By the comment's count of four colours, five previews always hold such a
		// pair, so First finds one.
		int a = Enumerable.Range(0, 5).First(i => colors.Skip(i + 1).Contains(colors[i])), b = System.Array.IndexOf(colors, colors[a], a + 1);
		int[] slots = new int[5];
		// With a=0 and b=2 this gives {0,2,1,3,4}: the matching pair goes to blocks 0 and 1, and
		// the rest fill blocks 2, 3 and 4 in order.
		for (int i = 0, free = 2; i < 5; i++) slots[i] = i == a ? 0 : i == b ? 1 : free++;
		TapInTurn(gm, slots);
		Clear(gm);

		Assert.Equal("Puzzle Results", Scene);
		int score = PlayerPrefs.GetInt("PostGameScore");
		Assert.True(score >= 20);
		Assert.Equal(score, PlayerPrefs.GetInt("BestPuzzleScore1"));
		// The star score maps points to 4 stars at 4500, so 900 points store 0.8.
		Assert.Equal(score / 4500f * 4f, PlayerPrefs.GetFloat("BestPuzzleStarScore1"));
		Assert.Equal("" + score, Find<GameOverArcade>().scoreText.text);
		NoErrorsBut(serviceErrors);
	}

	[Fact]
	public void SurvivalLevelsUpEveryTwentySecondsAndEndsOnAFullBoard()
	{
		GameManager gm = Play(4.1f);
		Tap("Start");
		Wait(13.5f);
		Assert.Equal("10", gm.timerText.text);
		for (int i = 0; i < 60 && !gm.gameOutroLose.activeSelf; i++) Wait(1);
		Assert.True(gm.blockArray.Count == 12 && gm.blockArray.All(x => x.getColor() == BlockClass.colorDead));
		Wait(2.1f);

		Assert.Equal("Endless Results", Scene);
		Assert.Equal("1-2", PlayerPrefs.GetString("PostGameLevelString"));
		Assert.Equal("level 1-2", Host.Find("Level").GetComponent<TextMesh>().text);
		int seconds = PlayerPrefs.GetInt("PostGameSurvivalTime");
		// A run that ends at level 1-2, levelling every twenty seconds, lasted 20 to 39 seconds.
		Assert.InRange(seconds, 20, 39);
		Assert.Equal(seconds, PlayerPrefs.GetInt("BestSurvivalTime"));
		Assert.Equal(2, PlayerPrefs.GetInt("BestSurvivalSubLevel"));
		Assert.Equal("1-2", PlayerPrefs.GetString("BestSurvivalLevelString"));
		Assert.Equal(0, PlayerPrefs.GetInt("BestArcadeScoreSlow"));
	}

	[Fact]
	public void PracticeRestartsOnAStuckBoardAndQuitsToTheTutorialMenu()
	{
		GameManager gm = Play(5.1f);
		Wait(0.1f);
		Assert.False(gm.statsDisplay.activeSelf);
		Clear(gm);
		// A new GameManager in the same Game scene shows that the stuck board restarted the round.
		Assert.NotSame(gm, Find<GameManager>());
		Assert.Equal("Game", Scene);
		Assert.Contains("[audio] sfx sfx_gameLost", log);

		Wait(0.1f);
		Tap("Pause");
		Tap("Quit");
		Assert.Equal("Menu Tutorial", Scene);
	}
}
