/*
 * Drives the main screen and its option screens. Tests in this process tap drawn images by their
 * path and read the screenshot text. The restart tests use Phone.Run with a shared prefs file, so
 * a later process sees what an earlier one saved. The clock test switches the current culture and
 * restores it in finally.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace ShotDuel.Tests
{
	// The start and the main screens, driven as the player joins them.
	public class StartTests
	{
		[Fact]
		public void MainScreenShowsItsButtons()
		{
			Phone.Home();
			string screen = Phone.Screen();
			foreach (string part in new[] { "Background", "Web", "Opciones", "Silencio", "Jugar", "Dudes", "Ranking" })
				Assert.Contains("image MenuInicioNew/" + part + " ", screen);
		}

		[Fact]
		public void SilencioMutesAndUnmutesAndTheStateSurvivesARestart()
		{
			string prefs = Phone.NewPrefsFile();
			Assert.Contains("MenuInicioNew/Silencio [UI/Textures/Botones/btnVolumenOn]", Phone.Run("tap 563 778\nscreen", prefs));
			string second = Phone.Run("screen\ntap 563 778\nscreen", prefs);
			// Across three processes that share one prefs file, the icon shows On, then goes from
			// On to Off, and the third start still shows Off, so the muted state was saved.
			Assert.Matches("(?s)btnVolumenOn.*btnVolumenOff", second);
			string third = Phone.Run("screen\ntap 563 874\nscreen", prefs);
			Assert.Contains("MenuInicioNew/Silencio [UI/Textures/Botones/btnVolumenOff]", third);
			// The language of the first start (English) is not lost when the sound is saved.
			Assert.Contains("\"OPTIONS\"", third);
		}

		[Fact]
		public void WebOpensThePortal()
		{
			Phone.Home();
			DeviceEvents.Log.Clear();
			Phone.TapOn("MenuInicioNew/Web");
			Assert.Contains("OPEN URL http://www.prineren.example/?utm_source=mobile&utm_medium=android&utm_campaign=bd3p", DeviceEvents.Log);
		}

		[Fact]
		public void SpanishChangesTheTextsAndSurvivesARestart()
		{
			string prefs = Phone.NewPrefsFile();
			string first = Phone.Run("tap 563 874\nscreen\ntap 320 326\ntap 320 240\nscreen", prefs);
			Assert.Matches("(?s)\"OPTIONS\".*\"OPCIONES\"", first);
			// A new process on the same prefs file still shows the Spanish title, so the language
			// choice was saved.
			Assert.Contains("\"OPCIONES\"", Phone.Run("tap 563 874\nscreen", prefs));
		}

		[Fact]
		public void SoundScreenTogglesMusicAndFx()
		{
			Phone.Home();
			Phone.TapOn("MenuInicioNew/Opciones");
			Phone.TapOn("MenuOpcionesNew/Sonido");
			bool music = SoundManager.GetSoundState(), fx = SoundManager.GetFxState();
			Phone.TapOn("MenuSonidoNew/Musica");
			Assert.Equal(!music, SoundManager.GetSoundState());
			// Toggling music leaves the fx state alone. The taps that follow toggle both back, so
			// later tests start from the same sound settings.
			Assert.Equal(fx, SoundManager.GetFxState());
			Phone.TapOn("MenuSonidoNew/FX");
			Assert.Equal(!fx, SoundManager.GetFxState());
			Phone.TapOn("MenuSonidoNew/Musica");
			Phone.TapOn("MenuSonidoNew/FX");
			Assert.Equal(music, SoundManager.GetSoundState());
		}

		[Fact]
		public void HelpPagesGoForwardAndBack()
		{
			Phone.Home();
			Phone.TapOn("MenuInicioNew/Opciones");
			Phone.TapOn("MenuOpcionesNew/Ayuda");
			Assert.Contains("\"Welcome\"", Phone.Screen());
			Phone.TapOn("MenuAyudaNew/Next");
			Device.Frames(0.5f);
			Assert.DoesNotContain("\"Welcome\"", Phone.Screen());
			Assert.Contains("\"How to play\"", Phone.Screen());
			Phone.TapOn("MenuAyudaNew/Prev");
			Device.Frames(0.5f);
			Assert.Contains("\"Welcome\"", Phone.Screen());
		}

		[Fact]
		public void BackKeyAndBackButtonsReturn()
		{
			Phone.Home();
			Phone.TapOn("MenuInicioNew/Opciones");
			foreach (string option in new[] { "Ayuda", "Idioma", "Sonido" })
			{
				Phone.TapOn("MenuOpcionesNew/" + option);
				Assert.DoesNotContain("image MenuOpcionesNew/", Phone.Screen());
				// Escape works as back from each option screen. Further down it also works from
				// the mode screen reached through Jugar.
				Device.Key(KeyCode.Escape);
				Assert.Contains("image MenuOpcionesNew/", Phone.Screen());
			}
			Phone.TapOn("MenuOpcionesNew/Atras");
			Assert.Contains("image MenuInicioNew/", Phone.Screen());
			Phone.TapOn("MenuInicioNew/Jugar");
			Device.Key(KeyCode.Escape);
			Assert.Contains("image MenuInicioNew/", Phone.Screen());
		}

		static int ClockSeconds()
		{
			Match m = Regex.Match(Phone.Screen(), "text3d \"(\\d+):(\\d+):\\d\"");
			Assert.True(m.Success);
			// Turns the first two fields of the clock into seconds, for example "0:55:3" gives 0 ×
			// 60 + 55 = 55.
			return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
		}

		[Fact]
		public void JugarLeadsThroughModeAndPickerToAMatchWithARunningClock()
		{
			// A phone whose numbers have a decimal comma.
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
			try { PlayToTheClock(); }
			finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		}

		static void PlayToTheClock()
		{
			// With es-ES, 125.5 seconds still formats as 2 minutes and 05 seconds, with the
			// fraction dropped.
			Assert.Equal("0:2:05", Utils.GetTimeToStringSeconds(125.5f));
			Phone.Home();
			Phone.TapOn("MenuInicioNew/Jugar");
			Phone.TapOn("MenuEligeModoNew/Challenge");
			Assert.Contains("\"1/2\"", Phone.Screen());
			Phone.TapOn("MenuSeleccionJugadorNew/Next");
			Device.Frames(0.5f);
			Assert.Contains("\"2/2\"", Phone.Screen());
			Phone.TapOn("MenuSeleccionJugadorNew/Prev");
			Device.Frames(0.5f);
			Assert.Contains("\"1/2\"", Phone.Screen());
			Phone.TapOn("MenuSeleccionJugadorNew/Play");
			Assert.Equal(60, ClockSeconds());
			Device.Frames(10);
			Assert.Contains("image HUD/GUI_BarraMascara/MainTexture", Phone.Screen());
			// After Frames(10) the clock must have moved down from 60 into the range 50 to 58.
			Assert.InRange(ClockSeconds(), 50, 58);
			Phone.Home();
		}
	}
}
