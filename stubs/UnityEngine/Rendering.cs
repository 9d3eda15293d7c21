// Stand-in for the Unity engine: assets (textures, fonts, materials, shaders), Resources with blank
// placeholders, renderers, GUITexture / GUIText / TextMesh, GUIStyle, the immediate GUI, camera and light.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextAlignment { Left, Center, Right }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int w, int h) { width = w; height = h; }
	}
	public class Font : Object
	{
		Material m_material;
		public Material material { get { if (m_material == null) m_material = new Material(); return m_material; } set { m_material = value; } }
	}
	public class Shader : Object
	{
		/// <summary>
		/// Returns a new shader for any name; Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}
	public class Material : Object
	{
		Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Material() { }
		public Material(Material m) { color = m.color; mainTexture = m.mainTexture; shader = m.shader; m_colors = new Dictionary<string, Color>(m.m_colors); }
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; else m_colors[n] = c; }
		public Color GetColor(string n) { Color c; return n == "_Color" ? color : m_colors.TryGetValue(n, out c) ? c : Color.white; }
		/// <summary>
		/// Always true; Unity answers from the properties the shader declares.
		/// </summary>
		public bool HasProperty(string n) { return true; }
	}

	public static class Resources
	{
		// A blank asset of the asked kind: the checkout has no art.
		public static Object Load(string path) { return Load(path, null); }
		/// <summary>
		/// Never null here; Unity returns null when no resource has the path.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string leaf = path.Substring(path.LastIndexOf('/') + 1);
			if (type == null)
			{
				if (path.Contains("Fonts/")) type = typeof(Font);
				else if (path.Contains("Sounds/")) type = typeof(AudioClip);
				else if (path.Contains("Textures/") || path.StartsWith("UI/")) type = typeof(Texture2D);
				else type = typeof(GameObject);
			}
			Object o;
			if (type == typeof(GameObject)) o = Engine.Placeholder(leaf, null, false);
			else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(64, 64);
			else if (type == typeof(AudioClip)) o = new AudioClip(1f);
			else if (type == typeof(AnimationClip)) o = new AnimationClip();
			else o = (Object)Activator.CreateInstance(type, true);
			o.name = type == typeof(Texture2D) ? path : leaf;
			return o;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static void UnloadAsset(Object o) { }
		public static void UnloadUnusedAssets() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_material;
		public Material material { get { if (m_material == null) m_material = new Material(); return m_material; } set { m_material = value; } }
		/// <summary>
		/// Shares one Material with material; in Unity, reading material gives this renderer its
		/// own copy of the shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new Material[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		internal override void AfterClone(Component from) { if (m_material != null) m_material = new Material(m_material); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 p) { return ScreenRect().Contains(p); }
		internal virtual Rect ScreenRect() { return new Rect(); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Rect GetScreenRect() { return ScreenRect(); }
		internal override Rect ScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y, s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Vector2 pixelOffset;
		public float lineSpacing = 1;
		public Color color = Color.white;
		Material m_material;
		public Material material { get { if (m_material == null) m_material = new Material(); return m_material; } set { m_material = value; } }
		internal Vector2 ScreenPoint() { Vector3 p = transform.position; return new Vector2(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public float characterSize = 1;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
		public float lineSpacing = 1;
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string t) { text = t; }
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		// Plain measuring: about half the font size a character, one font size a line.
		public Vector2 CalcSize(GUIContent c)
		{
			int size = fontSize > 0 ? fontSize : 16;
			string[] lines = (c.text ?? "").Split('\n');
			return new Vector2(lines.Max(l => l.Length) * size * 0.5f, lines.Length * size);
		}
	}

	// The immediate-mode GUI draws nothing here (only the debug overlay uses it).
	public static class GUI
	{
		public static Color color = Color.white;
		public static void Label(Rect r, string t) { }
		public static void Label(Rect r, string t, GUIStyle s) { }
		public static void Box(Rect r, string t) { }
		public static bool Button(Rect r, string t) { return false; }
		public static void BeginGroup(Rect r) { }
		public static void EndGroup() { }
		public static float HorizontalSlider(Rect r, float v, float a, float b) { return v; }
		public static float VerticalSlider(Rect r, float v, float a, float b) { return v; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		/// <summary>
		/// Looks the camera up by object name; Unity finds the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return GameObject.Find("Main Camera").GetComponent<Camera>(); } }
		public static Camera mainCamera { get { return main; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float vx = l.z == 0 ? 0 : l.x / (l.z * t * aspect), vy = l.z == 0 ? 0 : l.y / (l.z * t);
			return new Vector3((vx + 1) * 0.5f * Screen.width, (vy + 1) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float vx = s.x / Screen.width * 2 - 1, vy = s.y / Screen.height * 2 - 1;
			Vector3 l = new Vector3(vx * t * aspect * s.z, vy * t * s.z, s.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
		public float range = 10;
	}
}
