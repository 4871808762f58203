// Stand-in for the Unity engine's services: Time, Application and level loads, PlayerPrefs kept in
// a file, Resources, Debug, Screen, Input fed by the player, GUI buttons and labels, Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Replaces Unity's services with fixed or recorded values. Level loads only set
	/// Host.pendingLevel. PlayerPrefs reads its tab-separated file once, on first use, and rewrites
	/// it on every change. Input hands out one queued pointer state and one queued key per frame,
	/// from BeginFrame until EndFrame. GUI.BeginFrame reads Input's touches, so Input.BeginFrame
	/// has to run first in each frame.
	/// </summary>
	public static class Time
	{
		static float scale = 1;
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame lasts a fixed sixtieth of a second times timeScale here. Unity measures the
		/// real time each frame took.
		/// </summary>
		public static float deltaTime { get { return scale / 60f; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		bool activate = true;
		public bool allowSceneActivation
		{
			get { return activate; }
			set
			{
				activate = value;
				// Held back, the level waits: it is built only once activation is allowed.
				if (level != null) Host.pendingLevel = value ? level : Host.pendingLevel == level ? null : Host.pendingLevel;
			}
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		/// <summary>
		/// This stub always reports a local-network connection, whereas Unity reports the device's
		/// actual state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void LoadLevel(string name)
		{
			if (!Host.scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			Host.pendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation { level = levelName };
			if (!Host.scenes.ContainsKey(levelName)) { Debug.LogError("Level '" + levelName + "' couldn't be loaded because it has not been added to the build settings."); op.level = null; }
			else Host.pendingLevel = levelName;
			return op;
		}

		/// <summary>
		/// This only logs the address; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
	}

	public enum FullScreenMovieControlMode { Full }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("[movie] " + path);
			return true;
		}
	}

	public static class Debug
	{
		internal static Action<string> output = Console.WriteLine;
		public static void Log(object message) { output(message == null ? "Null" : message.ToString()); }
		internal static void LogError(object message) { Host.errors.Add(message.ToString()); output("[error] " + message); }
	}

	/// <summary>Kept in the file that the environment variable GAME_PREFS names (by default
	/// ~/.colorblocks/prefs.txt), written on every change, so progress survives between runs.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path;

		internal static void Use(string file)
		{
			path = file;
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") values[key] = int.Parse(v);
				else if (p[0] == "f") values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					string file = Environment.GetEnvironmentVariable("GAME_PREFS");
					if (string.IsNullOrEmpty(file))
						file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".colorblocks", "prefs.txt");
					Use(file);
				}
				return values;
			}
		}

		static void Save()
		{
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllLines(path, values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

		/// <summary>What the player registered under the path; missing art gets a blank placeholder.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (registry.TryGetValue(path, out o) && systemTypeInstance.IsInstanceOfType(o)) return o;
			if (systemTypeInstance == typeof(Sprite) || systemTypeInstance == typeof(Texture2D))
			{
				o = systemTypeInstance == typeof(Sprite) ? (Object)new Sprite() : new Texture2D(1, 1, TextureFormat.RGB24, false);
				o.name = path;
				registry[path] = o;
				return o;
			}
			return null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 640 by 1136 here, where Unity reports the real display.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		internal Vector2 pos;
		internal TouchPhase ph;
		public Vector2 position { get { return pos; } }
		public TouchPhase phase { get { return ph; } }
	}

	/// <summary>The device's stand-in: the player queues touches, mouse and keys for the coming frame.</summary>
	public static class Input
	{
		class Pointer { public Vector3 at; public bool down; }
		static readonly Queue<Pointer> queued = new Queue<Pointer>();
		static readonly Queue<string> queuedKeys = new Queue<string>();
		static Vector3 mouse;
		static bool held, pressed, released;
		static readonly HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		static Touch[] current = new Touch[0];
		static GameObject mouseTarget;

		internal static void Reset()
		{
			queued.Clear(); queuedKeys.Clear(); held = pressed = released = false;
			keysDown.Clear(); keysUp.Clear(); current = new Touch[0]; mouseTarget = null;
		}

		/// <summary>Queues a pointer state for one frame: pressed (or moved while pressed) at a point, or released.</summary>
		internal static void QueuePointer(float x, float y, bool down) { queued.Enqueue(new Pointer { at = new Vector3(x, y, 0), down = down }); }
		internal static void QueueKey(string name) { queuedKeys.Enqueue(name); }

		internal static void BeginFrame()
		{
			pressed = released = false;
			current = new Touch[0];
			if (queued.Count > 0)
			{
				Pointer p = queued.Dequeue();
				TouchPhase phase = p.down ? (held ? TouchPhase.Moved : TouchPhase.Began) : TouchPhase.Ended;
				if (p.down || held)
				{
					pressed = p.down && !held;
					released = !p.down;
					held = p.down;
					mouse = p.at;
					current = new[] { new Touch { pos = mouse, ph = phase } };
				}
			}
			else if (held) current = new[] { new Touch { pos = mouse, ph = TouchPhase.Stationary } };
			if (queuedKeys.Count > 0) { string k = queuedKeys.Dequeue(); keysDown.Add(k); keysUp.Add(k); }
		}

		internal static void EndFrame() { keysDown.Clear(); keysUp.Clear(); }

		/// <summary>OnMouseDown / OnMouseDrag / OnMouseUp to the object whose collider is under the pointer.</summary>
		internal static void SendMouseEvents()
		{
			if (pressed)
			{
				Camera cam = Camera.main;
				RaycastHit hit;
				mouseTarget = cam != null && Physics.Raycast(cam.ScreenPointToRay(mouse), out hit, float.MaxValue) ? hit.collider.gameObject : null;
				if (mouseTarget) mouseTarget.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			else if (held && mouseTarget) mouseTarget.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
			if (released && mouseTarget)
			{
				mouseTarget.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				mouseTarget = null;
			}
		}

		public static Touch[] touches { get { return current; } }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
		/// <summary>
		/// Named buttons and axes always read as unpressed and zero in this stub, unlike Unity's
		/// input manager.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0; }
	}

	public class GUIStyle { public bool wordWrap { get; set; } }
	public class GUISkin
	{
		readonly GUIStyle b = new GUIStyle(), l = new GUIStyle();
		public GUIStyle button { get { return b; } }
		public GUIStyle label { get { return l; } }
	}

	/// <summary>Immediate-mode GUI: a button is true when this frame's click falls in its rect; each
	/// label and button records its text for the screen listing.</summary>
	public static class GUI
	{
		static GUISkin s = new GUISkin();
		internal static readonly List<KeyValuePair<Rect, string>> shown = new List<KeyValuePair<Rect, string>>();
		static Vector2? click;
		public static GUISkin skin { get { return s; } set { s = value; } }
		internal static void Reset() { shown.Clear(); click = null; }
		internal static void BeginFrame()
		{
			shown.Clear();
			click = Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began
				? (Vector2?)new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) : null;
		}
		public static bool Button(Rect position, string text)
		{
			shown.Add(new KeyValuePair<Rect, string>(position, "[" + text + "]"));
			// This is true in the frame a touch begins inside the rect. Unity's GUI.Button reports
			// a click only when the press is released over the button.
			return click.HasValue && position.Contains(click.Value);
		}
		public static void Label(Rect position, string text) { shown.Add(new KeyValuePair<Rect, string>(position, text)); }
	}
}
