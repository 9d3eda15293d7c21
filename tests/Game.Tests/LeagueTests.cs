/*
 * The helpers drive the game by screen paths. ToLogin goes from home through Play to the Valbeza
 * login, and Type taps a box and types through the on-screen keyboard. Send fills only the fields
 * given, presses send and returns the screen a second later. PlayAs logs in, starts the first
 * player and waits 70 seconds, after which the tests expect the results screen. PlayerPrefs and
 * the logs carry over between steps, so a log is cleared right before the check that reads it.
 */
using UnityEngine;
using Xunit;

namespace ShotDuel.Tests
{
	// The Valbeza league against the game-server stand-in (accounts in stubs/GameServer/accounts.json).
	public class LeagueTests
	{
		static void ToLogin()
		{
			Phone.Home();
			Phone.TapOn("MenuInicioNew/Jugar");
			Phone.TapOn("MenuEligeModoNew/Valbeza");
		}

		static void Type(string box, string text)
		{
			Phone.TapOn("MenuLoginValbeza/" + box);
			Assert.True(TouchScreenKeyboard.Type(text));
			Device.Frames(0.1f);
		}

		static string Send(string user, string password)
		{
			if (user != null) Type("textBoxLogin", user);
			if (password != null) Type("textBoxPassword", password);
			Phone.TapOn("MenuLoginValbeza/SENDBUTTON");
			Device.Frames(1);
			return Phone.Screen();
		}

		static void PlayAs(string user, string password)
		{
			ToLogin();
			Send(user, password);
			Phone.TapOn("MenuSeleccionJugadorValbezaNew/Carrusel/Page0/Play");
			Device.Frames(70);
		}

		[Fact]
		public void LoginChecksTheFieldsAsksTheServerAndRemembersTheUser()
		{
			ToLogin();
			// With both fields empty, the client refuses before sending any request and shows its
			// own message.
			Assert.Contains("\"Fill your username and password\\ncorrectly\"", Send(null, null));
			Phone.TapOn("MenuLoginValbeza/ErrorLayer/OKButton");
			// A username with a space gets the same local message, so the client also checks the
			// form of the fields.
			Assert.Contains("\"Fill your username and password\\ncorrectly\"", Send("jugador 1", "canasta3"));
			Phone.TapOn("MenuLoginValbeza/ErrorLayer/OKButton");
			Assert.Contains("\"Wrong username or password\"", Send("jugador1", "malo"));
			Phone.TapOn("MenuLoginValbeza/ErrorLayer/OKButton");

			DeviceEvents.Log.Clear();
			Phone.TapOn("MenuLoginValbeza/RegistrateCaja");
			Assert.Contains("OPEN URL http://www.sports-portal.example/registro", DeviceEvents.Log);

			// With the tick set, a good login opens player selection. When the login screen is
			// reopened, it shows the saved user and a masked password.
			Phone.TapOn("MenuLoginValbeza/TickTextBox");
			Assert.Contains("image MenuSeleccionJugadorValbezaNew/", Send(null, "canasta3"));
			ToLogin();
			string again = Phone.Screen();
			Assert.Contains("text \"jugador1\"", again);
			Assert.Contains("text \"********\"", again);
			Phone.TapOn("MenuLoginValbeza/TickTextBox");

			// Without the tick, going back keeps nothing of what was typed.
			Type("textBoxLogin", "otro");
			Type("textBoxPassword", "clave");
			Phone.TapOn("MenuLoginValbeza/Atras");
			Assert.Equal("jugador1", PlayerPrefs.GetString("ValbezaUser"));
			Assert.Equal("canasta3", PlayerPrefs.GetString("ValbezaPassword"));
		}

		[Fact]
		public void OnlyPlayersTheServerAllowsArePlayable()
		{
			ToLogin();
			Send("jugador1", "canasta3");
			// The trailing space makes the match Page0's Play button itself, not an object whose
			// path merely starts with it.
			Assert.Contains("image MenuSeleccionJugadorValbezaNew/Carrusel/Page0/Play ", Phone.Screen());
			Phone.TapOn("MenuSeleccionJugadorValbezaNew/Next");
			Device.Frames(0.5f);
			string octopus = Phone.Screen();
			Assert.Contains("\"Octopus se desbloquea con tu\\nabono de temporada\"", octopus);
			Assert.DoesNotContain("Page1/Play", octopus);
			DeviceEvents.Log.Clear();
			Phone.TapOn("MenuSeleccionJugadorValbezaNew/Carrusel/Page1/BlackStripe/ButtonLink");
			Assert.Contains("OPEN URL http://www.sports-portal.example/abono", DeviceEvents.Log);
		}

		[Fact]
		public void TheScoreIsSentAndARefusalCanBeRetried()
		{
			PlayAs("socia2", "triple22");
			Device.Frames(1);
			Assert.Contains("\"Thank you\"", Phone.Screen());
			Assert.True(Phone.ServerHas("SCORE 102 Namloc 0"));
			Phone.TapOn("MenuResultadosChallengeNew/ErrorLayer/OKButton");
			Phone.TapOn("MenuResultadosChallengeNew/Salir");
			DeviceEvents.Log.Clear();
			Phone.TapOn("MenuReintentarNew/Ranking");
			Assert.Contains("OPEN URL http://www.league-portal.example/participa/basketdudes/ranking", DeviceEvents.Log);

			Phone.TapOn("MenuReintentarNew/Replay");
			string token = PlayerPrefs.GetString("ValbezaToken");
			// A token the server never issued gets -1 from send_data. The screen shows this as a
			// connection error once the 71 seconds of the replayed match have passed.
			PlayerPrefs.SetString("ValbezaToken", "stale");
			Device.Frames(71);
			Assert.Contains("\"Connection error\"", Phone.Screen());
			Phone.TapOn("MenuResultadosChallengeNew/ErrorLayer/OKButton");
			PlayerPrefs.SetString("ValbezaToken", token);
			// With the real token back and the log cleared, only the retry can put the score line
			// there.
			lock (Phone.ServerLog) Phone.ServerLog.Clear();
			Phone.TapOn("MenuResultadosChallengeNew/TryAgain");
			Device.Frames(1);
			Assert.Contains("\"Thank you\"", Phone.Screen());
			Assert.True(Phone.ServerHas("SCORE 102 Namloc 0"));

			// A reply that is not the service's answer is an error that can be retried too.
			Phone.TapOn("MenuResultadosChallengeNew/ErrorLayer/OKButton");
			Phone.TapOn("MenuResultadosChallengeNew/Salir");
			Phone.TapOn("MenuReintentarNew/Replay");
			System.Environment.SetEnvironmentVariable("UNITY_WWW_BASE", NotTheService());
			try { Device.Frames(71); }
			finally { System.Environment.SetEnvironmentVariable("UNITY_WWW_BASE", Phone.ServerBase); }
			Phone.TapOn("MenuResultadosChallengeNew/ErrorLayer/OKButton");
			Phone.TapOn("MenuResultadosChallengeNew/TryAgain");
			Device.Frames(1);
			Assert.Contains("\"Thank you\"", Phone.Screen());
		}

		// A server on this machine that answers every request with a web page.
		static string NotTheService()
		{
			int port = Phone.FreePort();
			System.Net.HttpListener page = new System.Net.HttpListener();
			page.Prefixes.Add("http://127.0.0.1:" + port + "/");
			page.Start();
			System.Threading.Tasks.Task.Run(() =>
			{
				while (page.IsListening)
				{
					// Every reply keeps HttpListener's default status 200, so the game gets a
					// success whose body is not the service's JSON.
					System.Net.HttpListenerContext c = page.GetContext();
					byte[] body = System.Text.Encoding.UTF8.GetBytes("<html>Mantenimiento</html>");
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			});
			return "http://127.0.0.1:" + port;
		}

		[Fact]
		public void MatchEventsReachTheServerAndLeaveTheQueue()
		{
			lock (Phone.ServerLog) Phone.ServerLog.Clear();
			PlayAs("socia2", "triple22");
			Phone.TapOn("MenuResultadosChallengeNew/ErrorLayer/OKButton");
			Phone.TapOn("MenuResultadosChallengeNew/Salir");
			Phone.TapOn("MenuReintentarNew/Replay");
			Device.Frames(1);
			Assert.True(Phone.ServerHas("/e00009/f00004/p00003/99999/m00003/"), "start event");
			Assert.True(Phone.ServerHas("/e00010/f00004/p00003/99999/m00003/"), "end event");
			BIInterface.SaveEventsToDisk();
			// After saving, none of the stored slots BIEvent#0 to #99 may hold a path starting
			// with /e0001.
			for (int i = 0; i < 100; i++)
				Assert.DoesNotContain("/e0001", PlayerPrefs.GetString("BIEvent#" + i));
			Phone.Home();
		}
	}
}
