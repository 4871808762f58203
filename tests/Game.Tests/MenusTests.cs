/*
 * Walks the menu scenes: the progress intro on a second launch, the interstitial count, and
 * choosing a speed from the main menu and the arcade chooser. It also checks that dragging cancels
 * a button click and when the customization reminder appears. Each test sets PlayerPrefs keys
 * between launches to put the menus in a known state, then checks the scene name after taps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenusTests : PlayerTest
{
	[Fact]
	public void TheProgressIntroPlaysThroughToNewContentOnceThenToTheMainMenu()
	{
		Launch();
		// The intro comes on the second launch, not the first.
		Launch();
		Assert.Equal("Menu Progress Intro", Scene);
		Wait(3);
		Assert.True(Host.Find("Badge 2").activeSelf);
		float x = Host.Find("Dolly").transform.position.x;
		Wait(0.1f);
		Assert.Equal(x, Host.Find("Dolly").transform.position.x); // the scroll pauses while a badge pops
		Wait(6);
		Assert.Equal("Grandmaster", ((PABadgeAnim)Host.Find("Badge 7").GetComponent(typeof(PABadgeAnim))).rankLabel.text);
		Assert.NotNull(Host.Find("FinalLine"));
		Wait(2);
		// After the intro, New Content shows Buy because nothing is owned, and OK leads to the
		// main menu.
		Assert.Equal("Menu New Content", Scene);
		Assert.NotNull(Host.Find("Buy"));
		Assert.Null(Host.Find("Owned"));
		Tap("OK");
		Assert.Equal("Menu Main", Scene);

		// On a later launch, 13 seconds pass and the menu stays on Menu Main, so neither the intro
		// nor new content repeats.
		Launch();
		Wait(13);
		Assert.Equal("Menu Main", Scene);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EveryFifthCountedMoveGoesThroughTheInterstitialWhichPreviewsAnUnboughtBackground()
	{
		Launch();
		PlayerPrefs.SetInt("AlertNewContentvAlpha2", 1);
		List<string> next = new List<string>();
		for (int i = 0; i < 7; i++)
		{
			Load("Menu Progress Intro");
			Wait(1);
			Tap("Skip");
			next.Add(Scene);
			if (Scene != "Menu Interstitial") continue;
			Wait(0.1f);
			BGManager bg = Find<BGManager>();
			// The interstitial previews a background that still needs buying. Close restores the
			// day background in BGManager and in PlayerPrefs.
			Assert.True(bg.GetBGNeedsPurchase(bg.GetCurrentBackground()));
			Tap("Close");
			Assert.Equal("city_silhouettes_day", bg.GetCurrentBackground());
			Assert.Equal("city_silhouettes_day", PlayerPrefs.GetString("CurrentBackgroundID"));
		}
		// The counter starts at 3, so the first interstitial comes on the second counted move.
		Assert.Equal(new[] { "Menu Main", "Menu Interstitial", "Menu Main", "Menu Main", "Menu Main", "Menu Main", "Menu Interstitial" }, next);

		// With one background bought the interstitial passes straight on.
		PlayerPrefs.SetInt("iapsumo", 1);
		// With the counter at 4, the next counted move is an interstitial one. Owning sumo makes
		// it pass on without logging a preview.
		PlayerPrefs.SetInt("interstitialCounter", 4);
		Launch();
		log.Clear();
		Load("Menu Progress Intro");
		Wait(1);
		Tap("Skip");
		Wait(0.1f);
		Assert.Equal("Menu Main", Scene);
		Assert.DoesNotContain(log, l => l.StartsWith("setting bg preview"));
	}

	[Fact]
	public void PlayThenAnUnlockedSpeedWritesItsGameNumberAndLoadsTheGame()
	{
		Launch();
		PlayerPrefs.SetInt("unlock_speed_3", 1);
		PlayerPrefs.SetInt("BestArcadeScoreAdept", 900);
		Load("Menu Main");
		Animator anim = Find<Animator>();
		Tap("Play");
		Assert.Null(anim.state); // the customization reminder covers the menu on the first visit
		Tap("Continue");
		Tap("Play");
		Assert.Equal("animate_speed_chooser_in", anim.state);
		// Adept shows its best score; with only unlock_speed_3 set, Normal appears as its locked
		// object.
		Assert.Equal("HI 900", Device.Text(Host.Find("HI Adept")));
		Assert.Null(Host.Find("Normal"));
		Assert.NotNull(Host.Find("Normal Locked"));
		Tap("Adept");
		Assert.Equal("Game", Scene);
		// Adept writes GameNumber 1.3, compared to four decimals.
		Assert.Equal(1.3f, PlayerPrefs.GetFloat("GameNumber"), 4);

		// Back in the menu the indicator stands by the speed last used.
		Load("Menu Main");
		Tap("Play");
		// The indicator sits 3 units above the Adept tile.
		Assert.Equal(Host.Find("Adept").transform.position.y + 3, Host.Find("SpeedIndicator").transform.position.y);
		Assert.Equal(1.3f, PlayerPrefs.GetFloat("GameNumber"), 4);
	}

	[Fact]
	public void TheArcadeChoosersSpeedTilesStartTheArcadeAtThatSpeedOnceTheProgressPanelCloses()
	{
		Launch();
		PlayerPrefs.SetFloat("GameNumber", 3f); // the first-launch tutorial was the last game
		PlayerPrefs.SetInt("unlock_speed_3", 1);
		Load("Menu Arcade Chooser");
		Tap("Progress");
		Tap("Adept");
		Assert.Equal("Menu Arcade Chooser", Scene); // the panel covers the tiles
		Tap("Progress OK");
		Assert.Null(Host.Find("ProgressText"));
		Tap("Adept");
		Assert.Equal("Game", Scene);
		Wait(0.1f);
		// The Adept tile is saved as ArcadeSpeedClass 3.
		Assert.Equal(3, PlayerPrefs.GetInt("ArcadeSpeedClass"));
	}

	[Fact]
	public void ADragOfMoreThan100PixelsOffAMenuButtonCancelsItsClick()
	{
		Launch();
		PlayerPrefs.SetInt("countShowCustomizationReminder", 0);
		Load("Menu Main");
		Animator anim = Find<Animator>();
		// A 150-pixel drag up from Play cancels the click and leaves Play's scale at 1. A 60-pixel
		// sideways drag still clicks.
		Device.Drag(320, 818, 320, 668);
		Assert.Null(anim.state);
		Assert.Equal(1f, Host.Find("Play").transform.localScale.x);
		Device.Drag(320, 818, 380, 818);
		Assert.Equal("animate_speed_chooser_in", anim.state);
	}

	[Fact]
	public void TheCustomizationReminderShowsOnTheFirstAndEverySixthMainMenu()
	{
		Launch();
		List<bool> shown = new List<bool>();
		for (int i = 0; i < 7; i++)
		{
			Load("Menu Main");
			shown.Add(Host.Find("ReminderOverlay") != null);
		}
		// Shown on the first load, then again on the seventh, six loads later.
		Assert.Equal(new[] { true, false, false, false, false, false, true }, shown);
	}
}
