// Stand-in for the Unity engine: the player loop (frames, Start/Update/LateUpdate, coroutines, physics,
// animation, destruction), the scene search with blank placeholders, and time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> s_roots = new List<GameObject>();
		static List<Object> s_destroyQueue = new List<Object>();
		static Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		// Every exception a script threw during a frame; Unity logs them and goes on.
		public static List<Exception> Errors = new List<Exception>();

		public static void Reset()
		{
			foreach (GameObject g in s_roots.ToArray()) DestroyNow(g);
			s_roots.Clear(); s_destroyQueue.Clear(); Errors.Clear();
			Time.Reset(); Input.Reset();
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			Stack<GameObject> st = new Stack<GameObject>(s_roots.ToArray().Reverse());
			while (st.Count > 0)
			{
				GameObject g = st.Pop();
				if (g.m_destroyed) continue;
				yield return g;
				foreach (Transform c in g.transform.Children().Reverse()) st.Push(c.gameObject);
			}
		}
		internal static IEnumerable<Component> AllComponents() { return AllObjects().SelectMany(g => g.m_components.ToArray()); }

		internal static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			GameObject first = path.StartsWith("/") ? s_roots.FirstOrDefault(g => g.name == parts[0] && g.activeInHierarchy)
				: AllObjects().FirstOrDefault(g => g.name == parts[0] && g.activeInHierarchy);
			if (first == null) first = Placeholder(parts[0], null);
			if (parts.Length == 1) return first;
			Transform t = first.transform.Find(string.Join("/", parts.Skip(1)));
			return t == null ? null : t.gameObject;
		}

		// A blank stand-in for a scene object or prefab this checkout lacks: it gains what is asked of it.
		internal static GameObject Placeholder(string name, Transform parent, bool inScene = true)
		{
			GameObject g = new GameObject(name, inScene);
			g.m_placeholder = true;
			if (parent != null) g.transform.SetParentRaw(parent);
			SphereCollider c = g.AddComponent<SphereCollider>();
			c.radius = 0.5f;
			return g;
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (s_types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] ts;
				try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
				t = ts.FirstOrDefault(x => x.Name == name && x.Namespace == null && (typeof(Component).IsAssignableFrom(x) || typeof(ScriptableObject).IsAssignableFrom(x)))
					?? ts.FirstOrDefault(x => x.Name == name && x.Namespace == "UnityEngine");
				if (t != null) break;
			}
			if (t != null) s_types[name] = t;
			return t;
		}

		static MethodInfo Method(Type t, string name)
		{
			MethodInfo m;
			if (s_methods.TryGetValue((t, name), out m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
			s_methods[(t, name)] = m;
			return m;
		}

		// Calls a message method (Awake, Update, Event...) as Unity does, logging what it throws.
		internal static void Call(Component c, string name, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Fail(e.InnerException); }
		}
		internal static void Fail(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}

		static bool Live(Behaviour b) { return !b.m_destroyed && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy; }

		// One frame of the player loop.
		public static void Frame()
		{
			Input.BeginFrame();
			List<Behaviour> bs = AllComponents().OfType<Behaviour>().ToList();
			foreach (MonoBehaviour b in bs.OfType<MonoBehaviour>())
				if (Live(b) && !b.m_started) { b.m_started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in bs.OfType<MonoBehaviour>()) if (Live(b) && b.m_started) Call(b, "Update");
			foreach (MonoBehaviour b in bs.OfType<MonoBehaviour>())
			{
				if (b.m_destroyed || !b.gameObject.activeInHierarchy) continue;
				foreach (Coroutine c in b.m_coroutines.ToArray())
				{
					bool goesOn;
					try { goesOn = c.Step(); } catch (Exception e) { Fail(e); goesOn = false; }
					if (!goesOn) b.m_coroutines.Remove(c);
				}
			}
			foreach (Behaviour b in bs) if (Live(b) && b is IFrameStep) ((IFrameStep)b).Step(Time.deltaTime);
			// Rigidbodies move once per frame by the scaled frame time, after Update and
			// coroutines, and FixedUpdate is never sent; Unity steps physics and calls FixedUpdate
			// before Update, on its own fixed step.
			foreach (Rigidbody r in AllComponents().OfType<Rigidbody>().ToArray()) if (!r.m_destroyed && r.gameObject.activeInHierarchy) r.Step(Time.deltaTime);
			foreach (MonoBehaviour b in bs.OfType<MonoBehaviour>()) if (Live(b) && b.m_started) Call(b, "LateUpdate");
			foreach (Object o in s_destroyQueue.ToArray()) DestroyNow(o);
			s_destroyQueue.Clear();
			Time.Advance();
			if (WWW.s_inFlight > 0) System.Threading.Thread.Sleep((int)(Time.Step * 1000));
		}

		// Sends a message to every live behaviour (OnApplicationPause, OnApplicationQuit).
		public static void Broadcast(string name, object arg = null)
		{
			foreach (MonoBehaviour b in AllComponents().OfType<MonoBehaviour>().ToArray()) if (Live(b)) Call(b, name, arg);
		}

		internal static void DestroyLater(Object o) { if ((object)o != null && !s_destroyQueue.Contains(o)) s_destroyQueue.Add(o); }
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.m_destroyed) return;
			if (o is GameObject)
			{
				GameObject g = (GameObject)o;
				foreach (Transform c in g.transform.Children()) DestroyNow(c.gameObject);
				foreach (Component c in g.m_components.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).m_started) Call(c, "OnDestroy");
				foreach (Component c in g.m_components) c.m_destroyed = true;
				g.transform.SetParentRaw(null);
				g.m_destroyed = true;
				s_roots.Remove(g);
			}
			else if (o is Transform) DestroyNow(((Transform)o).gameObject);
			else if (o is Component)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour) Call(c, "OnDestroy");
				c.m_destroyed = true;
				c.gameObject.m_components.Remove(c);
			}
			else o.m_destroyed = true;
		}

		internal static Object Clone(Object original)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject) return CloneObject((GameObject)original, null, true);
			if (original is Component) return CloneObject(((Component)original).gameObject, null, true).GetComponent(original.GetType());
			// Any other Object, such as a ScriptableObject, comes back as the same instance, while
			// Unity's Instantiate makes a copy.
			return original;
		}
		static GameObject CloneObject(GameObject from, Transform parent, bool top)
		{
			GameObject g = new GameObject(top ? from.name + "(Clone)" : from.name, false);
			g.m_placeholder = from.m_placeholder; g.tag = from.tag; g.layer = from.layer; g.m_activeSelf = from.m_activeSelf;
			g.transform.SetParentRaw(parent);
			g.transform.localPosition = from.transform.localPosition;
			g.transform.localRotation = from.transform.localRotation;
			g.transform.localScale = from.transform.localScale;
			foreach (Transform c in from.transform.Children()) CloneObject(c.gameObject, g.transform, false);
			foreach (Component c in from.m_components.ToArray())
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = c.CloneRaw();
				n.m_gameObject = g;
				if (n is MonoBehaviour) { ((MonoBehaviour)n).m_started = false; ((MonoBehaviour)n).m_coroutines = new List<Coroutine>(); }
				n.AfterClone(c);
				g.m_components.Add(n);
			}
			// Awake runs on every copied behaviour even when the copy is inactive, while Unity
			// holds Awake back until the object becomes active.
			foreach (Component c in g.m_components.ToArray()) if (c is Behaviour) Call(c, "Awake");
			return g;
		}
	}

	internal interface IFrameStep { void Step(float dt); }

	public static class Time
	{
		public const float Step = 1f / 30f;
		static float s_time, s_real, s_fixed; static int s_frame;
		public static float timeScale = 1;
		public static float time { get { return s_time; } }
		/// <summary>
		/// deltaTime is always 1/30 of a second times timeScale, about 0.033 at scale 1, however
		/// long the frame really took; Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return Step * timeScale; } }
		public static float fixedTime { get { return s_fixed; } }
		/// <summary>
		/// fixedDeltaTime is fixed at 1/30 and cannot be set, while Unity's defaults to 0.02 and
		/// can be changed.
		/// </summary>
		public static float fixedDeltaTime { get { return Step; } }
		/// <summary>
		/// realtimeSinceStartup grows by 1/30 each frame, not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_real; } }
		public static float timeSinceLevelLoad { get { return s_time; } }
		public static int frameCount { get { return s_frame; } }
		internal static void Advance() { s_time += deltaTime; s_fixed += deltaTime; s_real += Step; s_frame++; }
		internal static void Reset() { s_time = s_fixed = s_real = 0; s_frame = 0; timeScale = 1; }
	}
}
