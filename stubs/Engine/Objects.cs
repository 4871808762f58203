// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with destroyed-is-null objects, the hierarchy, the component lifecycle,
// SendMessage, Invoke, coroutines and Instantiate. The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's core object model. Object's comparisons and bool conversion treat a
	/// destroyed object as null, and Destroy only records the object and its due time in
	/// Host.pendingDestroys. Each GameObject keeps a component list whose first entry is the
	/// Transform its constructor adds. Transforms link parent and children, and activeInHierarchy,
	/// component lookups and Instantiate all walk these links. Instantiate copies the tree with
	/// CopyTree and keeps an original-to-copy map. CopyFields then copies field values, pointing
	/// any reference found in the map at its copy, and the finished copy goes to Host.Wake.
	/// SetActive, AddComponent and Behaviour.enabled pass lifecycle changes on to Host.Wake,
	/// Host.Sleep or Host.Disable.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Cube }

	public class Object
	{
		internal bool destroyed;
		internal string name = "";

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Host.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			// A child object, or a component on one, marks its whole root tree to be kept here.
			// Unity keeps only root objects and warns when given a child.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			System.Array typed = System.Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[])typed;
		}

		public static Object Instantiate(Object original) { return Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, new KeyValuePair<Vector3, Quaternion>(position, rotation));
		}

		static Object Clone(Object original, KeyValuePair<Vector3, Quaternion>? place)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (place.HasValue)
			{
				copy.transform.localPosition = place.Value.Key;
				copy.transform.localRotation = place.Value.Value;
			}
			Host.Wake(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			copy.activeSelf = source.activeSelf;
			Transform t = copy.transform, s = source.transform;
			map[s] = t;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in s.children.ToArray()) CopyTree(child.gameObject, t, map);
			return copy;
		}

		// Copies what Unity would serialise: a script's public and [SerializeField] fields, remapping
		// references into the cloned tree; engine and plugin state (enabled, sprites, text, colours,
		// sizes) comes along too.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engine = type.Assembly.GetName().Name != "Game";
					if (f.Name == "go" || f.Name == "destroyed" || f.Name.StartsWith("lifecycle")) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
					object value;
					if (TryCopy(f.GetValue(from), f.FieldType, map, out value)) f.SetValue(to, value);
				}
			}
		}

		static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object result)
		{
			result = value;
			if (value == null) return true;
			Type vt = value.GetType();
			// Each clone gets a new Material that holds only the colour. Unity's Instantiate
			// instead leaves the clone sharing the original's material.
			if (value is Material) { result = new Material { color = ((Material)value).color }; return true; }
			if (value is Object)
			{
				Object mapped;
				if (map.TryGetValue((Object)value, out mapped)) result = mapped;
				return true;
			}
			if (vt.IsPrimitive || vt.IsEnum || value is string || (vt.IsValueType && vt.Namespace == "UnityEngine")) return true;
			if (vt.IsArray)
			{
				System.Array a = (System.Array)value;
				System.Array n = System.Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (TryCopy(a.GetValue(i), vt.GetElementType(), map, out e)) n.SetValue(e, i);
				}
				result = n;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)value)
				{
					object e;
					if (TryCopy(item, vt.GetGenericArguments()[0], map, out e)) n.Add(e);
				}
				result = n;
				return true;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false) && vt.Namespace == null && !vt.IsValueType)
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				foreach (FieldInfo f in AllFields(vt))
				{
					object e;
					if (TryCopy(f.GetValue(value), f.FieldType, map, out e)) f.SetValue(n, e);
				}
				result = n;
				return true;
			}
			return vt.IsValueType;
		}

		static IEnumerable<FieldInfo> AllFields(Type t)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	internal class SerializeField : Attribute { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keep;
		internal bool asset;

		/// <summary>
		/// This constructor is internal, while Unity's GameObject(string) is public. It also adds
		/// the object to Host.objects, which FindObjectsOfType walks.
		/// </summary>
		internal GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		internal bool IsAsset { get { return transform.root.gameObject.asset; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Host.Wake(this);
			if (was && !activeInHierarchy) Host.Sleep(this);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent(typeof(MeshFilter));
			go.AddComponent(typeof(Renderer));
			go.AddComponent(typeof(BoxCollider));
			return go;
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Host.SerializedDefaults(c);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Host.Wake(this);
			return c;
		}
		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (type == null) { Debug.LogError("AddComponent: no class named " + className); return null; }
			return AddComponent(type);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (destroyed || (!includeInactive && !activeInHierarchy)) return;
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Collect(type, includeInactive, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || c.destroyed) continue;
					MethodInfo m = Host.FindMethod(b.GetType(), methodName);
					if (m == null) continue;
					received = true;
					Host.Call(b, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public bool active { get { return go.active; } set { go.active = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return (T)go.GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
		public Component[] GetComponentsInChildren(Type t) { return go.GetComponentsInChildren(t); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		internal Transform root { get { return parentT == null ? this : parentT.root; } }
		internal Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentT == null ? new Vector3(1, 1, 1) : parentT.lossyScale;
				return new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z);
			}
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = wp; rotation = wr;
				Vector3 p = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				ls = new Vector3(Div(ws.x, p.x), Div(ws.y, p.y), Div(ws.z, p.z));
			}
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		internal Vector3 LocalToParent(Vector3 p) { return lp + lr * new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z); }
		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = LocalToParent(p);
			return parentT == null ? q : parentT.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 q = parentT == null ? position : parentT.InverseTransformPoint(position);
			q = lr.Inverse() * (q - lp);
			return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
		}

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : parentT.rotation.Inverse() * value; }
		}
		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = FromTo(Vector3.right, value); }
		}
		static Quaternion FromTo(Vector3 a, Vector3 b)
		{
			float m = b.magnitude;
			if (m < 1e-6f) return Quaternion.identity;
			b = b * (1 / m);
			Vector3 axis = new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z;
			if (axis.magnitude < 1e-6f) return dot > 0 ? Quaternion.identity : Quaternion.AngleAxis(180, new Vector3(0, 0, 1));
			return Quaternion.AngleAxis((float)(Math.Acos(Mathf.Clamp(dot, -1, 1)) * 180 / Math.PI), axis);
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			lr = lr * Quaternion.AngleAxis(angle * 180 / Mathf.PI, axis);
		}
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true;
		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf == value) return;
				enabledSelf = value;
				if (go != null && go.activeInHierarchy) { if (value) Host.Wake(go); else Host.Disable(this); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool lifecycleAwoken, lifecycleEnabled, lifecycleStarted;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { target = this, method = methodName, at = Time.time + time }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeAt;
		internal bool endOfFrame, done;
		internal Coroutine waitFor;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
