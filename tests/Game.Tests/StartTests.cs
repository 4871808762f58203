/*
 * Checks what launch does with stored prefs: the first-run tutorial, the screen later launches
 * show, and the wipe that an older prefs version triggers.
 */
using UnityEngine;
using Xunit;

public class StartTests : PlayerTest
{
	[Fact]
	public void FirstLaunchPlaysTheTutorialThenLaterLaunchesShowTheProgressIntro()
	{
		Launch();
		Assert.Equal("Game", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowFirstTimeTutTest16"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("GameNumber"));

		Launch();
		Assert.Equal("Menu Progress Intro", Scene);
	}

	[Fact]
	public void AnOldPrefsVersionWipesEveryPrefFirst()
	{
		// Version 1 is older than the 2 that launch stores, so every pref set here is cleared
		// first.
		PlayerPrefs.SetFloat("resetAllPrefsVersion", 1);
		PlayerPrefs.SetInt("ShowFirstTimeTutTest16", 1);
		PlayerPrefs.SetInt("BestArcadeScoreSlow", 900);
		Launch();
		Assert.Equal("Game", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("BestArcadeScoreSlow"));
		Assert.Equal(2f, PlayerPrefs.GetFloat("resetAllPrefsVersion"));
	}
}
