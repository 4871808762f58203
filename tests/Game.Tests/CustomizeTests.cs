/*
 * Drives the Menu Customize scene through taps on its choosers and buttons. It checks what ends up
 * in PlayerPrefs, in the background BGManager shows, and in the colour managers and previews.
 * OpenCustomize launches, loads the scene and waits a tenth of a second before it finds
 * MenuCustomizeManager. Purchases are faked by setting iap PlayerPrefs keys before OpenCustomize,
 * whose own Launch then sees them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomizeTests : PlayerTest
{
	MenuCustomizeManager OpenCustomize()
	{
		Launch();
		Load("Menu Customize");
		Wait(0.1f);
		return Find<MenuCustomizeManager>();
	}

	/// <summary>
	/// The index follows the order GetThumbs returns, and that order depends on what is bought.
	/// With nothing bought, index 2 holds starry_mountain; once iapdisco is set, it holds disco.
	/// </summary>
	static void TapThumb(ThumbChooser chooser, int i)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(chooser.GetThumbs()[i].transform.position);
		Device.Tap(s.x, s.y);
	}

	/// <summary>
	/// Instantiated copies carry the "(Clone)" suffix, so the expected names end with it.
	/// </summary>
	static string Shown { get { return Find<BGManager>().bgSprite.name; } }

	[Fact]
	public void PickingABackgroundStoresItAndSetsItsColours()
	{
		MenuCustomizeManager m = OpenCustomize();
		TapThumb(m.backgroundChooser, 1);
		// A free background takes effect at once: the saved ID, the colour set name and
		// ColorManager's first colour all change.
		Assert.Equal("city_silhouettes_night(Clone)", Shown);
		Assert.Equal("city_silhouettes_night", PlayerPrefs.GetString("CurrentBackgroundID"));
		Assert.Equal("ShibuyaNight", PlayerPrefs.GetString("ColorSetName"));
		Assert.Equal((Color)new Color32(255, 155, 20, 255), Find<ColorManager>().color1);

		// A second Launch checks that the stored choice is shown again after a restart.
		Launch();
		Assert.Equal("city_silhouettes_night(Clone)", Shown);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AnUnboughtBackgroundIsOnlyPreviewedAndOpensTheBuyPanel()
	{
		MenuCustomizeManager m = OpenCustomize();
		BackgroundTile tile = m.backgroundChooser.GetThumbs()[2].GetComponent<BackgroundTile>();
		Assert.Equal("starry_mountain", tile.bgID);
		Assert.True(tile.buyIcon.activeSelf);
		// An unbought tile shows its dynamic version only as a preview. CurrentBackgroundID stays
		// at the day default, and the buy panel replaces the main interface.
		TapThumb(m.backgroundChooser, 2);
		Assert.Equal("starry_mountain_dynamic(Clone)", Shown);
		Assert.Equal("city_silhouettes_day", PlayerPrefs.GetString("CurrentBackgroundID"));
		Assert.True(m.buyInterface.activeSelf);
		Assert.False(m.mainInterface.activeSelf);

		// Nothing is paid here, so the iap key stays 0. Close then drops the preview and restores
		// the saved background with its colour set.
		Tap("Buy This");
		Assert.Equal(0, PlayerPrefs.GetInt("iapstarry_mountain"));
		Tap("Close");
		Assert.Equal("city_silhouettes_day(Clone)", Shown);
		Assert.Equal("ShibuyaDay", PlayerPrefs.GetString("ColorSetName"));
		Assert.True(m.mainInterface.activeSelf);
	}

	[Fact]
	public void AColourSetReachesThePreviewThroughTheColorsMessageAndIsKeptPerBackground()
	{
		MenuCustomizeManager m = OpenCustomize();
		// This is the first block of the current-set preview; its sprite colour shows whether the
		// chosen set reached it.
		PreviewBlockClass first = Find<ColorSetCurrentPreview>().c1;
		Tap("Edit Colors");
		Assert.True(m.colorInterface.activeSelf);
		TapThumb(m.colorChooser, 0);
		Color32 colorblind = new Color32(0, 115, 191, 255);
		Assert.Equal((Color)colorblind, first.bSprite.color);
		Assert.Equal("Colorblind", PlayerPrefs.GetString("ColorSetForBGID_city_silhouettes_day"));

		Tap("Done Colors");
		// Going to night and back to day shows that the colour set is stored per background ID,
		// not once for all backgrounds.
		TapThumb(m.backgroundChooser, 1);
		TapThumb(m.backgroundChooser, 0);
		Assert.Equal((Color)colorblind, Find<ColorManager>().color1);
		Tap("Edit Colors");
		// Reset Colors puts back the background's default set, ShibuyaDay.
		Tap("Reset Colors");
		Assert.Equal("ShibuyaDay", PlayerPrefs.GetString("ColorSetForBGID_city_silhouettes_day"));
		Assert.Equal((Color)new Color32(24, 219, 0, 255), first.bSprite.color);
	}

	[Fact]
	public void WithEverythingBoughtThePackSetsShowAndTheStripSwipesWithinItsLimits()
	{
		Launch();
		PlayerPrefs.SetInt("iapEverything", 1);
		OpenCustomize();
		Tap("More");
		ColorSetChooser sets = Find<ColorSetChooser>();
		Assert.Equal(8, sets.buttonList.length);
		Assert.True(sets.swipeNote.activeSelf);
		// The strip rests at x -130. A 200-pixel drag left moves it to between -480 and -300, and
		// a long drag right returns it to -130, not past it.
		Assert.Equal(-130, sets.buttonHolder.localPosition.x);
		Device.Drag(300, 355, 100, 355); // below the buttons
		Wait(1);
		Assert.InRange(sets.buttonHolder.localPosition.x, -480, -300);
		Device.Drag(100, 355, 600, 355);
		Wait(1);
		Assert.Equal(-130, sets.buttonHolder.localPosition.x);
	}

	[Fact]
	public void ABoughtBackgroundIsStoredAndItsHandlerGetsTheHypeMessages()
	{
		Launch();
		PlayerPrefs.SetInt("iapdisco", 1);
		MenuCustomizeManager m = OpenCustomize();
		BackgroundTile tile = m.backgroundChooser.GetThumbs()[2].GetComponent<BackgroundTile>();
		Assert.Equal("disco", tile.bgID);
		Assert.False(tile.buyIcon.activeSelf);
		TapThumb(m.backgroundChooser, 2);
		Assert.Equal("disco", PlayerPrefs.GetString("CurrentBackgroundID"));
		Wait(0.1f);

		// Constructing the message objects is all the test does to send them.
		new MessageBGHypeLevel(3);
		new MessageBGHypeFlare();
		Wait(0.1f);
		Assert.Contains("SetHypeLevel: 3", log);
		disco_tiles_engine_multi disco = Find<disco_tiles_engine_multi>();
		SpriteRenderer[] tiles = disco.gridHolder.GetComponentsInChildren(typeof(SpriteRenderer)).Cast<SpriteRenderer>().ToArray();
		// The grid has 66 tiles, and after the flare every one still shows the first colour
		// option.
		Assert.Equal(66, tiles.Length);
		Assert.All(tiles, t => Assert.Equal(disco.colorOptions[0], t.color));
	}

	[Fact]
	public void EveryBackgroundRunsAndTakesTheHypeMessages()
	{
		Launch();
		BGManager bgm = Find<BGManager>();
		for (int i = 0; i < bgm.GetTotalBackgroundCount(); i++)
		{
			// The expected name is the prefab file name after its last '/', plus "(Clone)". For
			// example, "BG/blossoms" would give "blossoms(Clone)".
			string id = bgm.GetBackgroundIDFromIndex(i), file = (string)bgm.GetBGFile(id);
			bgm.SetBackground(id, true);
			new MessageBGHypeLevel(2);
			new MessageBGHypeFlare();
			Wait(0.5f);
			Assert.Equal(file.Substring(file.LastIndexOf('/') + 1) + "(Clone)", Shown);
		}
		// The petals slow down with a flare and recover.
		bgm.SetBackground("blossoms", true);
		new MessageBGHypeFlare();
		Wait(3);
		// After three seconds the playback speed is back to 1, to two decimals.
		Assert.Equal(1, Find<BlossomsBGManager>().flareParticles.playbackSpeed, 2);
		// A grid with no tile prefab builds cubes around its holder.
		disco_tiles_engine_multi grid = Scenes.Obj<disco_tiles_engine_multi>("Grid", null, 100, 0);
		grid.gridHolder = Scenes.Obj("GridHolder", grid.gameObject).transform;
		grid.colorOptions = new[] { Color.red };
		grid.rowCount = grid.colCount = 2;
		grid.bgTile = GameObject.CreatePrimitive(PrimitiveType.Cube);
		Wait(0.1f);
		Component[] cubes = grid.gridHolder.GetComponentsInChildren(typeof(BoxCollider));
		Assert.Equal(4, cubes.Length);
		// Two rows by two columns give four cubes, each 55 units left or right of the holder's
		// centre.
		Assert.All(cubes, c => Assert.Equal(55, Mathf.Abs(c.transform.localPosition.x)));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheSoundButtonAndTheSoundToggleSilenceAndRestoreSoundEffects()
	{
		OpenCustomize();
		Tap("Sound Effects");
		// One tap turns effects off, and a sound played after that leaves no "[audio] sfx" line in
		// the log.
		Assert.Equal("Sound Effects: Off", Find<MenuCustomizeManager>().sfxButton.text);
		new MessagePlaySound("sfx_explode");
		Wait(0.1f);
		Assert.DoesNotContain("[audio] sfx sfx_explode", log);

		Tap("More");
		// After two taps on the toggle, effects are on again, as the label and the logged sound
		// show.
		Tap("Sound Toggle");
		Tap("Sound Toggle");
		Assert.Equal("Sound Effects On", Find<PrefOnOff>().label.text);
		new MessagePlaySound("sfx_explode");
		Wait(0.1f);
		Assert.Contains("[audio] sfx sfx_explode", log);
	}

	[Fact]
	public void NextTrackCyclesTheUnlockedSongsAndAPreviewStopsAfterAMinute()
	{
		OpenCustomize();
		Tap("Song");
		Assert.Equal("Song: Main Theme", Find<MenuCustomizeManager>().songButton.text);
		// The -1 default shows that the key was written with index 0; with nothing bought, Main
		// Theme is the only song.
		Assert.Equal(0, PlayerPrefs.GetInt("PrefMusicTrack", -1));

		PlayerPrefs.SetInt("iapEverything", 1);
		OpenCustomize();
		Tap("Song");
		Assert.Equal("Song: Eight 2 Eight", Find<MenuCustomizeManager>().songButton.text);
		Assert.Equal(1, PlayerPrefs.GetInt("PrefMusicTrack"));
		Assert.Contains("[audio] play music_eight_2_eight", log);

		Tap("Song");
		Tap("Preview Song");
		log.Clear();
		// With timeScale 20, Wait(2.95) spans 59 scaled seconds and a further 0.1 takes it past
		// 61. The preview must therefore end at the minute and the main theme return.
		Time.timeScale = 20;
		Wait(2.95f);
		Assert.DoesNotContain("[audio] play music_main_theme", log);
		Wait(0.1f);
		Assert.Contains("[audio] play music_main_theme", log);
	}
}
