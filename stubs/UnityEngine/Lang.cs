// Stand-in for the UnityScript runtime's array type (UnityScript.Lang.Array) that the scripts keep their lists in.
using System;
using System.Collections;
using System.Collections.Generic;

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
}
