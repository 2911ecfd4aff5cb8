// Stand-in for the Unity engine's services: Time, Input (fed by the host), Screen, Physics queries, Application, PlayerPrefs, Debug and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Each frame advances game time by exactly 1/60 s, whatever real time passes, unlike
		/// Unity, where the frame time is measured.
		/// </summary>
		internal const float frame = 1f / 60f;
		internal static float time_, fixedTime_;
		internal static bool inFixed;
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
		public static int frameCount;
		public static float time { get { return time_; } }
		public static float fixedTime { get { return fixedTime_; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frame * timeScale; } }
		internal static void Reset() { time_ = fixedTime_ = 0; frameCount = 0; timeScale = 1; inFixed = false; }
	}

	public static class Input
	{
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		/// <summary>
		/// Only the left button is fed in by the host; other buttons always read as up.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		/// <summary>
		/// Only "escape" is recognised by name here; Unity maps every key name.
		/// </summary>
		public static bool GetKey(string name) { return name == "escape" && Engine.keys.Contains(KeyCode.Escape); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// Fixed defaults that the host may change; Unity reports the real display size.
		/// </summary>
		public static int width = 480, height = 854, sleepTimeout;
		public static bool fullScreen;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Physics
	{
		static bool[,] ignored = new bool[32, 32];
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		internal static void Reset() { ignored = new bool[32, 32]; touching.Clear(); }
		public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { ignored[a, b] = ignored[b, a] = ignore; }
		public static bool GetIgnoreLayerCollision(int a, int b) { return ignored[a, b]; }

		static List<Collider> Live()
		{
			List<Collider> l = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.inScene && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider && ((Collider)c).enabled && !c.destroyed) l.Add((Collider)c);
			return l;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Live())
			{
				if (c.gameObject.layer == 2) continue;
				float d;
				// Every collider is tested as its world bounding box rather than its true shape as
				// in Unity.
				if (Hits(ray, c.World(), out d) && d <= distance && d < best) { best = d; hit.collider = c; hit.distance = d; hit.point = ray.GetPoint(d); }
			}
			return hit.collider != null;
		}

		// Slab test of a ray against a box.
		static bool Hits(Ray r, Bounds b, out float d)
		{
			float tmin = 0, tmax = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, dir = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			d = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			// A ray starting inside a box hits it at distance 0, whereas Unity's raycasts miss
			// colliders that contain their origin.
			d = tmin;
			return true;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> l = new List<Collider>();
			foreach (Collider c in Live())
			{
				Bounds b = c.World();
				Vector3 p = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
				if (Vector3.Distance(p, position) <= radius) l.Add(c);
			}
			return l.ToArray();
		}

		// Each fixed step, before the triggers: jointed bodies follow the bodies they hang from.
		internal static void Joints()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.inScene && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) if (c is HingeJoint && !c.destroyed) ((HingeJoint)c).Follow();
		}

		// After each fixed step: a trigger that overlaps another collider sends OnTriggerEnter once, then OnTriggerStay, to the scripts of both.
		internal static void Triggers()
		{
			List<Collider> all = Live();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider t in all)
			{
				if (!t.isTrigger) continue;
				Bounds tb = t.World();
				foreach (Collider o in all)
				{
					// No rigidbody is needed on either side for a trigger message here, unlike
					// Unity.
					if (o == t || o.gameObject == t.gameObject || ignored[t.gameObject.layer, o.gameObject.layer] || !tb.Intersects(o.World())) continue;
					if (o.isTrigger && now.Contains(new KeyValuePair<Collider, Collider>(o, t))) continue;
					now.Add(new KeyValuePair<Collider, Collider>(t, o));
				}
			}
			// Pairs that stop overlapping are only dropped; no OnTriggerExit is sent, unlike
			// Unity.
			foreach (KeyValuePair<Collider, Collider> p in now)
			{
				string m = touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
				Tell(p.Key, m, p.Value);
				Tell(p.Value, m, p.Key);
			}
			touching = now;
		}

		static void Tell(Collider to, string message, Collider other)
		{
			if (to.destroyed || !to.gameObject.activeInHierarchy) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && Engine.Find(c.GetType(), message, 1) != null) Engine.Call((MonoBehaviour)c, message, other);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) { Engine.LoadLater(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { level = name };
			Engine.loads.Add(op);
			return op;
		}
		public static void Quit() { Console.WriteLine("Application.Quit"); Engine.quit = true; }
		/// <summary>
		/// Only prints the address; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static SystemLanguage systemLanguage
		{
			get
			{
				string l = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				// Every language other than Korean and Japanese is reported as English.
				return l == "ko" ? SystemLanguage.Korean : l == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;
			}
		}
	}

	// Kept in a text file, one "key<TAB>type<TAB>value" line each, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> prefs;
		static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }
		internal static void Reload() { prefs = null; }
		static Dictionary<string, KeyValuePair<char, string>> All()
		{
			if (prefs != null) return prefs;
			prefs = new Dictionary<string, KeyValuePair<char, string>>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] p = line.Split('\t');
					if (p.Length == 3) prefs[Unescape(p[0])] = new KeyValuePair<char, string>(p[1][0], Unescape(p[2]));
				}
			return prefs;
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> kv in All())
				b.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.Key).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
			File.WriteAllText(path, b.ToString());
		}
		static void Set(string key, char type, string value) { All()[key] = new KeyValuePair<char, string>(type, value); Save(); }
		static string Get(string key, char type)
		{
			KeyValuePair<char, string> v;
			return All().TryGetValue(key, out v) && v.Key == type ? v.Value : null;
		}
		public static bool HasKey(string key) { return All().ContainsKey(key); }
		public static void DeleteKey(string key) { All().Remove(key); Save(); }
		public static void DeleteAll() { All().Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Warnings and errors print exactly like plain logs here.
		/// </summary>
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	// A real HTTP GET, started when it is made; reading it waits for the reply, so the simulated frames never run ahead of the network.
	public class WWW : YieldInstruction
	{
		/// <summary>
		/// Requests give up after five seconds, a limit Unity's WWW does not set.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		Task<HttpResponseMessage> task;
		byte[] body;
		string err;
		bool finished;
		public WWW(string url)
		{
			try { task = client.GetAsync(url); }
			catch (Exception e) { err = e.Message; finished = true; }
		}
		void Finish()
		{
			if (finished) return;
			finished = true;
			try
			{
				HttpResponseMessage r = task.GetAwaiter().GetResult();
				body = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { err = e.GetBaseException().Message; body = null; }
		}
		public bool isDone { get { Finish(); return true; } }
		public string error { get { Finish(); return err; } }
		public byte[] bytes { get { Finish(); return body ?? new byte[0]; } }
		public string text { get { Finish(); return body == null ? "" : Encoding.UTF8.GetString(body); } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.data = bytes; }
		public static string EscapeURL(string s) { return s == null ? "" : Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}
