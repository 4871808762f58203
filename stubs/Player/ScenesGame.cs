// The game scene for every mode GameNumber picks (arcade, puzzle, tutorial, endless, practice), the
// three results screens, and the tutorial menu that starts tutorials, puzzles, survival and practice.
// Blocks fall in a 300-wide column at x = 0 onto the floor at y = -504.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterGame()
	{
		// Unity loads a scene from a scene asset built into the player by name, but here each name
		// is bound to a method that builds the scene's objects in code when the scene is loaded.
		Host.RegisterScene("Game", BuildGame);
		Host.RegisterScene("Arcade Results", BuildArcadeResults);
		Host.RegisterScene("Puzzle Results", BuildPuzzleResults);
		Host.RegisterScene("Endless Results", BuildEndlessResults);
		Host.RegisterScene("Menu Tutorial", BuildMenuTutorial);
	}

	static void Set(object o, string field, object value) { o.GetType().GetField(field).SetValue(o, value); }

	/// <summary>The block template: 65 high plus the 6-pixel buffer each side makes gBlockHeight 77.</summary>
	static Transform BlockTemplate()
	{
		GameObject root = Box(Obj("Block"), 300, 65);
		Add<MeshFilter>(root).mesh.bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(300, 65, 0));
		BlockClass b = Add<BlockClass>(root);
		b.bSprite = Obj<exSprite>("Block", root);
		b.selectedSprite = Obj<exSprite>("Selected", root);
		Hidden(b.selectedSprite.gameObject);
		GameObject pop = Obj("Pop");
		Add<SpriteRenderer>(pop);
		b.popAnimPrefab = Add<BlockAnimPop>(Prefab(pop));
		return Prefab(root).transform;
	}

	static FlashObject Warning(string name, GameObject parent, string text)
	{
		FlashObject f = Obj<FlashObject>(name, parent, 0, 250);
		f.target = Text(name + " text", f.gameObject, 0, 0, text).gameObject;
		return f;
	}

	static void BuildGame()
	{
		Camera0();
		GameObject play = Obj("Play");
		// Created before the GameManager so that their Start runs before it can hide them.
		ColorPreview previews = Obj<ColorPreview>("Previews", play, 240, 375);
		for (int i = 1; i <= 5; i++)
		{
			GameObject next = Obj("Next" + i, previews.gameObject, 0, -60 * (i - 1));
			Add<exSprite>(next);
			Set(previews, "prev" + (6 - i), Add<PreviewBlockClass>(next));
		}
		GraphicGameAlerts alerts = Obj<GraphicGameAlerts>("Alerts", play, 0, 150);
		alerts.subtitle = Text("Alert", alerts.gameObject, 0, 0);
		foreach (string a in new[] { "allClear", "massive", "superMassive", "combo2X", "combo3X", "combo4X", "combo5X" })
			Set(alerts, a + "Graphic", Obj<SpriteRenderer>(a, alerts.gameObject));

		GameObject go = Obj("GameManager");
		GameManager gm = Add<GameManager>(go);
		gm.activeGameObject = play;
		gm.previews = previews;
		gm.graphicGameAlerts = alerts;
		gm.blockPrefab = BlockTemplate();
		gm.textPrefab = Prefab(Obj<exSpriteFont>("PopScore").gameObject).transform;
		gm.maxBlocks = 12;
		gm.sendInterval = 4;
		gm.scorePref = "LastScore";
		// Behind the buttons (z 10), so a press on a button reaches the button.
		TouchSurface column = Add<TouchSurface>(Box(Obj("Column", play), 300, 1136));
		column.manager = gm;
		column.transform.localPosition = new Vector3(0, 0, 10);
		gm.scoreText = Text("Score", play, -235, 450, "0");
		gm.pauseButton = Button("Pause", play, -235, 530, "PauseGame", go, "", 120, 60).gameObject;
		Add<Renderer>(gm.pauseButton);
		gm.timerHolder = Obj("Timer", play, 240, 500);
		gm.timerLabel = Text("TimerLabel", gm.timerHolder, 0, 40, "time");
		gm.timerText = Text("Time", gm.timerHolder, 0, 0);
		GameObject fullBoard = Obj("FullBoard", play, 0, 300);
		gm.countdownHolder = fullBoard.transform;
		gm.countdownLabel = Text("FullBoardLabel", fullBoard, 0, 40, "board full");
		gm.countdownText = Text("FullBoardCount", fullBoard, 0, 0);
		gm.oneMinuteWarning = Warning("OneMinute", play, "1 minute left");
		gm.tenSecondsWarning = Warning("TenSeconds", play, "10 seconds left");
		gm.finishUpWarning = Warning("FinishUp", play, "finish up!");

		// Feat meter: a row per feat, lit while chained (or ready); the counters in a tile row.
		gm.statsDisplay = Obj("Stats", play, -235, 350);
		FeatMeter meter = gm.featMeter = Add<FeatMeter>(gm.statsDisplay);
		gm.countersDisplay = Obj("Counters", play, 0, -545);
		gm.countersTileSet = Add<TileSet>(gm.countersDisplay);
		string[] feats = { "combo1x 1X", "combo2x 2X", "combo3x 3X", "combo4x 4X", "combo5x 5X", "allClear AC", "massive M", "superMassive SM" };
		gm.countersTileSet.startTiles = new Transform[5];
		for (int i = 0; i < feats.Length; i++)
		{
			string f = feats[i].Split(' ')[0], label = feats[i].Split(' ')[1];
			Set(meter, f + "On", Text(label, gm.statsDisplay, 0, -40 * i, label).gameObject);
			Set(meter, f + "Off", Obj(label + " off", gm.statsDisplay, 0, -40 * i));
			if (i >= 6) Set(meter, f + "Ready", Text(label + " ready", gm.statsDisplay, 0, -40 * i, label + " ready").gameObject);
			if (i < 3) continue;
			TextMesh counter = Text("Count " + label, gm.countersDisplay, 0, 0, "0");
			Set(meter, f + "Counter", counter);
			gm.countersTileSet.startTiles[i - 3] = counter.transform;
		}
		Hidden(gm.countersDisplay);

		// Arcade intro: start button, then the countdown.
		gm.gameIntroHolder = Hidden(Obj("Intro", play)).transform;
		gm.gameIntroProgressHolder = Obj("IntroStart", gm.gameIntroHolder.gameObject);
		Button("Start", gm.gameIntroProgressHolder, 0, -100, "GameIntroStartButtonPressed", go);
		gm.countdownAnim = Obj<CountdownAnim>("Countdown", gm.gameIntroHolder.gameObject);
		foreach (string s in new[] { "3", "2", "1", "GO" })
		{
			gm.countdownAnim.mainGraphics.Add(Add<SpriteRenderer>(Hidden(Text(s, gm.countdownAnim.gameObject, 0, 0, s).gameObject)));
			gm.countdownAnim.popGraphics.Add(Add<SpriteRenderer>(Hidden(Obj("Pop " + s, gm.countdownAnim.gameObject))));
		}
		gm.devHideInterfaceElements = new[] { gm.scoreText.gameObject, gm.timerHolder, previews.gameObject, gm.statsDisplay, gm.countersDisplay,
			alerts.gameObject, fullBoard, gm.oneMinuteWarning.gameObject, gm.tenSecondsWarning.gameObject, gm.finishUpWarning.gameObject };

		// Tutorial texts and buttons, hidden and shown on their own by the GameManager.
		gm.tutorialDisplayHolder = Obj("Tutorial");
		gm.tutGoalText = Text("Goal", gm.tutorialDisplayHolder, 0, 400);
		gm.tutorialStartHolder = Hidden(Obj("TutorialStart", gm.tutorialDisplayHolder));
		gm.tutIntroText = Text("Lesson", gm.tutorialStartHolder, 0, 100);
		Button("Start", gm.tutorialStartHolder, 0, -100, "TutorialStartPressed", go);
		gm.tutorialEndHolder = Hidden(Obj("TutorialEnd", gm.tutorialDisplayHolder));
		gm.tutSuccessText = Text("Success", gm.tutorialEndHolder, 0, 100);
		Button("Next", gm.tutorialEndHolder, 0, -100, "TutorialEndPressed", go);
		gm.tutorialRetryHolder = Hidden(Obj("TutorialRetry", gm.tutorialDisplayHolder));
		gm.tutRetryText = Text("Fail", gm.tutorialRetryHolder, 0, 100);
		Button("Retry", gm.tutorialRetryHolder, 0, -100, "TutorialRetryPressed", go);
		Button("Retry Last", gm.tutorialRetryHolder, 0, -200, "TutorialRetryLastPressed", go);
		gm.tutManager = Tutorials();

		gm.pauseMenuArcade = Hidden(Obj("PauseMenu"));
		Text("Paused", gm.pauseMenuArcade, 0, 300, "paused");
		Button("Resume", gm.pauseMenuArcade, 0, 150, "ResumeGame", go);
		Button("Retry", gm.pauseMenuArcade, 0, 50, "RetryFromMenu", go);
		Button("Quit", gm.pauseMenuArcade, 0, -50, "GameOverFromMenu", go);
		Button("Customize", gm.pauseMenuArcade, 0, -150, "ShowCustomizeMenu", go);
		gm.pauseMenuFeatsHolder = Obj("PauseFeats", gm.pauseMenuArcade, 0, -300);
		gm.customizeMenu = CustomizePanel(null, go);

		gm.gameOutroWin = Hidden(Text("Win", null, 0, 0, "time's up!").gameObject);
		gm.gameOutroLose = Hidden(Text("Lose", null, 0, 0, "game over").gameObject);
		GameObject fade = Hidden(Obj("FadeWhite"));
		Add<SpriteRenderer>(fade);
		gm.fadeWhite = Add<Fader>(fade);
	}

	// ---- tutorials: sets of scripts, each a starting board, preview colours and a goal ----

	static TutorialScript Step(GameObject set, string intro, string goal, int[] fallen, int[] colors, int minScore, int maxLeft)
	{
		TutorialScript s = Obj<TutorialScript>("Step", set);
		s.startText = intro;
		s.onScreenText = goal;
		s.fallenColors = fallen;
		s.previewColors = colors;
		s.showPreviews = colors.Length > 0;
		s.showGraphicAlerts = true;
		s.minScore = minScore;
		s.maxBlocksLeft = maxLeft;
		return s;
	}

	static TutorialSet TutSet(TutorialManager tm, string name, Func<GameObject, TutorialScript[]> steps)
	{
		TutorialSet set = Obj<TutorialSet>(name, tm.gameObject);
		set.scripts = steps(set.gameObject);
		return set;
	}

	static TutorialScript Fuse(GameObject g) { return Step(g, "Blocks of one colour that touch fuse.", "Tap the fused pair to clear it", new[] { 2, 1, 1 }, new int[0], 20, 1); }
	static TutorialScript Paint(GameObject g) { return Step(g, "An empty block takes the next colour on the right.", "Colour the blocks from the bottom up, then clear them all", new int[0], new[] { 1, 1, 2, 2 }, 40, 0); }
	static TutorialScript Chain(GameObject g) { return Step(g, "Blocks above a cleared group fall; a new match keeps the chain.", "Clear the middle pair, then the outer pair", new[] { 1, 2, 2, 1 }, new int[0], 60, 0); }

	static TutorialManager Tutorials()
	{
		TutorialManager tm = Obj<TutorialManager>("TutorialManager");
		tm.sets = new[] {
			TutSet(tm, "First steps", g => new[] { Fuse(g), Paint(g), Chain(g) }),
			TutSet(tm, "Colours", g => new[] { Paint(g), Step(g, "Four or more in a group make a Massive.", "Make a Massive", new int[0], new[] { 3, 3, 3, 3 }, 0, 0) }),
			TutSet(tm, "Combos", g => new[] { Chain(g), Step(g, "Each clear in a chain scores more.", "Reach a 4x combo", new[] { 1, 2, 3, 4, 4, 3, 2, 1 }, new int[0], 200, 0) }) };
		tm.sets[1].scripts[1].minM = 1;
		tm.sets[2].scripts[1].min4x = 1;
		return tm;
	}

	static void BuildMenuTutorial()
	{
		Camera0();
		Text("Title", null, 0, 480, "tutorials and more");
		string[] items = { "Colours", "Combos", "Practice", "Puzzle 1", "Puzzle 2", "Puzzle 3", "Survival 1", "Survival 2", "Survival 3", "Survival 4", "Survival 5" };
		float[] numbers = { 3.1f, 3.2f, 5.1f, 2.1f, 2.2f, 2.3f, 4.1f, 4.2f, 4.3f, 4.4f, 4.5f };
		for (int i = 0; i < items.Length; i++)
		{
			MenuButton b = Button(items[i], null, i < 3 ? -160 : 160, i < 3 ? 300 - 100 * i : 380 - 90 * (i - 3), "", null, "Game");
			b.prefOnPressName = "GameNumber";
			b.prefOnPressValue = numbers[i];
		}
		Button("Tutorial Movie", null, -160, 0).showTutorialMovie1 = true;
		Button("Gameplay Movie", null, -160, -100).showGameplayMovie1 = true;
		Button("Back", null, 0, -480, "", null, "Menu Main");
	}

	// ---- results ----

	static void BuildArcadeResults()
	{
		Camera0();
		GameObject go = Obj("Results");
		PostGameManager p = Add<PostGameManager>(go);
		p.labelSpeedClass = Text("SpeedClass", go, 0, 480);
		p.scoreText = Text("Score", go, 0, 400);
		p.stars = Obj<StarScore>("Stars", go, 0, 320);
		p.stars.animateStarIntro = true;
		p.stars.prefIDString = "PostGameStarScore";
		for (int i = 0; i < 3; i++)
		{
			Set(p.stars, "emptyStar" + i, Text("Star" + (i + 1), p.stars.gameObject, -80 + 80 * i, 0, "o").gameObject);
			Set(p.stars, "fullStar" + i, Text("Star" + (i + 1), p.stars.gameObject, -80 + 80 * i, 0, "*").gameObject);
		}
		string[] rows = { "SM Super Massives", "M Massives", "AC All Clears", "5X 5x Combos", "4x 4x Combos" };
		for (int i = 0; i < rows.Length; i++)
		{
			string key = rows[i].Substring(0, rows[i].IndexOf(' '));
			GameObject holder = Hidden(Text(rows[i].Substring(key.Length + 1), go, -100, 220 - 50 * i, rows[i].Substring(key.Length + 1)).gameObject);
			Set(p, "holder" + key.ToUpper(), holder);
			Set(p, "label" + key, Text(key + " count", holder, 250, 0));
		}
		p.featCountHolder = Hidden(Obj("Details", go));
		p.featsText = Text("Feats", p.featCountHolder, -150, -120);
		p.statsText = Text("Stats", p.featCountHolder, 150, -120);
		p.skipIntroButton = Button("Skip", go, 0, -450, "SkipAnim", go).gameObject;
		p.buttonsHolder = Obj("Buttons", go);
		Button("Retry", p.buttonsHolder, -150, -450, "RetryPressed", go);
		Button("Exit", p.buttonsHolder, 150, -450, "ExitPressed", go);
		ShareButtons(p.buttonsHolder);
	}

	static void ResultButtons()
	{
		Add<AlertTrigger>(Obj("Alerts"));
		Button("Retry", null, -150, -450, "", null, "Game");
		Button("Exit", null, 150, -450, "", null, "Menu Tutorial");
	}

	static void BuildPuzzleResults()
	{
		Camera0();
		Text("Title", null, 0, 480, "puzzle results");
		GameOverArcade score = Obj<GameOverArcade>("Result");
		score.scorePref = "LastScore";
		score.scoreText = Text("Score", score.gameObject, 0, 400);
		StarSet stars = Obj<StarSet>("Stars", null, 0, 320);
		Add<PrefStars>(stars.gameObject).prefNameFloat = "PostGameStarScore";
		for (int i = 1; i <= 3; i++)
		{
			Star star = Obj<Star>("Star" + i, stars.gameObject, -160 + 80 * i, 0);
			foreach (string part in new[] { "empty", "half", "full" })
				Set(star, part + "Sprite", Obj<exSprite>("Star" + i + " " + part, star.gameObject));
			Set(stars, "star" + i, star);
		}
		PostGameSummary summary = Obj<PostGameSummary>("Summary");
		summary.featsText = Obj<exSpriteFont>("Feats", summary.gameObject, -150, 100);
		summary.advStatsText = Obj<exSpriteFont>("Stats", summary.gameObject, 150, 100);
		ResultButtons();
	}

	static void BuildEndlessResults()
	{
		Camera0();
		Text("Title", null, 0, 480, "survival results");
		string[] lines = { "Level|PostGameLevelString|level ", "Time|PostGameSurvivalTime|seconds: ", "Score|PostGameSurvivalScore|score: ", "Best|BestSurvivalScore|best: " };
		for (int i = 0; i < lines.Length; i++)
		{
			string[] l = lines[i].Split('|');
			PrefText t = Add<PrefText>(Text(l[0], null, 0, 380 - 80 * i).gameObject);
			t.prefix = l[2];
			if (i == 0) t.prefNameString = l[1]; else t.prefNameInt = l[1];
		}
		ResultButtons();
	}
}
