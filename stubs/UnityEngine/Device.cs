// Stand-in for the phone the Unity player runs on: a console device that reads typed commands
// (tap, drag, wait, key, type, screen, quit), turns them into one finger and keys, runs the frames,
// and prints what is drawn and what the device does (opened URLs, vibration, quitting).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Device
	{
		TextReader m_in; TextWriter m_out;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public Device(TextReader input, TextWriter output)
		{
			m_in = input; m_out = output;
			DeviceEvents.Reported += line => m_out.WriteLine(line);
		}

		// Reads commands until "quit", the end of the input, or the game quits.
		public void Run()
		{
			Engine.Frame();
			string line;
			while (!Application.quitRequested && (line = m_in.ReadLine()) != null)
			{
				if (!Execute(line)) break;
				m_out.Flush();
			}
			m_out.Flush();
		}

		static float F(string s) { return float.Parse(s, Inv); }
		public static void Frames(float seconds) { int n = Math.Max(1, (int)Math.Round(seconds / Time.Step)); for (int i = 0; i < n; i++) Engine.Frame(); }

		// Runs one command; false when the device is told to stop.
		public bool Execute(string line)
		{
			string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) return true;
			try
			{
				switch (a[0])
				{
					case "tap": Tap(F(a[1]), F(a[2])); break;
					case "drag": Drag(F(a[1]), F(a[2]), F(a[3]), F(a[4]), a.Length > 5 ? F(a[5]) : 0.3f); break;
					case "wait": Frames(F(a[1])); break;
					case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); break;
					case "type":
						if (!TouchScreenKeyboard.Type(line.Trim().Length > 5 ? line.Trim().Substring(5) : "")) m_out.WriteLine("no keyboard is open");
						Engine.Frame(); break;
					case "screen": Engine.Frame(); m_out.Write(Screenshot()); break;
					case "quit": Engine.Broadcast("OnApplicationQuit"); return false;
					default: m_out.WriteLine("unknown command: " + a[0]); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				m_out.WriteLine("bad command: " + line);
			}
			return true;
		}

		public static void Tap(float x, float y)
		{
			Input.s_fingerPos = new Vector2(x, y); Input.s_fingerDown = true;
			Frames(0.1f);
			Input.s_fingerDown = false;
			Engine.Frame(); Engine.Frame();
		}

		public static void Drag(float x1, float y1, float x2, float y2, float seconds)
		{
			Input.s_fingerPos = new Vector2(x1, y1); Input.s_fingerDown = true;
			Engine.Frame();
			int n = Math.Max(1, (int)Math.Round(seconds / Time.Step));
			for (int i = 1; i <= n; i++)
			{
				Input.s_fingerPos = new Vector2(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n);
				Engine.Frame();
			}
			Input.s_fingerDown = false;
			Engine.Frame(); Engine.Frame();
		}

		public static void Key(KeyCode k)
		{
			Input.s_keysHeld.Add(k); Engine.Frame();
			Input.s_keysHeld.Remove(k); Engine.Frame();
		}

		static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

		static bool OnScreen(Rect r) { return r.xMax >= 0 && r.x <= Screen.width && r.yMax >= 0 && r.y <= Screen.height; }

		// What is drawn, back to front.
		public static string Screenshot()
		{
			Camera cam = Engine.AllComponents().OfType<Camera>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
			var items = new List<KeyValuePair<float, string>>();
			foreach (Component c in Engine.AllComponents().ToArray())
			{
				if (!c.gameObject.activeInHierarchy || c.m_destroyed) continue;
				GUITexture gt = c as GUITexture;
				if (gt != null && gt.enabled && OnScreen(gt.GetScreenRect()))
				{
					Rect r = gt.GetScreenRect();
					items.Add(new KeyValuePair<float, string>(c.transform.position.z, string.Format(Inv, "image {0} [{1}] at {2:0},{3:0} size {4:0}x{5:0}",
						Path(c.transform), gt.texture == null ? "" : gt.texture.name, r.x, r.y, r.width, r.height)));
				}
				GUIText tx = c as GUIText;
				if (tx != null && tx.enabled && !string.IsNullOrEmpty(tx.text) && OnScreen(new Rect(tx.ScreenPoint().x, tx.ScreenPoint().y, 0, 0)))
				{
					Vector2 p = tx.ScreenPoint();
					items.Add(new KeyValuePair<float, string>(c.transform.position.z, string.Format(Inv, "text \"{0}\" at {1:0},{2:0}", tx.text.Replace("\n", "\\n"), p.x, p.y)));
				}
				TextMesh tm = c as TextMesh;
				if (tm != null && !string.IsNullOrEmpty(tm.text))
				{
					Renderer rd = c.gameObject.m_components.OfType<Renderer>().FirstOrDefault();
					if (rd != null && !rd.enabled) continue;
					Vector3 p = cam != null ? cam.WorldToScreenPoint(c.transform.position) : c.transform.position;
					items.Add(new KeyValuePair<float, string>(-1000, string.Format(Inv, "text3d \"{0}\" at {1:0},{2:0}", tm.text.Replace("\n", "\\n"), p.x, p.y)));
				}
			}
			return string.Concat(items.OrderBy(i => i.Key).Select(i => i.Value + "\n")) + "--\n";
		}
	}
}
