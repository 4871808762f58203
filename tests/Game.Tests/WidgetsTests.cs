/*
 * Exercises the game's small scene components one at a time. Most tests build a throwaway scene
 * through Build and Put, advance it with Wait, and compare transforms, colours, prefs or log lines
 * with values worked out from frame counts or Time.time. Some tests start from Launch so that the
 * startup managers exist. The iOS build test touches only temp files and the editor post-build
 * step.
 */
using System;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class WidgetsTests : PlayerTest
{
	/// <summary>Builds a scene of the given objects (under a camera at the origin) and runs its first frame.</summary>
	static void Build(Action objects)
	{
		// The builder runs inside LoadScene, so the locals it assigns stay null until Build
		// returns; Frame then runs the first frame before any assertion.
		Host.RegisterScene("Widgets", () => { Scenes.Camera0(); objects(); });
		Host.LoadScene("Widgets");
		Host.Frame();
	}

	/// <summary>
	/// Reorders the arguments for Scenes.Obj and returns the added component of type T.
	/// </summary>
	static T Put<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component { return Scenes.Obj<T>(name, parent, x, y); }
	static Vector3 Euler(Component c) { return c.transform.localRotation.eulerAngles; }
	static float Alpha(Component c) { return ((SpriteRenderer)c.GetComponent(typeof(SpriteRenderer))).color.a; }

	[Fact]
	public void DevActionsChangeWhatTheyNameOnTheStartupManagers()
	{
		Launch();
		// Two feat prefs set before the dev menu loads make the FeatManager report level 2.
		PlayerPrefs.SetInt("arcade_F_playonceAchieved", 1);
		PlayerPrefs.SetInt("arcade_F_AC_lv1Unlocked", 1);
		Load("Menu Dev");
		FeatManager feats = Find<FeatManager>();
		Assert.Equal(2, feats.GetCurrentFeatLevel());

		Tap("UnlockAllSpeeds");
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_speed_7"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlock_speed_8"));
		Assert.Equal("New Speed Unlocked!", Find<ModalAlert>().header.text);
		Tap("OK");

		Tap("PurchaseEverything");
		Assert.True(Find<BGManager>().GetEverythingPurchased());
		Assert.Equal("Everything", Find<ModalAlert>().header.text);
		Tap("OK");

		Tap("ResetFeatLevel");
		Assert.Equal(1, feats.GetCurrentFeatLevel());
		// Resetting the feat level also clears the achievement pref set above.
		Assert.Equal(0, PlayerPrefs.GetInt("arcade_F_playonceAchieved"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SharingHandsTheStatusTextAndAScreenWideSquareImage()
	{
		Launch();
		Load("Arcade Results");
		Wait(8);
		Tap("Share Twitter");
		Tap("Share Facebook");
		string[] shared = log.Where(l => l.StartsWith("[share]")).ToArray();
		// Takes the second word of each share line and strips its colon, so "[share] Twitter: ..."
		// yields Twitter; the order must match the taps.
		Assert.Equal(new[] { "Twitter", "Facebook" }, shared.Select(l => l.Split(' ')[1].TrimEnd(':')));
		Assert.All(shared, l => Assert.Matches("\"My latest stats in #.*\" with a 640x640 image$", l));
	}

	[Fact]
	public void TheIosBuildStepAddsProjectRootAndTargetAttributesAndOtherTargetsLeaveTheFolderAlone()
	{
		string root = Path.Combine(Path.GetTempPath(), "build-" + Guid.NewGuid());
		// A minimal pbxproj whose empty projectDirPath line is where the build step inserts its
		// new entries.
		string text = "{\n\t\tobjects = {\n\t\t\tprojectDirPath = \"\";\n\t\t};\n}\n";
		Func<BuildTarget, string> file = target => Path.Combine(root, target.ToString(), "Unity-iPhone.xcodeproj", "project.pbxproj");
		foreach (BuildTarget target in new[] { BuildTarget.iOS, BuildTarget.Android })
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file(target)));
			File.WriteAllText(file(target), text);
			// Each target gets its own folder under the temp root, so the two runs cannot see each
			// other's file.
			EditorHost.PostProcessBuild(target, Path.Combine(root, target.ToString()));
		}
		Assert.Contains("projectDirPath = \"\";\n\t\t\tprojectRoot = \"\";\n\t\t\tTargetAttributes = {\n\t\t\t\t5623C57217FDCB0800090B9E = {", File.ReadAllText(file(BuildTarget.iOS)));
		Assert.Equal(text, File.ReadAllText(file(BuildTarget.Android)));
		// The Android folder holds only the file written here, so the step added no files there
		// either.
		Assert.Single(Directory.GetFiles(Path.Combine(root, "Android"), "*", SearchOption.AllDirectories));
		Directory.Delete(root, true);
	}

	[Fact]
	public void RotatorsTurnTheirObjectOverFrames()
	{
		ChunkyRotator chunky = null; SlowRotator slow = null; RotateMe me = null; RotatorAdvanced clock = null, free = null, freeX = null; ImageRotator image = null;
		Build(() =>
		{
			chunky = Put<ChunkyRotator>("Chunky");
			slow = Put<SlowRotator>("Slow");
			(me = Put<RotateMe>("RotateMe")).xAmt = 0.01f;
			(clock = Put<RotatorAdvanced>("Clock")).rotateZCycleSecs = 4;
			(free = Put<RotatorAdvanced>("Free")).rotateZCycleSecs = 2;
			free.syncToClock = false;
			(freeX = Put<RotatorAdvanced>("FreeX")).rotateXCycleSecs = 2;
			freeX.syncToClock = false;
			image = Put<ImageRotator>("Image");
		});
		Wait(1.5f);
		// t is read after the wait, so time-based expectations use the clock the host actually
		// reached.
		float t = Time.time;
		Assert.Equal(5, Euler(chunky).x, 3);
		Assert.Equal(2 * t, Euler(slow).x, 2);
		// 91 frames, one from Build plus 90 in 1.5 seconds at 60 per second, each add 0.01
		// radians, converted here to degrees.
		Assert.Equal(91 * 0.01f * 180 / Mathf.PI, Euler(me).x, 1);
		// A 4-second cycle synced to the clock turns 90 degrees per second of Time.time.
		Assert.Equal(90 * t, Euler(clock).z, 1);
		// Unsynced, a 2-second cycle steps 3 degrees per frame, so 91 frames give 273 degrees.
		Assert.Equal(91 * 3, Euler(free).z, 1);
		Assert.Equal(91 * 3, Euler(freeX).x, 1); // past 90, where the Euler readback folds
		Assert.Equal(90 * t, Euler(image).z, 1);
	}

	[Fact]
	public void PulsesAndBouncesScaleTheirObjectAndComeBack()
	{
		Pulser heart = null, breath = null; MenuButton button = null; AnimPop pop = null; GameObject late = null; GameObject[] items = null; Spinner spinner = null;
		Build(() =>
		{
			heart = Put<Pulser>("Heart");
			(breath = Put<Pulser>("Breath")).pulseType = PulseType.PulseBreath;
			button = Scenes.Button("Bounce", null, 0, 0);
			button.transform.localScale = new Vector3(2, 2, 1);
			// ScaleBounce goes on a button whose base scale is 2, the value it must come back to.
			Scenes.Add<ScaleBounce>(button.gameObject);
			pop = Put<AnimPop>("Pop");
			PopOnWithDelay popOn = Put<PopOnWithDelay>("PopOn");
			popOn.target = late = Scenes.Obj("Late");
			popOn.delay = 0.5f;
			SwapFlip flip = Put<SwapFlip>("Flip");
			flip.itemList = items = new[] { Scenes.Obj("A", flip.gameObject), Scenes.Obj("B", flip.gameObject) };
			spinner = Put<Spinner>("Spinner");
		});
		// The delayed target stays hidden until its 0.5-second delay passes.
		Assert.False(late.activeSelf);
		Wait(0.05f);
		Assert.InRange(button.transform.localScale.x, 2.01f, 2.12f);
		pop.SendMessage("FireAnimPop");
		// FireAnimPop sets scale 1.1 at once, with no frame run.
		Assert.Equal(1.1f, pop.transform.localScale.x);
		pop.gameObject.AddComponent(typeof(FrameMover)).SendMessage("OnPressed");
		Assert.Equal(0.99f, pop.transform.localScale.y);

		// Presses at 320,568, where the button at the origin sits, and holds through the next
		// wait.
		Input.QueuePointer(320, 568, true);
		Wait(0.35f);
		// While held, the button settles at 1.92, which is 0.96 of its base scale of 2.
		Assert.Equal(1.92f, button.transform.localScale.x, 4);
		Assert.True(heart.transform.localScale.x > 1.2f);
		// Breathing grows the y scale linearly by 0.25 for every 0.575 seconds of Time.time.
		Assert.Equal(1 + 0.25f * Time.time / 0.575f, breath.transform.localScale.y, 3);
		Assert.InRange(pop.transform.localScale.x, 1, 1.01f);
		Input.QueuePointer(320, 568, false);
		Wait(0.3f);
		Assert.Equal(1, heart.transform.localScale.x);
		Assert.Equal(2, button.transform.localScale.x);
		Assert.True(late.activeSelf);
		Assert.InRange(late.transform.localScale.x, 1, 1.02f);

		// The spinner's y scale follows sin(3.5 * Time.time).
		Assert.Equal(Mathf.Sin(Time.time * 3.5f), spinner.transform.localScale.y, 4);

		Wait(1.7f);
		// By now the flip has swapped to the second item, which is still mid-scale and reaches
		// full size 0.3 seconds later.
		Assert.False(items[0].activeSelf);
		Assert.True(items[1].activeSelf);
		Assert.InRange(items[1].transform.localScale.y, 0.01f, 0.99f);
		Wait(0.3f);
		Assert.Equal(1, items[1].transform.localScale.y);
	}

	[Fact]
	public void FadersAndFlashersChangeTheAlphaOrVisibilityOfTheirObject()
	{
		Fader fader = null; FadeFlasher fadeFlasher = null; TextMesh flasher = null; GameObject warning = null, blinking = null; Renderer child = null; FlashObject flash = null;
		exSprite sprite = null; SpriteRenderer twinkleOn = null, twinkleOff = null, starSprite = null;
		SpriteEffects effects = null; exSprite faded = null;
		Build(() =>
		{
			(fader = Scenes.Add<Fader>(Put<SpriteRenderer>("Fader").gameObject)).startImmediately = true;
			(fadeFlasher = Scenes.Add<FadeFlasher>(Put<SpriteRenderer>("FadeFlasher").gameObject)).maxCycles = 2;
			flasher = Put<TextMesh>("Flasher", 0, 0, Put<Flasher>("Flash").gameObject);
			warning = Scenes.Obj("Warning");
			(flash = Put<FlashObject>("FlashObject")).target = warning;
			flash.cycles = 2;
			blinking = Put<Renderer>("Blinking").gameObject;
			child = Put<Renderer>("Child", 0, 0, blinking);
			Put<FlashTimer>("FlashTimer").AddObject(blinking);
			sprite = Put<exSprite>("Sprite", 0, 0, Put<SpriteFader>("SpriteFader").gameObject);
			faded = Put<exSprite>("Faded", 0, 0, (effects = Put<SpriteEffects>("SpriteEffects")).gameObject);
			effects.fadingIn = false;
			TwinkleStar star = Put<TwinkleStar>("Star");
			twinkleOn = Put<SpriteRenderer>("On", 0, 0, star.gameObject);
			twinkleOff = Put<SpriteRenderer>("Off", 0, 0, star.gameObject);
			Scenes.Add<ImageTransitioner>(star.gameObject).sprites = new[] { star.onSprite = twinkleOn, star.offSprite = twinkleOff };
			star.SetTwinkleTime(2, 0);
			star.SetStarSizeAndBrightness(0.64f);
			TwinkleStarOptimized optimized = Put<TwinkleStarOptimized>("Optimized");
			starSprite = optimized.mySprite = Put<SpriteRenderer>("StarSprite", 0, 0, optimized.gameObject);
			Scenes.Add<FadeFlasher>(starSprite.gameObject);
			optimized.SetBrightnessAndTwinkle(0.64f, 2, 0, 0.5f);
		});
		Assert.False(warning.activeSelf);
		Assert.Equal(0.512f, twinkleOn.color.a, 3);
		flash.SendMessage("Fire");
		effects.SendMessage("StartAnimating");
		Wait(0.25f);
		float t = Time.time;
		// The fader starts at once and its alpha tracks Time.time, a one-second fade in.
		Assert.Equal(t, Alpha(fader), 3);
		// The FadeFlasher's alpha rises twice as fast and reaches 1 in half a second.
		Assert.Equal(t / 0.5f, Alpha(fadeFlasher), 3);
		Assert.True(warning.activeSelf);
		Assert.Equal(t / 0.5f, sprite.color.a, 3);
		// Once fading out starts, the effect's sprite is at half alpha here and at zero by the
		// next check.
		Assert.Equal(0.5f, faded.color.a, 3);
		// The off sprite's alpha follows cos(πt)/2 + 1/2, one full twinkle every 2 seconds, as set
		// on the star.
		Assert.Equal(Mathf.Cos(t * Mathf.PI) * 0.5f + 0.5f, twinkleOff.material.color.a, 3);

		Wait(0.7f);
		// At this point the flasher, the FlashObject target, and the FlashTimer's object with its
		// child renderer are all off; 0.3 seconds later each is back on.
		Assert.Equal(0, flasher.color.a);
		Assert.False(warning.activeSelf);
		Assert.False(blinking.renderer.enabled);
		Assert.False(child.enabled);
		Assert.Equal(1, sprite.color.a);
		Assert.Equal(0, faded.color.a);
		Wait(0.3f);
		Assert.Equal(1, flasher.color.a);
		Assert.True(warning.activeSelf);
		Assert.True(child.enabled);
		// The optimized star's alpha rises and falls linearly, scaled by 0.358, with peaks at
		// Time.time 1 and again at 3, one per 2-second twinkle.
		Assert.Equal(0.358f * (2 - Mathf.Abs(Time.time - 1)), starSprite.color.a, 2);

		Wait(2);
		Assert.Equal(1, Alpha(fader));
		// With maxCycles 2 the FadeFlasher has stopped at alpha 0, and the two-cycle FlashObject
		// leaves its target hidden.
		Assert.Equal(0, Alpha(fadeFlasher));
		Assert.False(warning.activeSelf);
		Assert.Equal(0.358f * (2 - Mathf.Abs(Time.time - 3)), starSprite.color.a, 2);
	}

	[Fact]
	public void TravellersMoveTheirObjectAndWrapOrRest()
	{
		Bobber bobber = null; TravelRepeat traveller = null; SpriteRenderer first = null, second = null, icon = null;
		Build(() =>
		{
			(bobber = Put<Bobber>("Bobber", 100, 50)).yShuffleDistance = 20;
			bobber.yCycleSeconds = 1;
			bobber.yEndsPause = 0.5f;
			(traveller = Put<TravelRepeat>("Traveller", 300)).xDistancePerSecond = 600;
			ImageAlternator alternator = Put<ImageAlternator>("Alternator");
			alternator.images = new[] { first = Put<SpriteRenderer>("First", 0, 0, alternator.gameObject), second = Put<SpriteRenderer>("Second", 0, 0, alternator.gameObject) };
			icon = Put<SpriteRenderer>("Icon");
			Scenes.Add<PositionImageToText>(icon.gameObject).relativeToText = Scenes.Add<TextMesh>(Put<Renderer>("Label", 100).gameObject);
		});
		// PositionImageToText places the icon at 89, 11 left of the label at 100, before any wait.
		Assert.Equal(89, icon.transform.position.x);
		// The bobber starts at the top of its range, 50 plus the 20 shuffle distance.
		Assert.Equal(70, bobber.transform.localPosition.y);
		Wait(0.25f);
		float t = Time.time;
		// x swings 30 either side of its start at 100, once per second.
		Assert.Equal(100 + 30 * Mathf.Cos(t * 2 * Mathf.PI), bobber.transform.localPosition.x, 3);
		Assert.Equal(70, bobber.transform.localPosition.y);
		// The first alternator image fades in over 0.5 seconds while sliding down from 80 to 40.
		Assert.Equal(t / 0.5f, first.color.a, 3);
		Assert.Equal(40 + (1 - t / 0.5f) * 40, first.transform.localPosition.y, 3);
		Assert.Equal(-400 + 10 * 5, traveller.transform.localPosition.x, 3);
		Wait(0.8f);
		// After its end pause the bobber has reached the bottom of its range, 50 minus 20.
		Assert.Equal(30, bobber.transform.localPosition.y);
		// Past 0.5 seconds the image keeps sliding down at 16 units a second.
		Assert.Equal(40 - (Time.time - 0.5f) * 16, first.transform.localPosition.y, 3);
		Wait(5);
		// Five seconds later the alternator has moved on to the second image.
		Assert.False(first.gameObject.activeSelf);
		Assert.True(second.gameObject.activeSelf);
	}

	[Fact]
	public void DragWidgetsFollowTheFingerGlideAndStayInBounds()
	{
		SurfaceDrag surface = null; Scroller scroller = null; SwipeTiles swipe = null, stored = null;
		PlayerPrefs.SetInt("stored", 5);
		Build(() =>
		{
			surface = Scenes.Box(Scenes.Obj("Surface", null, 0, 300), 640, 100).AddComponent(typeof(SurfaceDrag)) as SurfaceDrag;
			scroller = Put<Scroller>("Scroller");
			Scenes.Add<BoxCollider2D>(scroller.gameObject).size = new Vector2(1000, 100);
			scroller.minX = -320;
			scroller.maxX = 320;
			swipe = Put<SwipeTiles>("Swipe", 0, -300);
			Scenes.Box(swipe.gameObject, 640, 100);
			swipe.tileHolder = Scenes.Obj("Holder", swipe.gameObject).transform;
			swipe.tiles = new[] { 0, 300, 600 }.Select(x => Scenes.Obj("Tile", null, x, -300).transform).ToArray();
			swipe.prefNameForPos = "swipe";
			stored = Put<SwipeTiles>("Stored", 0, -500);
			stored.tileHolder = Scenes.Obj("Holder", stored.gameObject).transform;
			stored.tiles = new[] { 0, 300 }.Select(x => Scenes.Obj("Tile", null, x, -500).transform).ToArray();
			stored.prefNameForPos = "stored";
		});
		Assert.Equal(-300, stored.tileHolder.localPosition.x); // a stored position past the last tile starts at the last
		// Screen y 868 is 300 above the 568 centre, which puts the tap on the surface. The drag
		// moves the surface up 100, and it glides on to about 480 after release.
		Device.Drag(320, 868, 320, 968);
		Wait(0.5f);
		Assert.Equal(480.2f, surface.transform.localPosition.y, 1);
		Device.Drag(320, 1048, 320, 1400);
		Wait(0.5f);
		Assert.Equal(700, surface.transform.localPosition.y);

		Device.Drag(320, 568, 220, 568);
		// During the drag the scroller has already moved 110 left for a 100-pixel swipe.
		Assert.Equal(-110, scroller.transform.position.x, 1);
		Wait(0.5f);
		Assert.Equal(-141.6f, scroller.transform.position.x, 1);
		Device.Drag(320, 568, 0, 568);
		Wait(0.5f);
		// A longer swipe leaves it at -180, inside the minX of -320.
		Assert.Equal(-180, scroller.transform.position.x, 1);

		Device.Drag(320, 268, 120, 268);
		Wait(0.5f);
		// A 200-pixel swipe left on the three-tile row snaps the holder one tile over, to -300,
		// and stores index 1.
		Assert.Equal(-300, swipe.tileHolder.localPosition.x, 1);
		Assert.Equal(1, PlayerPrefs.GetInt("swipe"));

		// A row of thumbs keeps its header space in front of the first thumb.
		ThumbChooser row = Put<ThumbChooser>("Row", 0, 450);
		row.preHeaderExtraSpace = 40;
		GameObject thumb = Scenes.Obj("Thumb");
		Scenes.Add<BoxCollider2D>(thumb).size = new Vector2(100, 100);
		row.LoadThumbs(new[] { thumb });
		Wait(0.02f);
		// The row's collider is the 100-wide thumb plus the 40 of header space, so 140.
		Assert.Equal(140, ((BoxCollider2D)row.GetComponent(typeof(BoxCollider2D))).size.x, 1);
	}

	[Fact]
	public void PagesAndTilesShowOneAtATimeAndApplyOnlyUnlockedTiles()
	{
		// The stored index 2 makes P2 the page shown on load.
		PlayerPrefs.SetInt("pageSet", 2);
		GameObject[] pages = null, tiles = null; MenuButton prev = null, next = null;
		Build(() =>
		{
			PageSet set = Put<PageSet>("PageSet");
			set.prefName = "pageSet";
			set.pages = pages = new[] { Scenes.Obj("P0", set.gameObject), Scenes.Obj("P1", set.gameObject), Scenes.Obj("P2", set.gameObject) };
			Scenes.Button("Next Page", null, 0, 400, "NextPage", set.gameObject);
			PageTiles picker = Put<PageTiles>("PageTiles");
			picker.prefName = "tile";
			picker.tileHolder = Scenes.Obj("Holder", picker.gameObject);
			picker.tiles = tiles = new[] { Scenes.Obj("T0", picker.tileHolder), Scenes.Obj("T1", picker.tileHolder), Scenes.Obj("T2", picker.tileHolder) };
			PrefSetting setting = Scenes.Add<PrefSetting>(tiles[1]);
			setting.prefIntName = "chosen";
			setting.prefInt = 7;
			Scenes.Add<PrefLock>(tiles[2]).prefNameBool = "lockedTile";
			picker.bPrev = prev = Scenes.Button("Prev", null, -200, 0, "PrevPage", picker.gameObject);
			picker.bNext = next = Scenes.Button("Next", null, 200, 0, "NextPage", picker.gameObject);
		});
		Assert.True(pages[2].activeSelf);
		Tap("Next Page");
		// Next Page on the last page wraps to the first and stores 0.
		Assert.Equal(new[] { true, false, false }, pages.Select(p => p.activeSelf));
		Assert.Equal(0, PlayerPrefs.GetInt("pageSet"));

		// Prev is hidden on the first tile and shows once another tile is up.
		Assert.False(prev.gameObject.activeSelf);
		Tap("Next");
		Wait(0.2f);
		Assert.Equal(new[] { false, true, false }, tiles.Select(p => p.activeSelf));
		Assert.True(prev.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("tile"));
		// Showing tile 1 applies its PrefSetting, which writes 7 to chosen.
		Assert.Equal(7, PlayerPrefs.GetInt("chosen"));
		Tap("Next");
		Wait(0.2f);
		Assert.True(tiles[2].activeSelf);
		Assert.False(next.gameObject.activeSelf);
		// Tile 2 is guarded by a PrefLock whose pref was never set in this test. It is shown, but
		// the tile pref stays 1, and Next hides because this is the last tile.
		Assert.Equal(1, PlayerPrefs.GetInt("tile"));
	}

	[Fact]
	public void TouchAndTimingWidgetsActOnTheirObject()
	{
		Launch();
		ScoreManager score = null; GameObject shield = null; TextMesh fps = null, echo = null, source = null; Meter meter = null;
		// The scene that LoadLevelAsync targets must be registered before SwitchLevel runs.
		Host.RegisterScene("Next", Scenes.Camera0);
		Build(() =>
		{
			Put<TouchCaster>("TouchCaster");
			score = Scenes.Box(Scenes.Obj("Score"), 100, 100).AddComponent(typeof(ScoreManager)) as ScoreManager;
			shield = Put<TouchShield>("Shield").gameObject;
			Put<LoadLevelAsync>("Loader").levelToLoad = "Next";
			fps = Put<TextMesh>("FPS");
			Scenes.Add<FramesPerSecond>(fps.gameObject).myText = fps;
			(source = Put<TextMesh>("Source")).text = "Rank 3";
			echo = Put<TextMesh>("Echo", 0, 200);
			Scenes.Add<Renderer>(echo.gameObject);
			Scenes.Add<EchoText>(echo.gameObject).textToEcho = source;
			(meter = Put<Meter>("Meter")).mScoreText = Put<exSpriteFont>("MeterScore", 0, 0, meter.gameObject);
			for (int i = 0; i < 10; i++) meter.mBlocks[i] = Scenes.Add<PreviewBlockClass>(Put<exSprite>("Block", 0, i * 20, meter.gameObject).gameObject);
		});
		Tap("Score");
		// One tap on the ScoreManager's box adds one point.
		Assert.Equal(1, score.myScore);
		Assert.Equal("Rank 3", echo.text);
		source.text = "Rank 4";
		Wait(0.7f);
		Assert.False(shield.activeSelf);
		Assert.Equal("60.00", fps.text);
		// EchoText copied the source text when it was enabled and ignores later edits until it is
		// disabled and enabled again.
		Assert.Equal("Rank 3", echo.text);
		echo.gameObject.SetActive(false);
		Host.Frame();
		echo.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal("Rank 4", echo.text);

		meter.addBlocksWithColor(2, 3);
		meter.addScore(5);
		ColorManager colors = Find<ColorManager>();
		// The two added blocks take colour 3 and fill the first slots, and the next block stays
		// dead.
		Assert.Equal(new[] { colors.color3, colors.color3, colors.colorDead }, meter.mBlocks.Take(3).Select(b => b.bSprite.color));
		Assert.Equal("5", meter.mScoreText.text);

		Find<LoadLevelAsync>().SendMessage("SwitchLevel");
		Wait(0.1f);
		Assert.Equal("Next", Scene);
		Assert.Empty(Host.errors);
	}
}
