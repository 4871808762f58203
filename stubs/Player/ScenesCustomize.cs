// The customize screen ("Menu Customize") and the customize panel of the game's pause menu:
// MenuCustomizeManager with its background and colour choosers, buy panel and sound buttons, and a
// second page ("More") with the colour tools: colour set chooser, palette buttons, colour tile,
// colour designer, background preview, and the sound toggles.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterCustomize() { Host.RegisterScene("Menu Customize", BuildCustomize); }

	static void BuildCustomize()
	{
		Camera0();
		GameObject root = Obj("Customize");
		CustomizeUI(root);
		Button("Back", root, 160, -520, level: "Menu Main");
	}

	/// <summary>The panel GameManager.customizeMenu names: built inactive under parent; its Done
	/// button sends HideCustomizeMenu to the game manager's object.</summary>
	public static GameObject CustomizePanel(GameObject parent, GameObject gameManager)
	{
		GameObject panel = Obj("CustomizeMenu", parent);
		panel.SetActive(false);
		CustomizeUI(panel);
		Button("Done", panel, 160, -520, "HideCustomizeMenu", gameManager);
		return panel;
	}

	static MenuButton Self(MenuButton b) { b.messageTarget = b.gameObject; return b; }

	/// <summary>A tappable object that sends message to itself, without a text of its own.</summary>
	static MenuButton Press(GameObject go, float w, float h, string message)
	{
		Box(go, w, h);
		Add<InputCombiner>(go);
		MenuButton b = Add<MenuButton>(go);
		b.myMessage = message;
		return Self(b);
	}

	static PreviewBlockClass[] Blocks(GameObject parent, int n, float x, float y)
	{
		PreviewBlockClass[] blocks = new PreviewBlockClass[n];
		for (int i = 0; i < n; i++)
		{
			blocks[i] = Obj<PreviewBlockClass>("Color" + (i + 1), parent, x + 40 * i, y);
			Add<exSprite>(blocks[i].gameObject);
		}
		return blocks;
	}

	static ThumbChooser Chooser(string name, GameObject parent, GameObject target, string function)
	{
		ThumbChooser c = Obj<ThumbChooser>(name, parent, -310, -100);
		c.selectionFunctionTarget = target;
		c.selectionFunctionName = function;
		c.highlightGraphic = Obj<SpriteRenderer>("Selected", c.gameObject);
		// Unity's Sprite has neither a public constructor nor a settable size. The stub's sprite
		// takes its size directly (130 by 190 here, a little larger than the 120 by 180
		// thumbnails).
		c.highlightGraphic.sprite = new Sprite { name = "selected", size = new Vector2(130, 190) };
		Scroller s = Add<Scroller>(c.gameObject);
		s.minX = -320;
		s.maxX = 320;
		return c;
	}

	static ColorTileDynamic ColorThumb(string name, GameObject parent, float x, float y)
	{
		ColorTileDynamic t = Obj<ColorTileDynamic>(name, parent, x, y);
		Add<SpriteRenderer>(t.gameObject).sprite = new Sprite { name = "color_set", size = new Vector2(110, 110) };
		SpriteRenderer[] b = new SpriteRenderer[4];
		for (int i = 0; i < 4; i++) b[i] = Part("Block" + (i + 1), t.gameObject, i % 2 * 50 - 25, 25 - i / 2 * 50, 48, 48);
		t.block1 = b[0]; t.block2 = b[1]; t.block3 = b[2]; t.block4 = b[3];
		t.buyIcon = Text("BuyIcon", t.gameObject, 0, -70, "Buy").gameObject;
		t.defaultIndicator = Text("Default", t.gameObject, 0, 70, "Default").gameObject;
		return t;
	}

	static void CustomizeUI(GameObject root)
	{
		PageSet pages = Add<PageSet>(root);
		GameObject main = Obj("CustomizeMain", root), more = Obj("CustomizeMore", root);
		pages.pages = new[] { main, more };
		more.SetActive(false);
		ColorSetCurrentPreview current = Obj<ColorSetCurrentPreview>("CurrentColors", root, -230, 500);
		PreviewBlockClass[] c = Blocks(current.gameObject, 4, 0, 0);
		current.c1 = c[0]; current.c2 = c[1]; current.c3 = c[2]; current.c4 = c[3];

		MenuCustomizeManager m = Add<MenuCustomizeManager>(main);
		m.backgroundChooser = Chooser("Backgrounds", main, main, "BackgroundThumbChosen");
		m.colorChooser = Chooser("ColorSets", main, main, "ColorThumbChosen");
		m.backgroundTilePrefab = Obj<BackgroundTile>("BackgroundTile");
		Add<SpriteRenderer>(m.backgroundTilePrefab.gameObject);
		m.backgroundTilePrefab.buyIcon = Text("BuyIcon", m.backgroundTilePrefab.gameObject, 0, -70, "Buy").gameObject;
		Prefab(m.backgroundTilePrefab.gameObject);
		m.colorTilePrefab = ColorThumb("ColorTile", null, 0, 0);
		Prefab(m.colorTilePrefab.gameObject);
		m.miniColorPreview = ColorThumb("MiniColors", main, 230, 60);

		GameObject buttons = m.mainInterface = Obj("MainButtons", main);
		m.toggleChooserButton = Button("Edit Colors", buttons, -160, -250, "ShowColorChooser", main).GetComponent<TextMesh>();
		Button("More", buttons, 160, -250, "SetPage1", root);
		m.sfxButton = Button("Sound Effects", buttons, -160, -340, "SfxButtonPressed", main, w: 280).GetComponent<TextMesh>();
		m.playbackButton = Button("Music", buttons, 160, -340, "PlaybackButtonPressed", main, w: 280).GetComponent<TextMesh>();
		m.songButton = Button("Song", buttons, -160, -430, "SongButtonPressed", main, w: 280).GetComponent<TextMesh>();
		Button("Preview Song", buttons, 160, -430, w: 280).previewSong = true;
		Button("Buy Song", buttons, -160, -520).buySong = true;

		GameObject buy = m.buyInterface = Obj("BuyPanel", main);
		Text("ForSale", buy, 0, -250, "Not bought yet: buy it to keep it");
		Button("Buy This", buy, -160, -340, "BuyThisPressed", main, w: 280);
		Button("Buy Everything", buy, 160, -340, "BuyEverythingPressed", main, w: 280);
		Button("Close", buy, -160, -430, "ClosePurchaseSectionPressed", main);

		m.colorInterface = Obj("ColorButtons", main);
		Button("Reset Colors", m.colorInterface, -160, -250, "ColorResetToDefaultPressed", main, w: 280);
		Button("Done Colors", m.colorInterface, 160, -250, "HideColorChooser", main, w: 280);

		MorePage(more, root);
	}

	static void MorePage(GameObject more, GameObject pages)
	{
		Button("Customize", more, -160, -520, "SetPage0", pages);
		string[] palettes = { "Neon", "Ice", "Candy" };
		for (int i = 0; i < palettes.Length; i++) Palette(palettes[i], palettes[i], more, -200, 420 - 80 * i, 200);

		ColorTile tile = Add<ColorTile>(Self(Button("Marmalade", more, -160, 170, "ApplyColor", w: 280, h: 90)).gameObject);
		tile.prefName = "Marmalade";
		PreviewBlockClass[] b = Blocks(tile.gameObject, 6, -100, -30);
		tile.c1 = b[0]; tile.c2 = b[1]; tile.c3 = b[2]; tile.c4 = b[3]; tile.c5 = b[4]; tile.c6 = b[5];

		BGPreviewThumb preview = Obj<BGPreviewThumb>("BGPreview", more, 200, 380);
		preview.thumbnailSprite = Obj("Thumbnail", preview.gameObject);
		Add<BGChooser>(Self(Button("Restore Background", more, 180, 150, "BGChanged", w: 240, h: 70)).gameObject);

		ColorSetChooser sets = Obj<ColorSetChooser>("ColorSetChooser", more, -250, 50);
		sets.buttonHolder = Obj("SetButtons", sets.gameObject).transform;
		// The strip drags (within ArrangeButtons' limits) on a surface behind the set buttons.
		sets.swipeTile = Add<SwipeTiles>(sets.gameObject);
		sets.swipeTile.snapEnabled = false;
		sets.swipeTile.useXConstraints = true;
		sets.swipeTile.tileHolder = sets.buttonHolder;
		BoxCollider surface = Add<BoxCollider>(sets.gameObject);
		surface.center = new Vector3(80, -100, 6);
		surface.size = new Vector3(400, 400, 10);
		sets.swipeNote = Text("SwipeNote", sets.gameObject, 200, 0, "Swipe for more sets").gameObject;
		sets.everythingPref = "iapEverything";
		sets.cSetDefault = Sets("Ice", "Mute");
		sets.cSet1 = Sets("Tancolor", "Candy", "Lesscandy");
		sets.cSet2 = Sets("Neon", "Italian", "Spaceship");
		GameObject setButton = Obj("ColorSetButton");
		sets.colorButtonPrefab = Add<ColorSetButton>(setButton);
		sets.colorButtonPrefab.label = Add<exSpriteFont>(setButton);
		b = Blocks(setButton, 4, -60, -40);
		sets.colorButtonPrefab.c1 = b[0]; sets.colorButtonPrefab.c2 = b[1]; sets.colorButtonPrefab.c3 = b[2]; sets.colorButtonPrefab.c4 = b[3];
		Press(setButton, 130, 150, "ApplyColor");
		Prefab(setButton);

		ColorDesigner d = Obj<ColorDesigner>("ColorDesigner", more, 0, -270);
		SpriteRenderer[] blocks = new SpriteRenderer[4];
		for (int i = 0; i < 4; i++)
			blocks[i] = Add<SpriteRenderer>(Button("Block " + i, d.gameObject, -225 + 150 * i, 0, "Block" + i + "Selected", d.gameObject, w: 120, h: 60).gameObject);
		d.block0 = blocks[0]; d.block1 = blocks[1]; d.block2 = blocks[2]; d.block3 = blocks[3];
		string[] channels = { "Red", "Green", "Blue" };
		MenuButton[] up = new MenuButton[3], down = new MenuButton[3];
		TextMesh[] value = new TextMesh[3];
		for (int i = 0; i < 3; i++)
		{
			up[i] = Button(channels[i] + "+", d.gameObject, -245 + 200 * i, -70, channels[i] + "UpPressed", d.gameObject, w: 80, h: 50);
			down[i] = Button(channels[i] + "-", d.gameObject, -155 + 200 * i, -70, channels[i] + "DownPressed", d.gameObject, w: 80, h: 50);
			value[i] = Text(channels[i] + "Value", d.gameObject, -200 + 200 * i, -120);
		}
		d.redUpButton = up[0]; d.redDownButton = down[0]; d.redText = value[0];
		d.greenUpButton = up[1]; d.greenDownButton = down[1]; d.greenText = value[1];
		d.blueUpButton = up[2]; d.blueDownButton = down[2]; d.blueText = value[2];
		Button("Load Current", more, 160, 40, "LoadCurrentColors", d.gameObject, w: 240, h: 70);
		Palette("Use Designed", "Test", more, 160, -50, 240);

		Toggle("Sound Toggle", more, -160, -445, "PrefSFXEnabled", "Sound Effects");
	}

	/// <summary>ColorManager's palettes of these names, each labelled with its name.</summary>
	static ColorSet[] Sets(params string[] names)
	{
		ColorManager cm = UnityEngine.Object.FindObjectOfType<ColorManager>();
		ColorSet[] sets = new ColorSet[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			sets[i] = cm.GetColorsByName(names[i]);
			sets[i].displayName = names[i];
		}
		return sets;
	}

	/// <summary>A button that sends Apply to a MenuColorButton on its child (MenuButton has an Apply of
	/// its own).</summary>
	static void Palette(string name, string colorName, GameObject parent, float x, float y, float w)
	{
		MenuButton b = Button(name, parent, x, y, "Apply", w: w, h: 70);
		b.messageTarget = Obj<MenuColorButton>(name + " Palette", b.gameObject).gameObject;
		b.messageTarget.GetComponent<MenuColorButton>().colorName = colorName;
	}

	/// <summary>A PrefOnOff switch: each press flips the pref, relabels, and tells the SoundManager.</summary>
	static void Toggle(string name, GameObject parent, float x, float y, string pref, string label)
	{
		GameObject go = Obj(name, parent, x, y);
		PrefOnOff p = Add<PrefOnOff>(go);
		p.label = Add<exSpriteFont>(go);
		p.prefName = pref;
		p.labelText = label;
		p.messageUpdateType = "sound";
		Press(go, 280, 50, "OnPressed");
	}
}
