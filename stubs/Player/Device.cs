// The player's screen and finger: lists what shows (texts and sprites with their screen positions)
// and turns taps and drags into the device input of the coming frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Device
{
	public static void Tap(float x, float y)
	{
		Input.QueuePointer(x, y, true);
		Input.QueuePointer(x, y, false);
		Host.Frame();
		Host.Frame();
	}

	/// <summary>Taps the centre of the named active object's collider.</summary>
	public static bool Tap(string name)
	{
		Camera cam = Camera.main;
		GameObject go = Host.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name && g.GetComponent(typeof(Collider)) != null);
		if (go == null || cam == null) return false;
		Vector3 s = cam.WorldToScreenPoint(((Collider)go.GetComponent(typeof(Collider))).WorldBounds().center);
		Tap(s.x, s.y);
		return true;
	}

	public static void Drag(float x1, float y1, float x2, float y2)
	{
		const int steps = 10;
		for (int i = 0; i <= steps; i++) Input.QueuePointer(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, true);
		Input.QueuePointer(x2, y2, false);
		for (int i = 0; i <= steps + 1; i++) Host.Frame();
	}

	public static string Text(GameObject go)
	{
		TextMesh t = (TextMesh)go.GetComponent(typeof(TextMesh));
		if (t != null && !string.IsNullOrEmpty(t.text)) return t.text;
		exSpriteFont f = (exSpriteFont)go.GetComponent(typeof(exSpriteFont));
		return f != null && !string.IsNullOrEmpty(f.text) ? f.text : null;
	}

	static bool Shows(GameObject go)
	{
		Renderer r = (Renderer)go.GetComponent(typeof(Renderer));
		if (r != null && !r.enabled) return false;
		if (Text(go) != null) return true;
		SpriteRenderer s = r as SpriteRenderer;
		return (s != null && s.sprite != null) || (go.GetComponent(typeof(exSprite)) is Behaviour e && e.enabled);
	}

	/// <summary>The atlas frame an exSprite shows, when not the first (blocks: 1 single, 2 fused, 3 dead).</summary>
	static string Frame(exSprite s)
	{
		int i = (int)typeof(exSprite).GetField("index", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(s);
		return i > 0 ? " frame " + i : "";
	}

	/// <summary>The screen's stand-in: the scene's name, then each active object showing text or a
	/// sprite, with its name and screen position, and what OnGUI drew.</summary>
	public static string Look()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene: " + Host.loadedLevel);
		Camera cam = Camera.main;
		foreach (GameObject go in Host.objects.ToArray())
		{
			if (go.destroyed || !go.activeInHierarchy || !Shows(go)) continue;
			Vector3 p = cam == null ? go.transform.position : cam.WorldToScreenPoint(go.transform.position);
			if (p.x < -100 || p.x > UnityEngine.Screen.width + 100 || p.y < -100 || p.y > UnityEngine.Screen.height + 100) continue;
			string text = Text(go);
			SpriteRenderer sr = (SpriteRenderer)go.GetComponent(typeof(SpriteRenderer));
			exSprite sprite = (exSprite)go.GetComponent(typeof(exSprite));
			Color32 c = sprite != null ? sprite.color : new Color();
			sb.AppendLine("  " + go.name + " at (" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")" + (text != null ? ": \"" + text.Replace("\n", "\\n") + "\"" : "")
				+ (text == null && sr != null && sr.sprite != null && sr.sprite.name != "" ? " [" + sr.sprite.name + "]" : "")
				+ (sprite != null ? " #" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + Frame(sprite) : ""));
		}
		foreach (KeyValuePair<Rect, string> g in GUI.shown)
			sb.AppendLine("  gui at (" + g.Key.x + ", " + (UnityEngine.Screen.height - g.Key.y) + "): " + g.Value);
		return sb.ToString();
	}
}
