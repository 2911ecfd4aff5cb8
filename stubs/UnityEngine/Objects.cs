// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	public class Object
	{
		string objname;
		internal bool destroyed;
		public virtual string name { get { return objname; } set { objname = value; } }
		internal bool alive { get { return !destroyed; } }
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		// Assets are shared by clones; a subclass may copy itself (Material).
		internal virtual Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		public static Object Instantiate(Object original) { return Clones.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clones.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			// Marks the whole root as kept even when given a child, whereas Unity applies this
			// only to root objects.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.inScene && go.activeInHierarchy) foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) l.Add(c);
			return l.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.inScene && go.activeInHierarchy) { T c = go.GetComponent<T>(); if (c != null) return c; }
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, keep, template;
		Transform trans;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return activeSelf_ && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && !trans.root.gameObject.template; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		/// <summary>
		/// No OnEnable or OnDisable message is sent here when the object is switched on or off,
		/// unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf_ = value;
			if (value) Engine.Wake(this);
		}
		public void SetActiveRecursively(bool state)
		{
			activeSelf_ = state;
			foreach (Transform c in trans.children.ToArray()) c.gameObject.SetActiveRecursively(state);
			if (state) Engine.Wake(this);
		}
		public bool CompareTag(string t) { return tag == t; }

		public Component AddComponent(Type t)
		{
			// Unity wakes a new script on an active object at once; here Awake waits until a
			// running scene builder finishes.
			Component c = (Component)Activator.CreateInstance(t);
			c.go = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponentInChildren(Type t)
		{
			if (activeInHierarchy) { Component c = GetComponent(t); if (c != null) return c; }
			foreach (Transform ch in trans.children) { Component c = ch.gameObject.GetComponentInChildren(t); if (c != null) return c; }
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> l = new List<T>();
			Collect(l);
			return l.ToArray();
		}
		void Collect<T>(List<T> l) where T : Component
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components) if (c is T && !c.destroyed) l.Add((T)c);
			foreach (Transform ch in trans.children) ch.gameObject.Collect(l);
		}
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>
		/// A message no script handles is dropped silently here, while Unity by default logs an
		/// error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		// With '/' the name is a path through the hierarchy; a leading '/' starts at a root object. Only active objects are found.
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (!go.inScene || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
				if (ok && (!rooted || t.parent == null)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		public bool CompareTag(string t) { return go.tag == t; }
		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren(typeof(T)) as T; }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public AudioSource audio { get { return go.audio; } }
		public HingeJoint hingeJoint { get { return go.hingeJoint; } }
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so switching it sends no OnEnable or OnDisable as Unity's
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.method == methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parent_;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parent_; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parent_ != null) parent_.children.Remove(this);
				parent_ = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
		public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}
		public void Translate(Vector3 t) { position += rotation * t; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 e) { localRotation = localRotation * Quaternion.Euler(e); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void RotateAroundLocal(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle * 180f / Mathf.PI, axis); }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		internal void Detach() { if (parent_ != null) parent_.children.Remove(this); parent_ = null; }
	}
}
