// Stand-in for the Unity engine: input from one finger (seen as the mouse and as a touch) and keys,
// the screen, the application and the platform services the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, A, Escape, Space, Return, Backspace, Menu }
	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		// What the device asks for this frame.
		internal static bool s_fingerDown; internal static Vector2 s_fingerPos;
		internal static HashSet<KeyCode> s_keysHeld = new HashSet<KeyCode>();
		static bool s_wasDown, s_down, s_downEdge, s_upEdge; static Vector2 s_pos, s_lastPos;
		static HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_lastKeys = new HashSet<KeyCode>();
		static Touch[] s_touches = new Touch[0];

		internal static void Reset() { s_fingerDown = s_wasDown = s_down = s_downEdge = s_upEdge = false; s_keysHeld.Clear(); s_keys.Clear(); s_lastKeys.Clear(); s_touches = new Touch[0]; }

		internal static void BeginFrame()
		{
			s_lastKeys = s_keys; s_keys = new HashSet<KeyCode>(s_keysHeld);
			s_lastPos = s_pos;
			s_downEdge = s_fingerDown && !s_wasDown;
			s_upEdge = !s_fingerDown && s_wasDown;
			if (s_fingerDown) s_pos = s_fingerPos;
			s_down = s_fingerDown;
			if (s_down || s_upEdge)
			{
				Touch t = new Touch();
				// Every touch has fingerId 0 and tapCount 1, so a double tap never shows; in Unity
				// tapCount counts quick successive taps.
				t.position = s_pos; t.deltaPosition = s_downEdge ? Vector2.zero : s_pos - s_lastPos; t.tapCount = 1;
				t.phase = s_downEdge ? TouchPhase.Began : s_upEdge ? TouchPhase.Ended : t.deltaPosition.sqrMagnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
				s_touches = new Touch[] { t };
			}
			else s_touches = new Touch[0];
			s_wasDown = s_fingerDown;
		}

		public static Vector3 mousePosition { get { return new Vector3(s_pos.x, s_pos.y, 0); } }
		/// <summary>
		/// The button name is ignored and every button reads the single finger, where Unity looks
		/// up the named virtual button.
		/// </summary>
		public static bool GetButtonDown(string b) { return s_downEdge; }
		public static bool GetButton(string b) { return s_down; }
		public static bool GetButtonUp(string b) { return s_upEdge; }
		public static bool GetMouseButtonDown(int b) { return s_downEdge; }
		public static bool GetMouseButton(int b) { return s_down; }
		public static bool GetMouseButtonUp(int b) { return s_upEdge; }
		public static int touchCount { get { return s_touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static Touch GetTouch(int i) { return s_touches[i]; }
		public static bool GetKey(KeyCode k) { return s_keys.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return s_keys.Contains(k) && !s_lastKeys.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !s_keys.Contains(k) && s_lastKeys.Contains(k); }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
		public static int sleepTimeout;
	}

	// What the device shows a person beside the screen: opened URLs, vibrations, quitting, prompts.
	public static class DeviceEvents
	{
		public static List<string> Log = new List<string>();
		public static event Action<string> Reported;
		public static void Report(string line) { Log.Add(line); if (Reported != null) Reported(line); }
	}

	public static class Application
	{
		/// <summary>
		/// The platform is always Android and isEditor always false, whatever machine runs this;
		/// Unity reports the real platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool quitRequested;
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>
		/// The URL is only recorded in DeviceEvents and nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { DeviceEvents.Report("OPEN URL " + url); }
		/// <summary>
		/// Quit only sets quitRequested and records a line, and the process goes on, whereas
		/// Unity's player closes.
		/// </summary>
		public static void Quit() { quitRequested = true; DeviceEvents.Report("QUIT"); }
		public static void ExternalCall(string f, params object[] args) { Debug.Log("ExternalCall " + f); }
	}

	public static class Handheld
	{
		public static void Vibrate() { DeviceEvents.Report("VIBRATE"); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? "standin-device-0001"; } }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard s_open;
		public string text = "";
		public bool active = true;
		public bool done;
		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default, false, false, false); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure)
		{
			s_open = new TouchScreenKeyboard(); s_open.text = text ?? "";
			DeviceEvents.Report("KEYBOARD OPEN" + (secure ? " (secure)" : ""));
			return s_open;
		}
		// The device types into the open keyboard and closes it.
		public static bool Type(string text)
		{
			if (s_open == null) return false;
			s_open.text = text; s_open.done = true; s_open.active = false; s_open = null;
			return true;
		}
	}

	public static class Debug
	{
		public static void Log(object o) { Console.Error.WriteLine(o); }
		public static void LogWarning(object o) { Console.Error.WriteLine("Warning: " + o); }
		public static void LogError(object o) { Console.Error.WriteLine("Error: " + o); }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float t) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c, float t) { }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}
}

namespace UnityEngine
{
	public enum SystemLanguage { English, Spanish, Unknown }
}
