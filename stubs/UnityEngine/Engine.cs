// Stand-in for the Unity engine's player loop: lifecycle by reflection, simulated time, coroutines, invokes, destroys, scene loads and blank scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<Component> built;
		static string pendingLevel;
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int spot;

		public static bool quit;
		public static List<string> errors = new List<string>();
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); builders.Clear();
			built = null; pendingLevel = null; loads.Clear(); quit = false; errors.Clear(); spot = 0;
			mouseDown = false; keys.Clear(); mousePosition = Vector3.zero;
			Time.Reset(); Physics.Reset(); PlayerPrefs.Reload(); Application.loadedLevelName = "";
		}

		public static void Register(string level, Action builder) { builders[level] = builder; }

		// Runs a scene builder: components it adds are woken once it has wired them and the blank scene has filled the rest.
		public static void Build(Action builder)
		{
			built = new List<Component>();
			spot = 0;
			try { builder(); }
			finally
			{
				List<Component> list = built;
				built = null;
				foreach (Component c in list) if (!Stand(c.GetType())) Blanks.Fill(c);
				foreach (Component c in list) if (c is MonoBehaviour) Wake((MonoBehaviour)c);
			}
		}

		// A template (prefab) stays out of the scene until Instantiate puts a copy in.
		public static GameObject Template(GameObject go) { go.template = true; return go; }

		internal static bool Stand(Type t) { return t.Assembly == typeof(Engine).Assembly || t.Assembly.GetName().Name == "Plugins"; }

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) behaviours.Add(mb);
			if (built != null) built.Add(c);
			else if (mb != null) Wake(mb);
		}

		internal static void Wake(GameObject go)
		{
			if (built != null) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Wake((MonoBehaviour)c);
			foreach (Transform t in go.transform.children.ToArray()) Wake(t.gameObject);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed || !mb.gameObject.inScene || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		internal static MethodInfo Find(Type t, string name, int args)
		{
			string key = t.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type s = t; s != null && m == null && s != typeof(MonoBehaviour); s = s.BaseType)
				foreach (MethodInfo mi in s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		static void Send(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			if (m == null) return;
			object r = Invoke(mb, m, null);
			// Any message that returns an enumerator is run as a coroutine here, Awake and Update
			// included, whereas Unity lets only Start and some event messages be coroutines.
			if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
		}

		// A message with an argument goes to a method that takes one, else to one that takes none.
		internal static void Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name, 1);
			if (m != null) Invoke(mb, m, new object[] { arg });
			else Send(mb, name);
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Fault(e.InnerException); return null; }
		}

		static void Fault(Exception e)
		{
			errors.Add(e.ToString());
			Console.WriteLine("Exception: " + e);
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy; }

		public static void Frame()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.awoken && !mb.started && Runs(mb)) { mb.started = true; Send(mb, "Start"); }
			float target = Time.time_ + Time.frame * Time.timeScale;
			while (Time.timeScale > 0 && Time.fixedTime_ + Time.fixedDeltaTime <= target + 1e-5f)
			{
				Time.fixedTime_ += Time.fixedDeltaTime;
				Time.time_ = Time.fixedTime_;
				Time.inFixed = true;
				foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Runs(mb)) Send(mb, "FixedUpdate");
				Time.inFixed = false;
				Physics.Joints();
				Physics.Triggers();
			}
			Time.time_ = target;
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Runs(mb)) Send(mb, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (coroutines.Contains(c) && c.Ready()) Step(c);
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > Time.time_ + 1e-5f || !invokes.Contains(i)) continue;
				if (i.repeat >= 0) i.at += Math.Max(i.repeat, 0.0001f); else invokes.Remove(i);
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				MethodInfo m = Find(i.owner.GetType(), i.method, 0);
				if (m != null) Invoke(i.owner, m, null);
			}
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time_ + 1e-5f) { doomed.Remove(d); DestroyNow(d.Key); }
			Time.frameCount++;
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; Load(l); }
			// An async load with activation allowed is finished whole at the end of the frame it
			// was started in, while Unity spreads the load over later frames.
			foreach (AsyncOperation op in loads.ToArray())
				if (op.allowSceneActivation) { loads.Remove(op); op.isDone = true; Load(op.level); }
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / Time.frame);
			for (int i = 0; i < n && !quit; i++) Frame();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.wait = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Fault(e); more = false; c.stack.Clear(); break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) c.until = Time.time_ + ((WaitForSeconds)y).seconds - 1e-5f;
				else c.until = -1;
				c.wait = y;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void Destroy(Object o, float t)
		{
			if ((object)o == null || o.destroyed) return;
			doomed.Add(new KeyValuePair<Object, float>(o, Time.time_ + t));
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
				go.transform.Detach();
				foreach (Component c in go.components) Gone(c);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = o as Component;
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			if (comp != null) { comp.gameObject.components.Remove(comp); Gone(comp); return; }
			o.destroyed = true;
		}

		static void Gone(Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Remove(mb);
			coroutines.RemoveAll(x => x.owner == mb);
			invokes.RemoveAll(x => x.owner == mb);
		}

		internal static void LoadLater(string level) { pendingLevel = level; }

		internal static void Load(string level)
		{
			Action builder;
			if (!builders.TryGetValue(level, out builder)) { Debug.Log("Level '" + level + "' (or index) couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Application.loadedLevelName = level;
			Console.WriteLine("Loaded level " + level);
			Build(builder);
		}

		// The next free spot on the blank scene's grid, inside the screen, so that position-matched buttons stay apart.
		internal static Vector3 NextSpot()
		{
			int cols = Screen.width / 12, i = spot++;
			return new Vector3(6 + i % cols * 12, 6 + i / cols % (Screen.height / 12) * 12, i / (cols * (Screen.height / 12)));
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal bool done;
		internal object wait;
		internal float until = -1;
		internal bool Ready()
		{
			if (wait is WaitForSeconds) return Time.time_ >= until;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is WWW) return ((WWW)wait).isDone;
			// A yielded WWW is ready at once here because isDone blocks until the reply arrives,
			// so the simulated frame stalls instead of resuming later as in Unity.
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress stays at 0.9 until the load runs, unlike Unity, where it climbs from 0 during
		/// loading and holds at 0.9 only while activation is held back.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0.9f; } }
	}
}
