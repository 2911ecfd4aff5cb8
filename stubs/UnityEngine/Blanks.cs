// Stand-in for scene files and prefabs: fills the unset fields of a built component with blank objects and assets, and copies objects for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Blanks
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static IEnumerable<FieldInfo> Serialized(Type t)
		{
			foreach (FieldInfo f in t.GetFields(All))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly) yield return f;
		}

		/// <summary>
		/// Object and component fields left unset are given new blank objects here, unlike Unity,
		/// where an unassigned reference in a loaded scene stays null.
		/// </summary>
		internal static void Fill(Component c) { Fill(c, "", c.gameObject.template ? c.transform : null, 0); }

		static void Fill(object o, string prefix, Transform holder, int depth)
		{
			GameObject group = null;
			List<Transform> made = new List<Transform>();
			foreach (FieldInfo f in Serialized(o.GetType()))
			{
				if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
				object v = f.GetValue(o);
				Type t = f.FieldType;
				string path = prefix + f.Name;
				if (v == null || v is Object && !(Object)v)
				{
					v = Blank(t, path);
					if (v == null && depth < 4 && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
						v = Activator.CreateInstance(t);
					if (v == null) continue;
					f.SetValue(o, v);
					GameObject go = v is GameObject ? (GameObject)v : v is Component ? ((Component)v).gameObject : null;
					if (go != null)
					{
						if (holder != null) go.transform.parent = holder;
						if (f.Name == "group" && t == typeof(GameObject)) group = go; else made.Add(go.transform);
					}
				}
				else if (f.Name == "group" && v is GameObject) group = (GameObject)v;
				if (!(v is Object) && !(v is string) && !(v is IEnumerable) && !t.IsValueType && depth < 4 && t.IsDefined(typeof(SerializableAttribute), false))
					Fill(v, path + ".", holder, depth + 1);
			}
			if (group != null) foreach (Transform tr in made) if (tr.parent == holder) tr.parent = group.transform;
		}

		static object Blank(Type t, string name)
		{
			if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(4, 4) { name = name };
			if (t == typeof(Material)) return new Material { name = name };
			if (t == typeof(Font)) return new Font { name = name };
			if (t == typeof(AudioClip)) return new AudioClip { name = name };
			if (t != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(t) && (!typeof(MonoBehaviour).IsAssignableFrom(t) || Engine.Stand(t)))) return null;
			GameObject go = new GameObject(name);
			go.transform.position = Engine.NextSpot();
			if (t == typeof(Collider)) t = typeof(BoxCollider);
			Component c = t == typeof(GameObject) || t == typeof(Transform) ? null : go.AddComponent(t);
			if (!(c is Renderer)) go.AddComponent<Renderer>();
			if (!(c is Collider)) go.AddComponent<BoxCollider>();
			if (t == typeof(GameObject)) return go;
			return c ?? go.transform;
		}
	}

	static class Clones
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) { Object a = original.CloneAsset(); a.name = original.name + "(Clone)"; return a; }
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.parent = null;
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			foreach (KeyValuePair<Object, Object> kv in map) if (kv.Value is MonoBehaviour) Engine.Added((Component)kv.Value);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go.activeSelf_ = src.activeSelf_;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.go = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in src.transform.children)
			{
				GameObject cc = CopyTree(ch.gameObject, map);
				Transform ct = cc.transform;
				Vector3 lp = ct.localPosition, ls = ct.localScale; Quaternion lr = ct.localRotation;
				ct.parent = t;
				ct.localPosition = lp; ct.localRotation = lr; ct.localScale = ls;
			}
			return go;
		}

		/// <summary>
		/// Every field of each script type is copied, private and [NonSerialized] ones included,
		/// unlike Unity, whose Instantiate copies only serialized fields and leaves the rest at
		/// their initial values. Readonly fields are skipped and keep what the new instance's
		/// constructor set.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				if (t != typeof(MonoBehaviour))
					foreach (FieldInfo f in t.GetFields(All))
						if (!f.IsInitOnly) f.SetValue(to, Copy(f.GetValue(from), map, 0));
			to.OnCloned();
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			System.Array arr = v as System.Array;
			if (arr != null)
			{
				System.Array n = (System.Array)arr.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Copy(arr.GetValue(i), map, depth + 1), i);
				return n;
			}
			Type t = v.GetType();
			if (depth < 4 && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly) f.SetValue(n, Copy(f.GetValue(v), map, depth + 1));
				return n;
			}
			// A List from the runtime library is returned as it is, so the clone shares it with
			// the original, unlike Unity, which gives a clone its own copy of a serialized list.
			return v;
		}
	}
}
