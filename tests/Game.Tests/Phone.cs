using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's scene is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShotDuel.Tests
{
	// The game as the player starts it: in this process (one Root for all tests), or as its own process.
	public static class Phone
	{
		// The game-server stand-in, on a free loopback port, for the whole test run; every request goes there.
		public static string ServerBase;
		/// <summary>
		/// Written from the server's output thread, so every read or clear takes its lock.
		/// </summary>
		public static readonly System.Collections.Generic.List<string> ServerLog = new System.Collections.Generic.List<string>();

		// A loopback port that nothing listens on.
		public static int FreePort()
		{
			// Port 0 lets the system pick a free port. Stopping the probe leaves it free for the
			// caller.
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		static void StartServer()
		{
			int port = FreePort();
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Top(), "stubs/GameServer/bin/Debug/net10.0/GameServer.dll") + "\" " + port)
			{
				RedirectStandardOutput = true, UseShellExecute = false
			};
			Process server = Process.Start(info);
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch (Exception) { } };
			server.OutputDataReceived += (s, e) => { if (e.Data != null) lock (ServerLog) ServerLog.Add(e.Data); };
			server.BeginOutputReadLine();
			// Waits up to 200 × 50 ms = 10 s for the server to print LISTENING.
			for (int i = 0; i < 200 && !ServerHas("LISTENING"); i++) System.Threading.Thread.Sleep(50);
			Assert.True(ServerHas("LISTENING"), "the game server did not start");
			ServerBase = "http://127.0.0.1:" + port;
			// Set only once the server answers, since the in-process game sends every request to
			// this base.
			Environment.SetEnvironmentVariable("UNITY_WWW_BASE", ServerBase);
		}

		public static bool ServerHas(string text) { lock (ServerLog) return ServerLog.Exists(l => l.Contains(text)); }

		public static void Start()
		{
			if (ServerBase == null) StartServer();
			// One Root serves every test. It is made once and given a frame to start.
			if (Root.instance == null)
			{
				new GameObject("Root").AddComponent<Root>();
				Engine.Frame();
			}
			// A test that paused may have left the time scale at 0.
			Time.timeScale = 1;
		}

		// Back on the main screen, with no match running.
		public static void Home()
		{
			Start();
			// A running match is ended first, so the main screen is not shown over it.
			if (UnityEngine.Object.FindObjectOfType(typeof(Game)) != null) Court.EndMenuGame();
			Time.timeScale = 1;
			RootControl.changeScreen("MenuInicioNew");
			Device.Frames(0.2f);
		}

		public static string Screen() { Engine.Frame(); return Device.Screenshot(); }

		// Taps the middle of the image drawn for this object path, as a person would.
		public static void TapOn(string path)
		{
			// For example, "image X [tex] at 10,20 size 100x40" is tapped at 60,40. The path is
			// escaped so its characters match literally.
			Match m = Regex.Match(Screen(), "image " + Regex.Escape(path) + @" \[[^\]]*\] at (-?\d+),(-?\d+) size (\d+)x(\d+)");
			Assert.True(m.Success, path + " is not on the screen:\n" + Screen());
			float x = float.Parse(m.Groups[1].Value), y = float.Parse(m.Groups[2].Value);
			Device.Tap(x + float.Parse(m.Groups[3].Value) / 2, y + float.Parse(m.Groups[4].Value) / 2);
		}

		// From the main screen to a running match of that mode, past its intro.
		public static global::Game StartMatch(string mode)
		{
			Home();
			TapOn("MenuInicioNew/Jugar");
			TapOn("MenuEligeModoNew/" + mode);
			TapOn("MenuSeleccionJugadorNew/Play");
			// Eight seconds of frames take the match past its intro.
			Device.Frames(8);
			return (global::Game)UnityEngine.Object.FindObjectOfType(typeof(global::Game));
		}

		// A drag that starts on the ball, upwards.
		public static void Shoot()
		{
			// The drag starts on the ball's screen point and goes 300 pixels up in 0.3 s.
			Vector3 p = Camera.main.WorldToScreenPoint(Court.GetBallHighDetail().transform.position);
			Device.Drag(p.x, p.y, p.x, p.y + 300, 0.3f);
			Device.Frames(2);
		}

		static string Top()
		{
			string d = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(d, "README.md"))) d = Path.GetDirectoryName(d);
			return d;
		}

		// A name for a saved-data file that does not exist yet: a first start.
		public static string NewPrefsFile()
		{
			string file = Path.GetTempFileName();
			// Deleting the temp file leaves a unique name with nothing behind it.
			File.Delete(file);
			return file;
		}

		// A new saved-data file holding this process's saved data plus what save sets: an earlier start.
		public static string SavedFile(Action save)
		{
			string prefs = NewPrefsFile();
			// While save runs, saved data goes to this file. The finally clears the variable so
			// later saves in this process go back to normal.
			Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
			try { save(); }
			finally { Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", null); }
			return prefs;
		}

		// Starts stubs/Player with the commands on its input; returns what it printed.
		public static string Run(string commands, string prefsFile = null)
		{
			if (ServerBase == null) StartServer();
			string dll = Path.Combine(Top(), "stubs/Player/bin/Debug/net10.0/Player.dll");
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
			{
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
			};
			info.Environment["UNITY_PLAYERPREFS"] = prefsFile ?? "";
			info.Environment["UNITY_WWW_BASE"] = ServerBase;
			using (Process p = Process.Start(info))
			{
				// Standard error is drained so a full error pipe cannot block the player.
				p.ErrorDataReceived += (s, e) => { };
				p.BeginErrorReadLine();
				// Carriage returns are dropped so commands split on newlines only. The final quit
				// ends the player, and closing input marks the end.
				p.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
				p.StandardInput.Close();
				string output = p.StandardOutput.ReadToEnd();
				// The player gets two minutes to end.
				Assert.True(p.WaitForExit(120000), "the player did not end");
				return output;
			}
		}
	}
}
