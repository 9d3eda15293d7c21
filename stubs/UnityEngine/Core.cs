// Stand-in for the Unity engine: objects, the scene, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;
		public virtual string name { get { return m_name; } set { m_name = value; } }
		public override string ToString() { return m_name; }

		static bool Dead(Object o) { return (object)o == null || o.m_destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); if (da || db) return da && db; return ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && Dead(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { Engine.DestroyLater(o); }
		/// <summary>
		/// The delay is ignored: this destroys as if no time were given, whereas Unity waits t
		/// seconds.
		/// </summary>
		public static void Destroy(Object o, float t) { Engine.DestroyLater(o); }
		public static void DestroyObject(Object o) { Engine.DestroyLater(o); }
		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
		/// <summary>
		/// Does nothing here, whereas Unity keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Clone(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
		public static Object FindObjectOfType(Type t) { return Engine.AllComponents().FirstOrDefault(c => t.IsInstanceOfType(c)); }
		public static Object[] FindObjectsOfType(Type t) { return Engine.AllComponents().Where(c => t.IsInstanceOfType(c)).ToArray(); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_placeholder;
		Transform m_transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (inScene) Engine.s_roots.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy { get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { m_activeSelf = value; } }
		public void SetActive(bool v) { m_activeSelf = v; }
		public void SetActiveRecursively(bool v) { m_activeSelf = v; foreach (Transform c in transform.Children()) c.gameObject.SetActiveRecursively(v); }

		public Component AddComponent(Type t)
		{
			if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return null;
			if (t == typeof(Transform)) return transform;
			Component c = (Component)Activator.CreateInstance(t, true);
			c.m_gameObject = this;
			m_components.Add(c);
			c.OnAdded();
			if (c is Behaviour) Engine.Call(c, "Awake");
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type t)
		{
			foreach (Component c in m_components) if (t.IsInstanceOfType(c) && !c.m_destroyed) return c;
			// On a placeholder object, a missing component is created and returned, whereas
			// Unity's GetComponent gives null.
			if (m_placeholder && !t.IsAbstract && t != typeof(Component)) return AddComponent(t);
			return null;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(string className) { Type t = Engine.FindType(className); return t == null ? null : GetComponent(t); }
		public T[] GetComponents<T>() where T : class { return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> l = new List<T>();
			Collect(this, l, includeInactive);
			return l.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> l, bool inactive) where T : class
		{
			if (!inactive && !g.m_activeSelf) return;
			l.AddRange(g.m_components.Where(c => !c.m_destroyed).OfType<T>());
			foreach (Transform c in g.transform.Children()) Collect(c.gameObject, l, inactive);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object arg) { SendMessage(method, arg, SendMessageOptions.RequireReceiver); }
		/// <summary>
		/// The options are ignored, so no error comes when nothing receives the message, unlike
		/// Unity with RequireReceiver.
		/// </summary>
		public void SendMessage(string method, object arg, SendMessageOptions o)
		{
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed) Engine.Call(c, method, arg);
		}

		public static GameObject Find(string path) { return Engine.Find(path); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal virtual void OnAdded() { }
		internal virtual void AfterClone(Component from) { }
		internal Component CloneRaw() { return (Component)MemberwiseClone(); }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public GameObject gameObject { get { return m_gameObject; } }
		public virtual Transform transform { get { return m_gameObject.transform; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public Component GetComponent(Type t) { return m_gameObject.GetComponent(t); }
		public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string t) { return m_gameObject.GetComponent(t); }
		public T[] GetComponents<T>() where T : class { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool inactive) where T : class { return m_gameObject.GetComponentsInChildren<T>(inactive); }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Animation animation { get { return m_gameObject.animation; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public GUITexture guiTexture { get { return m_gameObject.guiTexture; } }
		public GUIText guiText { get { return m_gameObject.guiText; } }
		public AudioSource audio { get { return m_gameObject.audio; } }
		public Light light { get { return m_gameObject.light; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public void SendMessage(string m) { m_gameObject.SendMessage(m); }
		public void SendMessage(string m, object a) { m_gameObject.SendMessage(m, a); }
		public void SendMessage(string m, object a, SendMessageOptions o) { m_gameObject.SendMessage(m, a, o); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: changing it runs no OnEnable or OnDisable, as it would in Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;
		internal List<Coroutine> m_coroutines = new List<Coroutine>();
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			m_coroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopAllCoroutines() { m_coroutines.Clear(); }
		public static void print(object o) { Debug.Log(o); }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(string className) { return CreateInstance(Engine.FindType(className)); }
		public static ScriptableObject CreateInstance(Type t) { return (ScriptableObject)Activator.CreateInstance(t, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class YieldInstruction { internal virtual bool Done { get { return true; } } }
	public class WaitForSeconds : YieldInstruction
	{
		float m_until;
		public WaitForSeconds(float s) { m_until = Time.time + s; }
		internal override bool Done { get { return Time.time >= m_until; } }
	}
	public class Coroutine : YieldInstruction
	{
		IEnumerator m_routine; bool m_done;
		internal Coroutine(IEnumerator r) { m_routine = r; }
		internal override bool Done { get { return m_done; } }
		// Runs the routine until it waits; true while it goes on.
		internal bool Step()
		{
			if (m_done) return false;
			object cur = m_routine.Current;
			if (cur is YieldInstruction && !((YieldInstruction)cur).Done) return true;
			if (cur is WWW && !((WWW)cur).isDone) return true;
			if (!m_routine.MoveNext()) m_done = true;
			return !m_done;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal GameObject m_ownerForClone;
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition; Quaternion m_localRotation = Quaternion.identity; Vector3 m_localScale = Vector3.one;

		internal IEnumerable<Transform> Children() { return m_children.Where(c => !c.m_gameObject.m_destroyed).ToArray(); }
		public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }
		public override Transform transform { get { return this; } }

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
				SetParentRaw(value);
				position = p; rotation = r;
				Vector3 ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
				m_localScale = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
			}
		}
		internal void SetParentRaw(Transform value)
		{
			if (m_parent != null) m_parent.m_children.Remove(this);
			else Engine.s_roots.Remove(m_gameObject);
			m_parent = value;
			if (m_parent != null) m_parent.m_children.Add(this);
			else if (!m_gameObject.m_destroyed) Engine.s_roots.Add(m_gameObject);
		}
		public void SetParent(Transform p) { parent = p; }
		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale; Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public void Translate(Vector3 d) { position = position + rotation * d; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 e) { localRotation = localRotation * Quaternion.Euler(e); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Vector3 target) { Vector3 d = target - position; if (d.sqrMagnitude > 1e-9f) rotation = Quaternion.LookRotation(d); }
		public void LookAt(Transform target) { LookAt(target.position); }

		public int childCount { get { return Children().Count(); } }
		public int GetChildCount() { return childCount; }
		public Transform GetChild(int i) { return Children().ElementAt(i); }
		public Transform FindChild(string path) { return Find(path); }
		public Transform Find(string path)
		{
			Transform cur = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = cur.Children().FirstOrDefault(c => c.name == part);
				if (next == null)
				{
					// Under a placeholder, a missing child is created instead of returning null as
					// Unity's Find does.
					if (!cur.m_gameObject.m_placeholder) return null;
					next = Engine.Placeholder(part, cur).transform;
				}
				cur = next;
			}
			return cur;
		}
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.m_parent) if (t == p) return true; return false; }
		public void DetachChildren() { foreach (Transform c in Children()) c.parent = null; }
	}
}
