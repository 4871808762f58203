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
		Host.RegisterScene("Game", Camera0);
		Host.RegisterScene("Menu Progress Intro", Camera0);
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

	static void BuildStartup()
	{
		Camera0();
		Obj<StartupManager>("StartupManager");
		GameObject messenger = Obj("Messenger");
		Add<Messenger>(messenger);
		Add<GlobalManager>(messenger);
	}
}
