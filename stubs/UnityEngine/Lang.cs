// Stand-in for the UnityScript and Boo runtime helpers that the converted scripts call (UnityScript.Lang.Array, RuntimeServices).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> items = new List<object>();
		public Array() { }
		public Array(int n) { for (int i = 0; i < n; i++) items.Add(null); }
		public Array(params object[] values) { items.AddRange(values); }
		public int length { get { return items.Count; } }
		public object this[int i]
		{
			get { return items[i]; }
			set { while (items.Count <= i) items.Add(null); items[i] = value; }
		}
		public void Add(object o) { items.Add(o); }
		public int Push(object o) { items.Add(o); return items.Count; }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public override string ToString() { return string.Join(",", items); }
		public static implicit operator Array(System.Array a)
		{
			Array r = new Array();
			foreach (object o in a) r.items.Add(o);
			return r;
		}
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) { return a.Length; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null) return a == b;
			if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
				return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
			return a.Equals(b);
		}
		public static object Coerce(object value, Type to)
		{
			if (value == null || to.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, to, CultureInfo.InvariantCulture);
		}
		public static string op_Addition(string a, string b) { return a + b; }
		public static string op_Addition(string a, object b) { return a + b; }
		public static string op_Addition(object a, string b) { return a + b; }
	}
}
