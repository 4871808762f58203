// Stand-in for the Unity engine's player loop: the scene registry and level loads, the component
// lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnGUI), coroutines, Invoke, deferred
// Destroy, and frames of 1/60 s of game time. The player program and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Host
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static string pendingLevel;
		internal static string loadedLevel = "";
		internal static readonly List<string> errors = new List<string>();
		static int building;

		/// <summary>Clears every object and timer and the engine's clock: a fresh process.</summary>
		internal static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); pendingDestroys.Clear(); invokes.Clear(); coroutines.Clear();
			pendingLevel = null; loadedLevel = ""; building = 0;
			Time.time = 0; Time.timeScale = 1; errors.Clear();
			Input.Reset(); Resources.registry.Clear(); GUI.Reset();
		}

		internal static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		/// <summary>Builds an object tree that stays out of the scene: a prefab or a Resources asset.</summary>
		internal static GameObject Asset(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			foreach (Component c in go.GetComponentsInChildren(typeof(Transform), true)) objects.Remove(c.gameObject);
			return go;
		}

		/// <summary>Loads a registered scene now, as the end of a frame does after LoadLevel.</summary>
		internal static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parentT == null && !go.keep) DestroyNow(go);
			loadedLevel = name;
			Debug.Log("[scene] " + name);
			List<GameObject> before = objects.ToList();
			building++;
			try { build(); }
			finally { building--; }
			foreach (GameObject go in objects.ToArray())
				if (!before.Contains(go) && go.transform.parentT == null && !go.destroyed) Wake(go);
			int index = sceneOrder.IndexOf(name);
			foreach (GameObject go in objects.ToArray())
				if (before.Contains(go) && go.transform.parentT == null) Broadcast(go, "OnLevelWasLoaded", index);
		}

		static void Broadcast(GameObject go, string method, object value)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				MethodInfo m = b == null ? null : FindMethod(b.GetType(), method);
				if (m != null && !b.destroyed) Call(b, m, value);
			}
			foreach (Transform t in go.transform.children.ToArray()) Broadcast(t.gameObject, method, value);
		}

		/// <summary>As Unity's serializer leaves a script's fields: no null string, array, list or
		/// serializable class among its public and [SerializeField] fields.</summary>
		internal static void SerializedDefaults(object o)
		{
			if (o.GetType().Assembly == typeof(Host).Assembly) return;
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray) f.SetValue(o, System.Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.Namespace == null && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
						f.SetValue(o, Activator.CreateInstance(ft));
				}
		}

		/// <summary>Awake and OnEnable for each component of an active tree that has not had them.</summary>
		internal static void Wake(GameObject go)
		{
			if (building > 0 || go.destroyed || !go.activeInHierarchy || go.IsAsset) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (!b.lifecycleAwoken) { b.lifecycleAwoken = true; Message(b, "Awake"); }
				if (b.enabledSelf && !b.lifecycleEnabled && go.activeInHierarchy && !b.destroyed) { b.lifecycleEnabled = true; Message(b, "OnEnable"); }
			}
			foreach (Transform t in go.transform.children.ToArray()) Wake(t.gameObject);
		}

		internal static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Disable((MonoBehaviour)c);
			foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) Sleep(t.gameObject);
		}

		internal static void Disable(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null) return;
			coroutines.RemoveAll(c => c.owner == m);
			if (m.lifecycleEnabled) { m.lifecycleEnabled = false; Message(m, "OnDisable"); }
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabledSelf && b.go.activeInHierarchy && !b.go.IsAsset;
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo found;
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			if (!methods.TryGetValue(key, out found)) methods[key] = found = LookUp(type, name);
			return found;
		}

		static MethodInfo LookUp(Type type, string name)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) return m;
			}
			return null;
		}

		static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null) Call(b, m, null);
		}

		internal static void Call(MonoBehaviour b, MethodInfo m, object value)
		{
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, pt);
				args = new object[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e)
			{
				// As in Unity, a script's exception is logged and the frame goes on.
				Exception inner = e.InnerException;
				while (inner is TargetInvocationException && inner.InnerException != null) inner = inner.InnerException;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
				return;
			}
			if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				if (!e.MoveNext()) { c.stack.Pop(); continue; }
				object y = e.Current;
				// A yielded AsyncOperation is not waited on here, so the coroutine goes on the
				// next frame, whereas Unity resumes it only once the operation is done.
				if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) c.endOfFrame = true;
				else if (y is Coroutine) c.waitFor = (Coroutine)y;
				else if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				else if (y is AsyncOperation) c.waitFor = null;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.done || c.endOfFrame != endOfFrame) return false;
			if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; coroutines.Remove(c); return false; }
			if (c.waitFor != null && !c.waitFor.done) return false;
			return Time.time >= c.resumeAt;
		}

		static void Run(Func<MonoBehaviour, bool> pick, string method)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && Live(b) && pick(b)) Message(b, method);
				}
		}

		/// <summary>One frame: input, Start, Update, Invoke, coroutines, LateUpdate, OnGUI, the end
		/// of frame, destroys, then a pending level load.</summary>
		internal static void Frame()
		{
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			Input.SendMouseEvents();
			Run(b => { if (b.lifecycleStarted) return false; b.lifecycleStarted = true; return true; }, "Start");
			Run(b => b.lifecycleStarted, "Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (Time.time < i.at) continue;
				invokes.Remove(i);
				if (i.target && i.target.go.activeInHierarchy) Message(i.target, i.method);
			}
			foreach (Coroutine c in coroutines.ToArray()) if (Ready(c, false)) { c.waitFor = null; Step(c); }
			Run(b => b.lifecycleStarted, "LateUpdate");
			SendVisibility();
			GUI.BeginFrame();
			// OnGUI runs once per frame here; Unity calls it again for each GUI event, such as
			// layout and repaint.
			Run(b => b.lifecycleStarted, "OnGUI");
			foreach (Coroutine c in coroutines.ToArray()) if (Ready(c, true)) { c.endOfFrame = false; Step(c); }
			foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				pendingDestroys.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		/// <summary>OnBecameVisible to each object whose enabled renderer has come into the camera's view.</summary>
		static void SendVisibility()
		{
			Camera cam = Camera.main;
			foreach (GameObject go in objects.ToArray())
			{
				Renderer r = go.destroyed ? null : go.renderer;
				if (r == null) continue;
				bool seen = false;
				if (cam != null && r.enabled && go.activeInHierarchy)
				{
					Vector3 mn = cam.WorldToScreenPoint(r.bounds.min), mx = cam.WorldToScreenPoint(r.bounds.max);
					seen = mn.x <= Screen.width && mx.x >= 0 && mn.y <= Screen.height && mx.y >= 0;
				}
				// Only OnBecameVisible is sent here, judged against Camera.main alone; Unity also
				// sends OnBecameInvisible and counts every camera that renders the object.
				if (seen && !r.visible) go.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
				r.visible = seen;
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				if (go.activeInHierarchy) Sleep(go);
				foreach (Component c in go.components.ToArray()) Destroyed(c);
				go.destroyed = true;
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Component comp = o as Component;
			if (comp == null) { o.destroyed = true; return; }
			// Destroying a Transform is silently ignored here, where Unity refuses and logs an
			// error.
			if (comp is Transform) return;
			if (comp is Behaviour) Disable((Behaviour)comp);
			Destroyed(comp);
			comp.gameObject.components.Remove(comp);
		}

		/// <summary>OnDestroy to a behaviour that had its Awake, then the component is gone.</summary>
		static void Destroyed(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.lifecycleAwoken) Message(b, "OnDestroy");
			c.destroyed = true;
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		internal static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60);
			for (int i = 0; i < frames; i++) Frame();
		}

		internal static GameObject Find(string name)
		{
			// Names are matched whole here; Unity's GameObject.Find also takes a path of names
			// separated by '/'.
			return objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
		}
	}
}
