// The menus' scenes: the progress intro, the new-content and interstitial screens, the main menu
// with its speed chooser, and the arcade chooser.
using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] introRanks = { "Neophyte", "Apprentice", "Professional", "Tactician", "Elite", "Sensei", "Grandmaster" };
	static readonly string[] speeds = { "Slow", "Normal", "Adept", "Fury", "Reflex", "Machine", "Gentle Rain" };

	static void RegisterMenus()
	{
		Host.RegisterScene("Menu Progress Intro", BuildProgressIntro);
		Host.RegisterScene("Menu New Content", BuildNewContent);
		Host.RegisterScene("Menu Interstitial", BuildInterstitial);
		Host.RegisterScene("Menu Main", BuildMenuMain);
		Host.RegisterScene("Menu Arcade Chooser", BuildArcadeChooser);
	}

	/// <summary>A sprite of the given size, so the object's renderer has bounds.</summary>
	static SpriteRenderer Sprite(GameObject go, float w, float h)
	{
		SpriteRenderer r = Add<SpriteRenderer>(go);
		// In Unity a Sprite cannot be made with new and has no settable size: it comes from
		// Sprite.Create, and its size follows the texture rectangle. This stub's size alone gives
		// the renderer its bounds.
		r.sprite = new Sprite { name = go.name, size = new Vector2(w, h) };
		return r;
	}

	static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

	// The dolly carries one badge a rank, 400 px apart; each badge pops, ticks three checks, and
	// the last (grandmaster) fades its label in. The skip button slides in from below.
	static void BuildProgressIntro()
	{
		Camera0();
		PAManager pa = Obj<PAManager>("PAManager");
		pa.fenveniaPresents = Text("Presents", null, 0, 0, "presents").gameObject;
		pa.logo = Text("Logo", null, 0, 300, "COLOUR BLOCKS").gameObject;
		GameObject final = Obj("FinalText", null, 0, 350);
		PopOnWithDelay pop = Add<PopOnWithDelay>(final);
		pop.delay = 0.3f;
		pop.target = Text("FinalLine", final, 0, 0, "Play to earn every rank!").gameObject;
		pa.finalText = final;
		pa.dolly = Obj("Dolly").transform;
		pa.targets = new GameObject[introRanks.Length];
		for (int i = 0; i < introRanks.Length; i++)
		{
			GameObject target = Obj("Badge " + (i + 1), pa.dolly.gameObject, i * 400, 80);
			PABadgeAnim b = Add<PABadgeAnim>(target);
			b.manager = pa;
			b.myRankName = introRanks[i];
			b.isGrandmaster = i == introRanks.Length - 1;
			b.badge = Text("Badge", target, 0, 0, "(" + (i + 1) + ")").gameObject;
			Add<AnimPop>(b.badge);
			b.rankLabel = Text("Rank", target, 0, -120);
			b.rankLabel.gameObject.SetActive(false);
			if (b.isGrandmaster) Add<Fader>(b.rankLabel.gameObject);
			b.check1 = Hidden(Text("Check1", target, -60, -180, "[x]").gameObject);
			b.check2 = Hidden(Text("Check2", target, 0, -180, "[x]").gameObject);
			b.check3 = Hidden(Text("Check3", target, 60, -180, "[x]").gameObject);
			pa.targets[i] = target;
		}
		MenuButton skip = Button("Skip", null, 0, -450, "SkipAnimPressed", pa.gameObject);
		Obj<IntroManager>("IntroManager").bottom = skip.transform;
	}

	static void BuildNewContent()
	{
		Camera0();
		MenuNewContent m = Obj<MenuNewContent>("MenuNewContent");
		m.ownedVersion = Text("Owned", null, 0, 200, "New backgrounds and music: yours already!").gameObject;
		m.buyVersion = Text("Buy", null, 0, 200, "New backgrounds and music: see Customize").gameObject;
		Button("Buy Everything", m.buyVersion, 0, -150).buyEverything = true;
		Button("Restore Purchases", m.buyVersion, 0, -250).restorePurchases = true;
		Text("NewContentTitle", null, 0, 350, "New content!");
		Button("OK", null, 0, -300, "OKPressed", m.gameObject);
	}

	static void BuildInterstitial()
	{
		Camera0();
		MenuInterstitial m = Obj<MenuInterstitial>("MenuInterstitial");
		Text("InterstitialTitle", null, 0, 350, "Try a new background!");
		Button("Close", null, 250, 500, "ClosePressed", m.gameObject, "", 80, 80);
		Button("OK", null, 0, -300, "OKPressed", m.gameObject);
	}

	// The main page and the speed page side by side; the animator's clips swap which one is on
	// screen. Each speed but Slow stays locked (PrefLock) until a game unlocks it.
	static void BuildMenuMain()
	{
		Camera0();
		GameObject mgr = Obj("MenuMainBManager");
		MenuMainBManager m = Add<MenuMainBManager>(mgr);
		GameObject main = m.mainPage = Obj("MainPage");
		GameObject speed = m.speedPage = Obj("SpeedPage", null, 800, 0);
		m.transitionAnimator = Add<Animator>(mgr);
		// Unity's Animator plays clips from an animator controller over time and has no clips
		// table. Here each clip name maps to an action that moves both pages straight to their end
		// positions.
		m.transitionAnimator.clips["animate_speed_chooser_in"] = () => { main.transform.localPosition = new Vector3(-800, 0, 0); speed.transform.localPosition = new Vector3(0, 0, 0); };
		m.transitionAnimator.clips["animate_speed_chooser_out"] = () => { main.transform.localPosition = new Vector3(0, 0, 0); speed.transform.localPosition = new Vector3(800, 0, 0); };

		Text("Title", main, 0, 420, "COLOUR BLOCKS");
		Button("Play", main, 0, 250, "MainPlayPressed", mgr);
		string[][] links = { new[] { "Arcade", "Menu Arcade Chooser" }, new[] { "Tutorial", "Menu Tutorial" }, new[] { "Customize", "Menu Customize" },
			new[] { "Achievements", "Menu Achievements" }, new[] { "Stats", "Menu Stats" }, new[] { "Store", "Menu Store Test" } };
		for (int i = 0; i < links.Length; i++) Button(links[i][0], main, 0, 140 - i * 100, "", null, links[i][1]);
		Button("Studio Site", main, 0, -460).showShibuyaSite = true;

		Text("SpeedTitle", speed, 0, 420, "Choose a speed");
		GameObject[] buttons = new GameObject[speeds.Length];
		TextMesh[] hi = new TextMesh[speeds.Length];
		for (int i = 0; i < speeds.Length; i++)
		{
			float y = 300 - i * 90;
			MenuButton b = SpeedTile(speed, i, y, "SpeedClassChosen", mgr, "SpeedButtonPressedB", i);
			Sprite(b.gameObject, 300, 80);
			buttons[i] = b.gameObject;
			hi[i] = Text("HI " + speeds[i], speed, 200, y);
		}
		m.speedButtonSlow = buttons[0]; m.speedButtonNormal = buttons[1]; m.speedButtonAdept = buttons[2]; m.speedButtonFury = buttons[3];
		m.speedButtonReflex = buttons[4]; m.speedButtonMachine = buttons[5]; m.speedButtonGentleRain = buttons[6];
		m.hiScoreSlow = hi[0]; m.hiScoreNormal = hi[1]; m.hiScoreAdept = hi[2]; m.hiScoreFury = hi[3];
		m.hiScoreReflex = hi[4]; m.hiScoreMachine = hi[5]; m.hiScoreGentleRain = hi[6];
		m.speedIndicator = Text("SpeedIndicator", speed, -250, 300, ">").gameObject;
		Sprite(m.speedIndicator, 40, 40);
		Button("Back", speed, 0, -400, "BackToMainPressed", mgr);

		// The reminder covers the menu (a shield stops taps reaching it) until Continue.
		CustomizationReminder r = Obj<CustomizationReminder>("CustomizationReminder");
		GameObject overlay = r.reminderOverlay = Box(Obj("ReminderOverlay", r.gameObject, 0, 0), 640, 1136);
		overlay.transform.localPosition = new Vector3(0, 0, -20);
		Text("ReminderText", overlay, 0, 150, "Make it yours: backgrounds, colours and music in Customize");
		Front(Button("Settings", overlay, 0, 0, "SettingsPressed", r.gameObject, "Menu Customize"));
		Front(Button("Continue", overlay, 0, -120, "ContinuePressed", r.gameObject));
	}

	/// <summary>A speed's button, writing prefValue to prefOnPress; locked (PrefLock) until a game
	/// unlocks the speed, Slow excepted.</summary>
	static MenuButton SpeedTile(GameObject page, int i, float y, string message, GameObject target, string prefOnPress, float prefValue)
	{
		MenuButton b = Button(speeds[i], page, -60, y, message, target, "", 300, 80);
		b.prefOnPressName = prefOnPress;
		b.prefOnPressValue = prefValue;
		PrefLock l = Obj<PrefLock>(speeds[i] + " Lock", page);
		l.prefNameBool = "unlock_speed_" + (i + 1);
		l.initUnlockedInt = i == 0 ? 1 : 0;
		l.lockObjects = new[] { Text(speeds[i] + " Locked", page, -60, y, speeds[i] + " (locked)").gameObject };
		l.unlockObjects = new[] { b.gameObject };
		return b;
	}

	// The speed tiles write the arcade's GameNumber (1.1 Slow to 1.7 Gentle Rain) as the main
	// menu's speed page does; the progress panel covers them until Progress OK.
	static void BuildArcadeChooser()
	{
		Camera0();
		ArcadeChooserManager a = Obj<ArcadeChooserManager>("ArcadeChooserManager");
		a.speedContentHolder = Obj("SpeedContent");
		Text("ArcadeTitle", a.speedContentHolder, 0, 420, "Arcade");
		for (int i = 0; i < speeds.Length; i++)
			SpeedTile(a.speedContentHolder, i, 300 - i * 90, "SpeedTilePressed", a.gameObject, "GameNumber", 1f + (i + 1f) / 10f);
		Button("Progress", a.speedContentHolder, 0, -300, "ToProgress", a.gameObject);
		Button("Back", a.speedContentHolder, 0, -400, "", null, "Menu Main");
		a.progressContentHolder = Hidden(Box(Obj("ProgressContent"), 640, 1136));
		a.progressContentHolder.transform.localPosition = new Vector3(0, 0, -20);
		Text("ProgressText", a.progressContentHolder, 0, 200, "Your progress");
		Front(Button("Progress OK", a.progressContentHolder, 0, -200, "ProgressOKPressed", a.gameObject));
	}
}
