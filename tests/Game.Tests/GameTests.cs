/*
 * Plays arcade games in the Game scene by tapping screen points. It checks blocks, scoring, the
 * clock, and what the results, unlock and alert code saves. GameTest.Play marks the tutorial,
 * prefs reset and new-content alert as done and zeroes the interstitial counter. It then launches
 * and loads Game with the chosen GameNumber. TapBlock turns a block's world x and y into a screen
 * point by adding 320 and 568. NoErrorsBut lets a test pass when only the listed service errors
 * were logged.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starting a game as a menu would, and tapping its blocks.</summary>
public abstract class GameTest : PlayerTest
{
	/// <summary>A later launch, then "Game" with the given GameNumber, as a menu button would start it.</summary>
	protected GameManager Play(float gameNumber)
	{
		PlayerPrefs.SetInt("ShowFirstTimeTutTest16", 1);
		PlayerPrefs.SetFloat("resetAllPrefsVersion", 2);
		PlayerPrefs.SetInt("AlertNewContentvAlpha2", 1);
		PlayerPrefs.SetInt("interstitialCounter", 0);
		PlayerPrefs.SetFloat("GameNumber", gameNumber);
		Launch();
		Load("Game");
		return Find<GameManager>();
	}

	protected static void TapBlock(BlockClass b) { Device.Tap(320 + b.transform.position.x, 568 + b.transform.position.y); }

	protected static BlockClass NextEmpty(GameManager gm)
	{
		// Tries up to 100 times, 0.1 s apart (about ten seconds), before it throws.
		for (int i = 0; i < 100; i++, Wait(0.1f))
		{
			// Colour 0 marks an empty block, one no tap has coloured yet.
			BlockClass b = gm.blockArray.FirstOrDefault(x => x.getColor() == 0);
			if (b != null) return b;
		}
		throw new Exception("no empty block came");
	}

	protected void NoErrorsBut(params string[] expected)
	{
		// An error is allowed when it contains any expected string; with none given, any error
		// fails the test.
		Assert.DoesNotContain(Host.errors, e => !expected.Any(e.Contains));
	}

	protected static readonly string[] serviceErrors = { "ShowRateUsIfTime" };
}

public class GameTests : GameTest
{
	[Fact]
	public void TapsGiveFallingBlocksThePreviewColoursAndAChainExplodesForItsScore()
	{
		// GameNumber 1.2 is the Normal speed, as the saved PostGameSpeedClass shows in a later
		// test (1.1 gives Slow).
		GameManager gm = Play(1.2f);
		Tap("Start");
		Wait(3.5f);
		ColorPreview previews = Find<ColorPreview>();
		// Fixes the queue so tapped blocks take the colours 1, 2, 2, 1 in turn.
		previews.setColorList(new[] { 1, 2, 2, 1 });

		BlockClass first = NextEmpty(gm);
		// A tap 300 points above centre hits no block, so the block stays empty and the next
		// preview colour is still 1.
		Device.Tap(320, 568 - 300);
		Assert.Equal(0, first.getColor());
		Assert.Equal(1, previews.prev5.getColor());

		BlockClass[] stack = new BlockClass[4];
		for (int i = 0; i < 4; i++)
		{
			stack[i] = NextEmpty(gm);
			int next = previews.prev5.getColor();
			TapBlock(stack[i]);
			Assert.Equal(next, stack[i].getColor());
			Wait(1);
		}
		// From the bottom the colours are 1, 2, 2, 1. The two 2s fuse, and the top 1 does not yet.
		Assert.True(stack[2].isFused && !stack[3].isFused);

		// Exploding the 2s drops the top 1 onto the bottom 1, and they fuse.
		TapBlock(stack[1]);
		Wait(1);
		Assert.True(stack[3].isFused);
		TapBlock(stack[0]);
		Wait(2);
		// 2 blocks at 1x, then 2 at 2x, then the All Clear bonus.
		Assert.Equal("110", gm.scoreText.text);
		Assert.Equal("1", Host.Find("Count AC").GetComponent<TextMesh>().text);
		Assert.NotNull(Host.Find("2X"));

		// A block reset after it exploded takes presses again.
		BlockClass reused = NextEmpty(gm);
		reused.AnimExplode();
		// After an explosion, ResetEverything must clear the exploding state and show the sprite
		// again.
		reused.ResetEverything();
		Wait(0.1f);
		Assert.True(!reused.exploding && !reused.didExplode() && reused.bSprite.gameObject.activeSelf);
		NoErrorsBut(serviceErrors);
	}

	[Fact]
	public void BlocksKeepComingOnTheSendTimerWhenTheNewestRestsShortOfTheDropPoint()
	{
		GameManager gm = Play(1.2f);
		// A drop point of -400 leaves the newest block resting short of it, so only the send timer
		// can bring more blocks.
		gm.dropHeight = -400;
		Tap("Start");
		Wait(5);
		int landed = gm.blockArray.Count;
		Wait(gm.sendInterval + 1);
		Assert.True(gm.blockArray.Count > landed);
	}

	[Fact]
	public void TheClockRunsOutThroughOvertimeThenRecordsAndTheNextSpeedAreSavedAndResultsLoad()
	{
		GameManager gm = Play(1.2f);
		Tap("Start");
		Wait(3.5f);
		// 500 blocks of colour 3, so every placed block can join a one-colour chain.
		Find<ColorPreview>().setColorList(Enumerable.Repeat(3, 500).ToArray());
		while (!gm.gameOutroWin.activeSelf && !gm.gameOutroLose.activeSelf && Time.time < 150)
		{
			// A fused block that is not already exploding is preferred, to set off a chain;
			// otherwise an empty one is filled. Time.time < 150 bounds the loop.
			BlockClass b = gm.blockArray.FirstOrDefault(x => x.isFused && !x.exploding) ?? gm.blockArray.FirstOrDefault(x => x.getColor() == 0);
			if (b != null) TapBlock(b); else Wait(0.1f);
		}
		Assert.True(gm.gameOutroWin.activeSelf);
		Assert.True(gm.oneMinuteWarningFired && gm.finishUpWarningFired);
		Wait(4);

		Assert.Equal("Arcade Results", Scene);
		int score = PlayerPrefs.GetInt("PostGameScore");
		// Points per block is the score over the total blocks as a float. For example, 2400 over
		// 80 gives 30.
		Assert.Equal((float)score / PlayerPrefs.GetInt("PostGameTotalBlocks"), PlayerPrefs.GetFloat("PostGamePointsPerBlock"));
		Assert.True(score > 2000);
		Assert.Equal(score, PlayerPrefs.GetInt("BestArcadeScoreNormal"));
		Assert.Equal(score, PlayerPrefs.GetInt("BestArcadeScoreTotal"));
		Assert.Equal(0, PlayerPrefs.GetInt("BestArcadeScoreTotal2"));
		// Two stars, or three from 3000 points.
		Assert.Equal(score >= 3000 ? 3f : 2f, PlayerPrefs.GetFloat("PostGameStarScore"));
		Assert.Equal("Normal", PlayerPrefs.GetString("PostGameSpeedClass"));
		Assert.True(PlayerPrefs.GetInt("PostGameTotalSeconds") >= 120);
		// Winning at Normal unlocks speed 3 and the speed-2 background, and queues the Adept
		// alert.
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_speed_3"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_bg_speed_2"));
		Assert.Contains(Find<AlertManager>().alerts, a => a.header == "New Speed Unlocked!" && a.body == "Adept is now available!");
		NoErrorsBut(serviceErrors);
	}

	[Fact]
	public void SurvivingSpeed3UnlocksTheFirstLockedBackgroundWhichCustomizeThenOffers()
	{
		GameManager gm = Play(1.3f);
		Tap("Start");
		Wait(3.5f);
		// One second left ends the speed-3 game soon; the 12-second wait covers the end and the
		// move to results.
		gm.gameTimeLeft = 1;
		Wait(12);
		Assert.Equal("Arcade Results", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("bgUnlockedgreenscreen"));
		Assert.Contains(Find<AlertManager>().alerts, a => a.header == "New Background!");
		Load("Menu Customize");
		Wait(0.1f);
		string[] shown = Find<MenuCustomizeManager>().backgroundChooser.GetThumbs().Select(t => t.GetComponent<BackgroundTile>().bgID).ToArray();
		// The unlocked greenscreen comes third, after the two city backgrounds, and robo_girl is
		// not offered.
		Assert.Equal(new[] { "city_silhouettes_day", "city_silhouettes_night", "greenscreen" }, shown.Take(3));
		Assert.DoesNotContain("robo_girl", shown);
	}

	[Fact]
	public void PauseStopsTheClockResumeRestartsItAndQuittingSavesWithoutUnlocking()
	{
		GameManager gm = Play(1.1f);
		Tap("Start");
		Wait(5);
		Tap("Pause");
		// The timer text read at pause must not change during three paused seconds.
		string time = gm.timerText.text;
		Wait(3);
		Assert.Equal(time, gm.timerText.text);
		Assert.False(gm.activeGameObject.activeSelf);
		Tap("Customize");
		Assert.True(gm.customizeMenu.activeSelf && !gm.pauseMenuArcade.activeSelf);
		Tap("Done");
		Tap("Resume");
		Wait(2);
		Assert.NotEqual(time, gm.timerText.text);

		Tap("Pause");
		Tap("Quit");
		Assert.Equal("Arcade Results", Scene);
		// Quitting a 1.1 game saves Slow results with no stars and no speed 2 unlock.
		Assert.Equal("Slow", PlayerPrefs.GetString("PostGameSpeedClass"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("PostGameStarScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlock_speed_2"));
	}

	[Fact]
	public void ResultsCountUpShowStarsAndFeatRowsFireAlertsThenRetryAndExitGoThroughTheCommunicator()
	{
		// Play only provides a launched game; the results screen is then fed faked PostGame keys
		// and one queued alert.
		Play(1.2f);
		PlayerPrefs.SetInt("PostGameScore", 2500);
		PlayerPrefs.SetFloat("PostGameStarScore", 2);
		PlayerPrefs.SetInt("PostGameM", 3);
		Find<AlertManager>().QueueAlert("New Record!", "You scored 2500 in Normal");
		Load("Arcade Results");
		PostGameManager results = Find<PostGameManager>();
		Wait(0.5f);
		// Half a second in, the score is still counting up and no star is lit.
		Assert.InRange(int.Parse(results.scoreText.text), 1, 2499);
		Assert.False(results.stars.fullStar0.activeSelf);
		while (Find<ModalAlert>() == null) Wait(0.02f);
		Wait(0.02f);
		Tap("Exit"); // the alert's backdrop takes it while the alert drops in
		Assert.Equal("Arcade Results", Scene);
		Wait(1);
		Assert.Equal("2500", results.scoreText.text);
		// Two stars: the first two are full and the third shows empty.
		Assert.True(results.stars.fullStar0.activeSelf && results.stars.fullStar1.activeSelf && results.stars.emptyStar2.activeSelf);
		Assert.True(results.holderSM.activeSelf && results.holder4X.activeSelf);
		Assert.Equal("3", results.labelM.text);
		Assert.Equal("New Record!", Find<ModalAlert>().header.text);
		Assert.True(results.buttonsHolder.activeSelf);
		Tap("OK");
		Wait(0.1f);
		Assert.Null(Find<ModalAlert>());

		// Retry reloads Game. Skip and Exit then reach the main menu, and these two moves take
		// interstitialCounter from 0 to 2.
		Tap("Retry");
		Assert.Equal("Game", Scene);
		Load("Arcade Results");
		Tap("Skip");
		Wait(1);
		Tap("Exit");
		Assert.Equal("Menu Main", Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("interstitialCounter"));
	}

	[Fact]
	public void AColorsMessageAfterASceneChangePassesOverDestroyedBlocksAndReachesLiveOnes()
	{
		GameManager gm = Play(1.2f);
		Tap("Start");
		Wait(3.5f);
		BlockClass old = NextEmpty(gm);
		TapBlock(old);
		Tap("Pause");
		Tap("Retry");
		Wait(0.1f);
		gm = Find<GameManager>();
		Tap("Start");
		Wait(3.5f);
		BlockClass block = NextEmpty(gm);
		TapBlock(block);
		// Retry destroyed the first game's blocks. UnityEngine.Object's == treats a destroyed
		// object as equal to null.
		Assert.True(old == null);

		ColorManager cm = Find<ColorManager>();
		PreviewBlockClass next = Find<ColorPreview>().prev5;
		cm.SetColorsByName("Disco");
		// Reads color1, color2 and so on by reflection, so a block's colour number picks its
		// palette entry.
		Func<int, Color> palette = n => (Color)typeof(ColorManager).GetField("color" + n).GetValue(cm);
		// Until a frame passes, the block keeps its old colour.
		Assert.NotEqual(palette(block.getColor()), block.bSprite.color);
		// Every live block plus five more receivers; destroyed blocks from the first game must not
		// log a receipt.
		int live = UnityEngine.Object.FindObjectsOfType(typeof(BlockClass)).Length + 5;
		log.Clear();
		Host.Frame();
		Assert.Equal(palette(block.getColor()), block.bSprite.color);
		Assert.Equal(palette(next.getColor()), next.bSprite.color);
		Assert.Equal(live, log.Count(l => l == "MESSAGECOLORSUPDATED RECEIVED"));
		NoErrorsBut(serviceErrors);
	}
}
