// Stand-in for the UnityScript runtime that Unity shipped with converted scripts: Boo.Lang.Hash,
// Boo.Lang.Runtime.RuntimeServices, and UnityScript.Lang's Array, Extensions and
// UnityRuntimeServices, with only the members the game's files call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang
{
	/// <summary>
	/// Supplies UnityScript runtime helpers on plain .NET. Equality sends Unity objects through
	/// their destroyed-aware == operator. Coercion and string concatenation use invariant-culture
	/// conversion. Array pads itself with nulls when its length, or an index past its end, is set.
	/// </summary>
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object) return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			return Equals(lhs, rhs);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		public static string op_Addition(string lhs, object rhs) { return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture); }
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic, growable array (a CollectionBase, as Unity's was).</summary>
	public class Array : CollectionBase
	{
		ArrayList items { get { return InnerList; } }

		public Array() { }
		public Array(int capacity) { for (int i = 0; i < capacity; i++) items.Add(null); }
		public Array(params object[] items) { this.items.AddRange(items); }
		public Array(IEnumerable collection)
		{
			if (collection is string) items.Add(collection);
			else foreach (object o in collection) items.Add(o);
		}

		public int length
		{
			get { return items.Count; }
			set
			{
				while (items.Count > value) items.RemoveAt(items.Count - 1);
				while (items.Count < value) items.Add(null);
			}
		}

		public object this[int index] { get { return items[index]; } set { while (items.Count <= index) items.Add(null); items[index] = value; } }
		public void Add(object value) { items.Add(value); }
		public int Push(object value) { items.Add(value); return items.Count; }
		public object Shift()
		{
			if (items.Count == 0) return null;
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public System.Array ToBuiltin(Type type)
		{
			System.Array a = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i] == null || type.IsInstanceOfType(items[i]) ? items[i] : Convert.ChangeType(items[i], type, CultureInfo.InvariantCulture), i);
			return a;
		}
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) { return a.Length; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			return obj == null ? ((IEnumerable)new object[0]).GetEnumerator() : ((IEnumerable)obj).GetEnumerator();
		}

		// Writes back a value the loop body changed; the converted loops write back what they read.
		public static void Update(IEnumerator e, object newValue) { }
	}
}
