// Stand-in for the Unity engine's looks, sound, physics bodies, camera and assets: they hold state only; nothing is drawn or simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		internal byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Font : Object { }

	public class Material : Object
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 2000;
		public Material() { }
		public Material(Material source) { CopyFrom(source); }
		void CopyFrom(Material s)
		{
			name = s.name; color = s.color; mainTexture = s.mainTexture; renderQueue = s.renderQueue;
			offsets = new Dictionary<string, Vector2>(s.offsets); scales = new Dictionary<string, Vector2>(s.scales);
		}
		internal override Object CloneAsset() { return new Material(this); }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void SetTextureOffset(string prop, Vector2 offset) { offsets[prop] = offset; }
		public Vector2 GetTextureOffset(string prop) { Vector2 v; return offsets.TryGetValue(prop, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string prop, Vector2 scale) { scales[prop] = scale; }
		public Vector2 GetTextureScale(string prop) { Vector2 v; return scales.TryGetValue(prop, out v) ? v : new Vector2(1, 1); }
	}

	public class Renderer : Component
	{
		Material shared;
		bool own;
		public bool enabled = true;
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
		// Each renderer gets its own copy of its material the first time code asks for it, as in the engine.
		public Material material
		{
			get
			{
				if (!own) { shared = shared == null ? new Material { name = name } : new Material(shared); own = true; }
				return shared;
			}
			set { shared = value; own = true; }
		}
		/// <summary>
		/// The box is centred on the transform and sized by its scale, unlike Unity, which takes a
		/// renderer's bounds from its mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
		internal override void OnCloned() { own = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1;
		public Color color = Color.white;
	}

	public class GUIText : Behaviour { public string text = ""; }

	public class Camera : Behaviour
	{
		// The main camera is the scene's camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.inScene && go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
		// Screen and world map one to one; a ray goes along +z from in front of the scene.
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -1), Vector3.forward); }
		/// <summary>
		/// Returns the point unchanged, unlike Unity, which maps it through the camera's projection
		/// and position.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts a fixed 0.2 seconds here, unlike Unity, which gives the clip's own
		/// length.
		/// </summary>
		public float length { get { return 0.2f; } }
		public bool isReadyToPlay { get { return true; } }
	}

	public class AudioSource : Behaviour
	{
		float began = -1;
		bool paused;
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get { return began >= 0 && !paused && clip != null && (loop || Time.time - began < clip.length); } }
		public void Play() { began = Time.time; paused = false; }
		public void Stop() { began = -1; paused = false; }
		public void Pause() { paused = true; }
		/// <summary>
		/// Plays nothing and leaves isPlaying unchanged, unlike Unity, which plays the clip once
		/// alongside the source's own clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AnimationState
	{
		internal float began = float.NaN;
		public string name;
		public float speed = 1, length = 1;
		public WrapMode wrapMode;
		internal bool enabled;
		public float time
		{
			get { return float.IsNaN(began) ? 0 : (Time.time - began) * speed; }
			set { began = speed == 0 ? Time.time : Time.time - value / speed; }
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		/// <summary>
		/// Any name gets a state and the call returns true, unlike Unity, which returns false when
		/// the animation has no clip of that name.
		/// </summary>
		public bool Play(string name) { AnimationState s = this[name]; s.began = Time.time; s.enabled = true; return true; }
		public bool IsPlaying(string name)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s) || !s.enabled || float.IsNaN(s.began)) return false;
			if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) return true;
			float t = s.time;
			return s.speed == 0 || t >= 0 && t <= s.length;
		}
		internal override void OnCloned() { states = new Dictionary<string, AnimationState>(); }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public void Play() { }
		public void Play(bool withChildren) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
	}

	public class Rigidbody : Component
	{
		public float drag, mass = 1;
		public bool isKinematic;
		public Vector3 velocity;
		// A push for one fixed step, away from the centre lowered by upwardsModifier, fading linearly to nothing at the radius.
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			float d = Vector3.Distance(transform.position, position);
			if (isKinematic || d > radius) return;
			Vector3 dir = (transform.position - (position - Vector3.up * upwardsModifier)).normalized;
			velocity += dir * (force * (1 - d / radius) / mass * Time.fixedDeltaTime);
		}
	}

	// A hinge keeps its body where it hung from its connected body when they were joined; no swing is simulated.
	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
		public JointSpring spring;
		public JointLimits limits;
		Rigidbody joined;
		Vector3 offset;
		internal void Follow()
		{
			if (connectedBody == null) return;
			if (joined != connectedBody) { joined = connectedBody; offset = transform.position - connectedBody.transform.position; }
			else transform.position = connectedBody.transform.position + offset;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		internal virtual Bounds World() { return new Bounds(transform.position, Renderer.Abs(transform.lossyScale)); }
		public Bounds bounds { get { return World(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds World() { return new Bounds(transform.TransformPoint(center), Renderer.Abs(Vector3.Scale(size, transform.lossyScale))); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds World()
		{
			Vector3 s = Renderer.Abs(transform.lossyScale);
			float r = radius * Math.Max(s.x, Math.Max(s.y, s.z)) * 2;
			return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		internal override Bounds World()
		{
			Vector3 s = Renderer.Abs(transform.lossyScale);
			float d = radius * 2 * Math.Max(s.x, s.z);
			return new Bounds(transform.TransformPoint(center), new Vector3(d, Math.Max(height * s.y, d), d));
		}
	}
}
