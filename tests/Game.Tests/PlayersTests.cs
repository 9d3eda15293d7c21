/*
 * Checks players, coins and the coin shop, and also the profile and credits screens. Some tests
 * run in this process. Others use Phone.Run, which starts a separate player process, feeds it tap
 * and wait commands and returns the printed screens. Saved data reaches later starts through a
 * prefs file: NewPrefsFile stands for a first start, and SavedFile writes chosen values as an
 * earlier one.
 */
using System;
using UnityEngine;
using Xunit;

namespace ShotDuel.Tests
{
	// Dudes: players, unlocking with coins, the coin shop; and the profile and credits screens.
	public class PlayersTests
	{
		[Fact]
		public void AnAffordablePlayerUnlocksForCoinsForGoodAndJoinsThePicker()
		{
			string prefs = Phone.NewPrefsFile();
			// Both runs share one prefs file, so the unlock bought in the first run is still there
			// in the second.
			string first = Phone.Run("tap 320 216\ntap 576 432\nwait 0.5\ntap 576 432\nwait 0.5\nscreen\ntap 320 182\nscreen\ntap 64 883\nwait 0.5\nscreen", prefs);
			Assert.Contains("text \"Get for 5\"", first);
			Assert.Contains("MenuPlayerUnlockedNew/PlayerName [UI/Textures/Names/Jack LeeName]", first);
			// The coin count drawn on the players screen after the unlock is 0.
			Assert.Matches("(?s)You've unlocked.*MenuMostrarJugadoresNew.*text \"0\" at 593", first);
			string second = Phone.Run("tap 122 221\ntap 320 480\nscreen", prefs);
			// The Challenge picker reads 1/2 in StartTests, so 1/3 here shows the unlocked player
			// has joined it.
			Assert.Contains("\"1/3\"", second);
		}

		[Fact]
		public void TheNextStartKeepsTheLocksAndEachPlayersBestScore()
		{
			// Saved in one start (this one, writing to the file): El Duque locked, a best score of 75 for Scope.
			Phone.Home();
			float best = PlayerPrefs.GetFloat("Scope_RecordChallengePoints");
			string prefs = Phone.SavedFile(() =>
			{
				PlayerPrefs.SetInt("Idioma", 1);
				PlayerPrefs.SetFloat("Scope_RecordChallengePoints", 75);
				EncryptedPlayerPrefs.SetInt("ElDuque", 0);
			});
			// These put the values back for this process, so only the file holds the locked El
			// Duque and the score of 75.
			PlayerPrefs.SetFloat("Scope_RecordChallengePoints", best);
			EncryptedPlayerPrefs.SetInt("ElDuque", 1);
			string screen = Phone.Run("tap 122 221\ntap 320 480\nscreen\ntap 576 432\nwait 0.5\ntap 320 202\nwait 70\nscreen", prefs);
			Assert.Contains("\"1/1\"", screen);
			// With El Duque locked, the picker has a single page and no Next button.
			Assert.DoesNotContain("MenuSeleccionJugadorNew/Next", screen);
			Assert.Contains("text \"75 Pts\"", screen);
		}

		static void ToPage(int page)
		{
			Phone.Home();
			Phone.TapOn("MenuInicioNew/Dudes");
			for (int i = 0; i < page; i++) { Phone.TapOn("MenuMostrarJugadoresNew/Next"); Device.Frames(0.5f); }
		}

		[Fact]
		public void LockedPlayersShowWhatTheyNeedAndStayLocked()
		{
			Phone.Start();
			// Asking for more coins than the player owns leaves the count at 0, as the next assert
			// checks.
			Court.UsePlayerCoins(Court.GetPlayerCoins() + 10);
			Assert.Equal(0, Court.GetPlayerCoins());

			ToPage(2);
			Assert.Contains("Page2/boton [UI/Textures/Botones/BtnDesbloqOFF]", Phone.Screen());
			Phone.TapOn("MenuMostrarJugadoresNew/Carrusel/Page2/boton");
			// Tapping the button drawn as off leaves Jack Lee locked.
			Assert.True(GameConfig.IsPlayerLocked("Jack Lee"));
			Phone.TapOn("MenuMostrarJugadoresNew/Next");
			Device.Frames(0.5f);
			Assert.Contains("\"Unlock Jack Lee \\nfirst to get this player\"", Phone.Screen());
			Phone.TapOn("MenuMostrarJugadoresNew/Next");
			Device.Frames(0.5f);
			Assert.Contains("\"Unlock 3 players \\nfirst to get this player\"", Phone.Screen());
			// The page that needs three unlocks draws no button at all.
			Assert.DoesNotContain("boton", Phone.Screen());
		}

		[Fact]
		public void CoinShopListsThePacksAndOnlyAPaidPurchaseAddsCoins()
		{
			ToPage(0);
			int coins = Court.GetPlayerCoins();
			Phone.TapOn("MenuMostrarJugadoresNew/Coins");
			Device.Frames(0.2f);
			string shop = Phone.Screen();
			Assert.Contains("\"10 Prineren Coins  0,99 €\"", shop);
			Assert.Contains("\"150 Prineren Coins  9,99 €\"", shop);
			Phone.TapOn("MenuCompraMonedas/Pack_coins_10");
			Device.Frames(0.2f);
			Assert.Contains("\"Payment declined: unpaid\"", Phone.Screen());
			Assert.Equal(coins, Court.GetPlayerCoins());
			Phone.TapOn("MenuCompraMonedas/ErrorLayer/OKButton");
			Phone.TapOn("MenuCompraMonedas/Pack_coins_10");
			Device.Frames(0.2f);
			Assert.Contains("\"Payment declined: unpaid\"", Phone.Screen());
			Phone.TapOn("MenuCompraMonedas/ErrorLayer/OKButton");
			try
			{
				// While this flag is false every purchase is declined. The finally resets it, so
				// later tests also see declined payments.
				GoogleIAB.paymentsAccepted = true;
				Phone.TapOn("MenuCompraMonedas/Pack_coins_10");
				Device.Frames(0.2f);
			}
			finally { GoogleIAB.paymentsAccepted = false; }
			// Only the accepted purchase adds coins, exactly the 10 of the pack.
			Assert.Equal(coins + 10, Court.GetPlayerCoins());
			Phone.TapOn("MenuCompraMonedas/Atras");
			Assert.Contains("image MenuMostrarJugadoresNew/", Phone.Screen());
		}

		[Fact]
		public void ProfileRecordsShowWhatGameConfigSaved()
		{
			// Saved in one start (this one, writing to the file, in English), shown at the next.
			Phone.Home();
			string prefs = Phone.SavedFile(() =>
			{
				PlayerPrefs.SetFloat("CanastasFalladasSurvival", 13);
				PlayerPrefs.SetFloat("TotalTime", 125);
				PlayerPrefs.SetInt("Idioma", 1);
			});
			string screen = Phone.Run("tap 518 221\ntap 320 487\nscreen\ntap 64 883\nscreen", prefs);
			Assert.Contains("\"STATISTICS\"", screen);
			Assert.Matches("(?s)\"SURVIVAL MODE\".*\"Failed shots\".*\"13\"", screen);
			// The backreference makes "0:2:05", the saved 125 seconds, share its y position with
			// the "Game time" label.
			Assert.Matches("\"Game time\" at \\d+,(\\d+)\\ntext \"0:2:05\" at \\d+,\\1", screen);
			Assert.Matches("(?s)MenuHighScoresNew/Atras.*image MenuRecordsNew/", screen);
		}

		[Fact]
		public void CreditsOpenFromOptionsAndGoBack()
		{
			Phone.Home();
			Phone.TapOn("MenuInicioNew/Opciones");
			Phone.TapOn("MenuOpcionesNew/Creditos");
			Assert.Contains("image MenuCreditosNew/Title [UI/Textures/Botones/btnCreditos]", Phone.Screen());
			Phone.TapOn("MenuCreditosNew/Atras");
			Assert.Contains("image MenuOpcionesNew/", Phone.Screen());
		}
	}
}
