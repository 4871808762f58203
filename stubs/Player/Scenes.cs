// The player's scene builders: one per scene name the game loads, creating only the objects and
// fields that the game's scripts use. Templates are kept out of the scene as prefabs. The tests
// build their scenes with these same builders.
using System;
using UnityEngine;

public static partial class Scenes
{
	public const string Startup = "Startup";

	public static void RegisterAll()
	{
		Host.RegisterScene(Startup, BuildStartup);
		RegisterBackgrounds();
		RegisterStore();
		RegisterFeats();
		RegisterCustomize();
		RegisterDev();
		RegisterGame();
		RegisterMenus();
	}

	// ---- helpers ----

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	public static T Obj<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component
	{
		return Add<T>(Obj(name, parent, x, y));
	}

	public static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		TextMesh t = Obj<TextMesh>(name, parent, x, y);
		t.text = text;
		return t;
	}

	/// <summary>A box collider of the given size, so taps can reach the object.</summary>
	public static GameObject Box(GameObject go, float w, float h)
	{
		Add<BoxCollider>(go).size = new Vector3(w, h, 10);
		return go;
	}

	/// <summary>Marks a tree as a prefab: kept out of the scene, a template to Instantiate.</summary>
	public static GameObject Prefab(GameObject go) { return Host.Asset(go); }

	public static void Camera0() { Obj<Camera>("Main Camera").transform.localPosition = new Vector3(0, 0, -100); }

	// ---- the startup scene ----

	/// <summary>A MenuButton with a collider, sending myMessage to target and/or loading a level.</summary>
	public static MenuButton Button(string name, GameObject parent, float x, float y, string message = "", GameObject target = null, string level = "", float w = 200, float h = 80)
	{
		GameObject go = Box(Obj(name, parent, x, y), w, h);
		Add<TextMesh>(go).text = name;
		MenuButton b = Add<MenuButton>(go);
		Add<InputCombiner>(go);
		b.myMessage = message;
		b.messageTarget = target;
		b.levelToLoad = level;
		return b;
	}

	/// <summary>Brings a button in front of the backdrop it stands on.</summary>
	static void Front(MenuButton b)
	{
		Vector3 p = b.transform.localPosition;
		b.transform.localPosition = new Vector3(p.x, p.y, -1);
	}

	/// <summary>Silent clips under the names the game's code uses.</summary>
	public static AudioClip Clip(string name, float seconds = 1) { return new AudioClip(name, seconds); }

	public static AudioSource Song(GameObject parent, string name, float seconds)
	{
		AudioSource a = Obj<AudioSource>(name, parent);
		a.clip = Clip(name, seconds);
		return a;
	}

	// ---- the startup scene: StartupManager and the managers that live across scenes ----

	public static ModalAlert ModalAlertPrefab()
	{
		// A backdrop behind its OK button stops taps reaching the screen beneath; 400 px taller
		// than the screen, it still spans it while ModalAlert.Start drops the alert from 200 px up.
		GameObject root = Box(Obj("ModalAlert"), 640, 1536);
		ModalAlert alert = Add<ModalAlert>(root);
		alert.header = Text("AlertHeader", root, 0, 120);
		alert.body = Text("AlertBody", root, 0, 40);
		Front(Button("OK", root, 0, -120, "OnOKButton", root));
		// the rank alert's badges (old rank and new rank), hidden until SetRank
		alert.newRankObject = Obj("NewRank", root);
		alert.newRankObject.SetActive(false);
		alert.newRankImage = Obj<RankImageOrTextCurrent>("NewRankImage", alert.newRankObject, 0, -10);
		Add<SpriteRenderer>(alert.newRankImage.gameObject);
		alert.newRankText = Add<RankImageOrTextCurrent>(Text("NewRankName", alert.newRankObject, 0, -60).gameObject);
		alert.oldRankObject = Obj("OldRank", root);
		alert.oldRankObject.SetActive(false);
		alert.oldRankImage = Obj<RankImageOrTextCurrent>("OldRankImage", alert.oldRankObject, 0, -10);
		alert.oldRankImageMesh = Add<SpriteRenderer>(alert.oldRankImage.gameObject);
		alert.oldRankTextMeshA = alert.oldRankTextMeshB = Text("OldRankName", alert.oldRankObject, 0, -60);
		alert.oldRankText = Add<RankImageOrTextCurrent>(alert.oldRankTextMeshA.gameObject);
		Prefab(root);
		return alert;
	}

	static void BuildStartup()
	{
		Camera0();
		Obj<StartupManager>("StartupManager");
		GameObject globals = Obj("Globals");
		Add<DoNotDestroy>(globals);
		Add<Messenger>(Obj("Messenger", globals));
		Add<InterSceneCommunicator>(Obj("InterSceneCommunicator", globals));
		Add<ColorManager>(Obj("ColorManager", globals));
		Add<BlockStyleManager>(Obj("BlockStyleManager", globals)).currentStyle = Add<exSprite>(Hidden(Obj("BlockStyle", globals)));
		// The backgrounds that surviving speeds 3 to 7 unlock, one each (UnlockBGForSpeed).
		Add<BGManager>(Obj("BGManager", globals)).bgLockIDs = new UnityScript.Lang.Array(new object[] { "greenscreen", "robo_girl", "shibuya_classic", "starry_eyes", "cute_panda" });
		Add<AlertManager>(Obj("AlertManager", globals)).modalAlertPrefab = ModalAlertPrefab();
		Add<FeatManager>(Obj("FeatManager", globals));
		GameObject services = Obj("GoogleManager", globals);
		Add<GoogleManagerJS>(services);
		Add<PurchaseManager>(Obj("PurchaseManager", globals));
		Add<AppleStoreKitManager>(Obj("AppleStoreKitManager", globals));
		GameObject sound = Obj("SoundManager", globals);
		Add<AudioSource>(sound);
		SoundManager sm = Add<SoundManager>(sound);
		sm.bgMusicList = new[] { Song(sound, "music_main_theme", 150), Song(sound, "music_eight_2_eight", 140) };
		sm.bgMusicListNames = new[] { "Main Theme", "Eight 2 Eight" };
		sm.bgMusicListPrefs = new[] { "music_main_theme", "music_eight_2_eight" };
		sm.bgMusicListAutoUnlocks = new[] { "music_main_theme" };
		foreach (System.Reflection.FieldInfo f in typeof(SoundManager).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sm, Clip(f.Name));
	}
}
