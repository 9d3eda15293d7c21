// Stand-in for the Unity engine: audio (silent, but timed), legacy animation with clip events,
// rigid bodies, colliders and raycasts, and the cloth component.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip() { length = 1; }
		public AudioClip(float length) { this.length = length; }
		public int frequency { get { return 44100; } }
		public int samples { get { return (int)(length * 44100); } }
	}

	public class AudioListener : Behaviour { public static float volume = 1; public static bool pause; }

	public class AudioSource : Behaviour, IFrameStep
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake;
		float m_left = -1, m_delay;
		public bool isPlaying { get { return m_left > 0 && m_delay <= 0; } }
		public float time;
		public void Play() { m_delay = 0; m_left = clip == null ? 0 : clip.length; }
		public void Play(ulong delaySamples) { Play(); m_delay = delaySamples / 44100f; }
		public void PlayDelayed(float s) { Play(); m_delay = s; }
		/// <summary>
		/// Empty body, so nothing plays; Unity plays the clip once over whatever this source is
		/// playing.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float v) { }
		public void Stop() { m_left = -1; m_delay = 0; }
		/// <summary>
		/// Pause drops the remaining time just as Stop does; Unity keeps the play position.
		/// </summary>
		public void Pause() { m_left = -1; }
		void IFrameStep.Step(float dt)
		{
			if (m_delay > 0) { m_delay -= Time.Step; return; }
			if (m_left > 0) { m_left -= Time.Step; if (m_left <= 0 && loop && clip != null) m_left = clip.length; }
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers, PlayNow }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		internal List<AnimationEvent> m_events = new List<AnimationEvent>();
		public float length = 1;
		public float frameRate = 30;
		public WrapMode wrapMode;
		public void AddEvent(AnimationEvent e) { m_events.Add(e); }
		public AnimationEvent[] events { get { return m_events.ToArray(); } }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1, weight;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }
	}

	public class Animation : Behaviour, IFrameStep, IEnumerable<AnimationState>
	{
		List<AnimationState> m_states = new List<AnimationState>();
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = m_states.FirstOrDefault(x => x.name == name);
				// An animation the prefab would have carried: a blank one-second clip.
				if (s == null && gameObject.m_placeholder) { AddClip(new AnimationClip(), name); s = m_states.Last(); }
				return s;
			}
		}
		public IEnumerator<AnimationState> GetEnumerator() { return m_states.GetEnumerator(); }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return m_states.GetEnumerator(); }
		public int GetClipCount() { return m_states.Count; }
		public void AddClip(AnimationClip c, string name)
		{
			if (c == null) return;
			m_states.RemoveAll(x => x.name == name);
			m_states.Add(new AnimationState { name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode });
		}
		public bool isPlaying { get { return m_states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in m_states)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0; }
			if (!s.enabled) s.time = 0;
			s.enabled = true; s.weight = 1;
			return true;
		}
		/// <summary>
		/// The state starts at once at full weight with no fade; Unity fades it in and the other
		/// states out.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float t) { Play(name); }
		public void Blend(string name) { Blend(name, 1, 0.3f); }
		public void Blend(string name, float weight) { Blend(name, weight, 0.3f); }
		public void Blend(string name, float weight, float fade)
		{
			AnimationState s = this[name];
			if (s == null) return;
			if (!s.enabled) s.time = 0;
			s.enabled = true; s.weight = weight;
		}
		public void Stop() { foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
		/// <summary>
		/// Empty body; Unity applies the current state of every animation to the object here.
		/// </summary>
		public void Sample() { }
		internal override void AfterClone(Component from)
		{
			m_states = ((Animation)from).m_states.Select(s => new AnimationState { name = s.name, clip = s.clip, layer = s.layer, speed = s.speed, wrapMode = s.wrapMode }).ToList();
		}

		// Advances the playing states; fires the clip's events as their time passes.
		void IFrameStep.Step(float dt)
		{
			foreach (AnimationState s in m_states.ToArray())
			{
				if (!s.enabled) continue;
				float before = s.time;
				s.time += dt * s.speed;
				// PingPong just wraps to the start like Loop; Unity plays the clip backwards on
				// every second pass.
				bool loop = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
				foreach (AnimationEvent e in s.clip.m_events)
					if (e.time >= before && e.time < s.time)
						gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
				if (s.time >= s.clip.length)
				{
					if (loop) s.time -= s.clip.length;
					else if (s.wrapMode != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
				}
			}
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true, freezeRotation, detectCollisions = true;
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode m)
		{
			if (isKinematic) return;
			switch (m)
			{
				case ForceMode.Force: velocity += f / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeTorque(Vector3 t) { if (!isKinematic) angularVelocity += rotation * t / mass * Time.fixedDeltaTime; }
		/// <summary>
		/// The ForceMode is ignored and the torque is added as a velocity change; Unity scales it
		/// by the mode.
		/// </summary>
		public void AddRelativeTorque(Vector3 t, ForceMode m) { if (!isKinematic) angularVelocity += rotation * t; }
		public void AddTorque(Vector3 t) { if (!isKinematic) angularVelocity += t / mass * Time.fixedDeltaTime; }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { }
		/// <summary>
		/// drag and angularDrag are never applied and bodies don't collide, unlike Unity's physics.
		/// </summary>
		internal void Step(float dt)
		{
			if (isKinematic || dt == 0) return;
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position = transform.position + velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// Distance along the unit direction where the ray meets this collider, or -1.
		internal virtual float Hit(Vector3 origin, Vector3 dir) { return -1; }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal override float Hit(Vector3 o, Vector3 d)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r;
			if (cc > 0 && b > 0) return -1;
			float disc = b * b - cc;
			if (disc < 0) return -1;
			float t = -b - Mathf.Sqrt(disc);
			// A ray that starts inside the sphere hits it at distance 0; Unity skips colliders
			// that contain the ray's origin.
			return t < 0 ? 0 : t;
		}
	}
	/// <summary>
	/// BoxCollider and MeshCollider keep the base Hit, so raycasts never find them; in Unity they
	/// are hit like any collider.
	/// </summary>
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class MeshCollider : Collider { }

	public class InteractiveCloth : Component
	{
		public bool enabled = true;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 o, Vector3 d) { origin = o; direction = d.normalized; }
		public Vector3 GetPoint(float t) { return origin + direction * t; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.rigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;

		// The colliders that exist, nearest first, within the distance and the layer mask.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			Vector3 d = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			if (d.sqrMagnitude == 0) return hits.ToArray();
			foreach (Collider c in Engine.AllComponents().OfType<Collider>().ToArray())
			{
				if (!c.enabled || c.m_destroyed || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Hit(origin, d);
				if (t < 0 || t > distance) continue;
				// The normal points back along the ray; Unity gives the surface normal at the hit
				// point.
				hits.Add(new RaycastHit { point = origin + d * t, distance = t, collider = c, normal = -d });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static RaycastHit[] RaycastAll(Ray r, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(r.origin, r.direction, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] h = RaycastAll(origin, direction, distance, layerMask);
			hit = h.Length > 0 ? h[0] : default(RaycastHit);
			return h.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit h; return Raycast(origin, direction, out h, distance, layerMask);
		}
		public static bool Raycast(Ray r, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(r.origin, r.direction, out hit, distance, layerMask); }
	}
}
