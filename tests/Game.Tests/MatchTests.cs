/*
 * Drives whole matches through the game running in this process. Phone.StartMatch taps its way
 * from the main screen into a running match, and Device.Frames and Engine.Frame move the engine
 * on. The checks then read the screenshot text, the Court getters and PlayerPrefs. Other tests
 * build inputs by hand and call ShotCalculation, ScoreManager, PowerBar and the reward table
 * directly. The scene is shared and tests run one at a time, so several tests finish with
 * Phone.Home to leave no match running for the next one.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace ShotDuel.Tests
{
	// A whole match, from the player picker to the results and back, and the rules it rests on.
	public class MatchTests
	{
		[Fact]
		public void ChallengeMatchEndsOnItsResultsWithTheShotsAndRecordsSaved()
		{
			// Saved counters outlive each test in this process, so the asserts compare against
			// these starting values rather than fixed numbers.
			float played = PlayerPrefs.GetFloat("PartidasJugadas"), missed = PlayerPrefs.GetFloat("CanastasFalladasChallenge");
			Phone.StartMatch("Challenge");
			Phone.Shoot();
			Device.Frames(1);
			Phone.Shoot();
			// Frames(70) goes past the end of a Challenge match, whose clock starts at 60 in
			// StartTests, so the results screen is up by the next assert.
			Device.Frames(70);
			Assert.Contains("image MenuResultadosChallengeNew/", Phone.Screen());
			GameScoresResult result = Court.GetGameScoresChallenge();
			Assert.Equal(GameScoresResult.BallType.Failed, result.m_shotsResult[0]);
			Assert.Equal(GameScoresResult.BallType.Failed, result.m_shotsResult[1]);
			// Both shots count as failed, and the slot for a ball never thrown stays NotShot, so
			// the result keeps a slot for every ball, shot or not.
			Assert.Equal(GameScoresResult.BallType.NotShot, result.m_shotsResult[2]);
			Assert.Equal(played + 1, PlayerPrefs.GetFloat("PartidasJugadas"));
			// Two failed shots in the match add exactly 2 to the saved Challenge miss count.
			Assert.Equal(missed + 2, PlayerPrefs.GetFloat("CanastasFalladasChallenge"));

			// The log is cleared so that entries 0 and 1 are exactly the URLs opened by the two
			// taps, in tap order.
			DeviceEvents.Log.Clear();
			Phone.TapOn("MenuResultadosChallengeNew/Twitter");
			Phone.TapOn("MenuResultadosChallengeNew/Facebook");
			Assert.StartsWith("OPEN URL https://twitter.com/share?text=", DeviceEvents.Log[0]);
			Assert.StartsWith("OPEN URL https://www.facebook.com/dialog/feed?", DeviceEvents.Log[1]);
		}

		[Fact]
		public void SurvivalMadeShotRegisteredByItsBallAddsSeconds()
		{
			global::Game game = Phone.StartMatch("Survival");
			GameObject ball = Court.GetBall(0);
			// Ball.Shot is called directly instead of a drag. The ball then gets physics and a
			// downward velocity, so the basket is registered by the ball itself.
			ball.GetComponent<Ball>().Shot(game, (byte)ShotCalculation.ShootType.Normal, false, 0, game.GetHUD().gameObject, Color.white);
			ball.rigidbody.isKinematic = false;
			ball.rigidbody.velocity = Vector3.down;
			Device.Frames(40);
			Assert.Contains("image MenuResultadosSurvivalNew/", Phone.Screen());
			MenuResultadosSurvival.SurvivalResults result = Court.GetGameScoresSurvival();
			Assert.Equal(1, result.scored);
			// One made Survival basket leaves the recorded game time one above
			// Blackboard.survivalGameTime.
			Assert.Equal(Blackboard.survivalGameTime + 1, result.gameTime);
		}

		[Fact]
		public void PauseResumesOrQuitsAfterConfirmation()
		{
			global::Game game = Phone.StartMatch("Challenge");
			Device.Tap(600, 900);
			Assert.Contains("image MenuOpcionesInGameNew/", Phone.Screen());
			// Pausing sets timeScale to 0 and raises the pause flag, and Salir undoes both and
			// goes back to play.
			Assert.Equal(0, Time.timeScale);
			Assert.True(Court.GetPauseInGame());
			Phone.TapOn("MenuOpcionesInGameNew/Salir");
			Assert.DoesNotContain("image MenuOpcionesInGameNew/", Phone.Screen());
			Assert.Equal(1, Time.timeScale);
			Assert.False(Court.GetPauseInGame());
			// The HUD's toggle hides it and brings it back.
			game.GetHUD().ShowHideHud();
			Assert.False(game.GetHUD().gameObject.activeSelf);
			game.GetHUD().ShowHideHud();
			Assert.True(game.GetHUD().gameObject.activeSelf);

			Device.Tap(600, 900);
			Phone.TapOn("MenuOpcionesInGameNew/Atras");
			// No returns to the pause menu, so Atras can be tapped again. Si then ends the match,
			// destroys the Game and sets timeScale back to 1, so quitting from pause does not
			// leave the engine stopped.
			Phone.TapOn("MenuConfirmaSalirNew/No");
			Phone.TapOn("MenuOpcionesInGameNew/Atras");
			Phone.TapOn("MenuConfirmaSalirNew/Si");
			Assert.Contains("image MenuInicioNew/", Phone.Screen());
			Assert.Null(Object.FindObjectOfType(typeof(global::Game)));
			Assert.Equal(1, Time.timeScale);
		}

		[Fact]
		public void ReplayFromTheRetryScreenStartsANewMatch()
		{
			global::Game first = Phone.StartMatch("Challenge");
			Device.Frames(70);
			Phone.TapOn("MenuResultadosChallengeNew/Salir");
			Phone.TapOn("MenuReintentarNew/Replay");
			global::Game second = (global::Game)Object.FindObjectOfType(typeof(global::Game));
			Assert.NotNull(second);
			// NotSame proves Replay built a new Game rather than reusing the finished one, and the
			// Intro state shows it starts from the beginning.
			Assert.NotSame(first, second);
			Assert.Equal(global::Game.GameState.Intro, second.GetGameState());
			Phone.Home();
		}

		// The aim bands by shooting stat; the power result decides between perfect, clean and miss.
		[Theory]
		[InlineData(90, 17, PowerBar.PowerResult.Perfect, Blackboard.ShootType.Perfect)]
		[InlineData(89, 17, PowerBar.PowerResult.Perfect, Blackboard.ShootType.Ko)]
		[InlineData(80, 14, PowerBar.PowerResult.Perfect, Blackboard.ShootType.Perfect)]
		[InlineData(79, 14, PowerBar.PowerResult.Perfect, Blackboard.ShootType.Ko)]
		[InlineData(65, 12, PowerBar.PowerResult.Perfect, Blackboard.ShootType.Perfect)]
		[InlineData(64, 12, PowerBar.PowerResult.Perfect, Blackboard.ShootType.Ko)]
		[InlineData(64, 10, PowerBar.PowerResult.Perfect, Blackboard.ShootType.Perfect)]
		[InlineData(92, 5, PowerBar.PowerResult.Ok, Blackboard.ShootType.Ok)]
		[InlineData(92, 5, PowerBar.PowerResult.Up, Blackboard.ShootType.Ko)]
		[InlineData(92, 5, PowerBar.PowerResult.Down, Blackboard.ShootType.Ko)]
		public void ShotAngleBandsAndPower(int shoot, float angle, PowerBar.PowerResult power, Blackboard.ShootType expected)
		{
			Phone.Start();
			// The aim line runs from the previous ball point to 2 m above the aim plane's point (the origin here).
			Vector3 prev = new Vector3(0, 0, -2);
			// The aim line from prev (0,0,-2) to (0,2,0) rises at 45°, so the ball sits angle
			// degrees above it. For angle 17, a is 62° and ball is about (0, 0.883, -1.531).
			float a = (45 + angle) * Mathf.Deg2Rad;
			Vector3 ball = prev + new Vector3(0, Mathf.Sin(a), Mathf.Cos(a));
			PlayersInfo.CharacterData player = new PlayersInfo.CharacterData();
			player.shoot = shoot;
			// Taken together the rows bound the tolerance. A stat of 64 passes at 10° but not 12°,
			// 65 passes at 12°, 80 at 14° and 90 at 17°. At 5° with a stat of 92, the power result
			// alone picks Ok or Ko.
			Assert.Equal(expected, ShotCalculation.GetVectorShotCalculation(ball, prev, Vector3.zero, player, power));
		}

		[Fact]
		public void ShotErrorAndTimeErrorRules()
		{
			Phone.Start();
			InputInterface.SlideInfo slide = new InputInterface.SlideInfo();
			slide.initSlide = new Vector2(320, 100);
			slide.endSlide = new Vector2(320, 600);
			// A 500-pixel upward slide gives 0. The 840-pixel slide below gives 1.
			Assert.Equal(0, ShotCalculation.ShowShotError(slide));
			slide.endSlide = new Vector2(320, 940);
			Assert.Equal(1, ShotCalculation.ShowShotError(slide));
			Assert.Equal(0, ShotCalculation.GetTimeError(0.3f));
			// Just past the perfect time the error starts near zero.
			Assert.InRange(ShotCalculation.GetTimeError(0.41f), 0, 2);
		}

		[Fact]
		public void FireFollowsTheBallAndATallPlayerKeepsToHisClips()
		{
			Phone.StartMatch("Challenge");
			global::Player player = (global::Player)Object.FindObjectOfType(typeof(global::Player));
			// For the player picked by default, GetAnimName returns the Alto variant of the base
			// clip name.
			Assert.Equal("IddleAlto", player.GetAnimName("Iddle"));

			// Five in a row: the ball is on fire; the flames hide with the ball and come back with it.
			Court.SetOnFire(true);
			GameObject fire = ((FireBall)Object.FindObjectOfType(typeof(FireBall))).gameObject;
			Renderer flames = fire.renderer;
			Court.GetBallHighDetail().renderer.enabled = false;
			Device.Frames(0.1f);
			// The check passes whether the flames are hidden by deactivating their object or by
			// disabling their renderer.
			Assert.False(fire.activeSelf && flames.enabled);
			Court.GetBallHighDetail().renderer.enabled = true;
			Device.Frames(0.1f);
			Assert.True(fire.activeSelf && flames.enabled);
			Court.SetOnFire(false);

			// At the end of the match the player rests on the tall clips only.
			for (int i = 0; i < 70 * 30 && !player.animation.IsPlaying("RelaxAlto"); i++) Engine.Frame();
			Assert.True(player.animation.IsPlaying("IddleAlto"));
			Assert.False(player.animation.IsPlaying("Iddle"));
			Phone.Home();
		}

		[Fact]
		public void CameraShakesAsStrongAsAskedAndComesBack()
		{
			Phone.Home();
			Transform camera = Camera.main.transform;
			Vector3 home = camera.localPosition;
			Court.ShakeCamera(0.5f, 1f);
			float furthest = 0;
			for (int i = 0; i < 30; i++) { Engine.Frame(); furthest = Mathf.Max(furthest, (camera.localPosition - home).magnitude); }
			Assert.True(furthest > 0.2f);
			// After 30 frames the shake must have moved the camera more than 0.2 at some point and
			// must have left it back at its home position.
			Assert.Equal(home, camera.localPosition);
		}

		static float Score(int bonus, params byte[] shots)
		{
			// Reuses a running Game if there is one, otherwise starts a Challenge match. A new
			// ScoreManager is made on each call, so no score carries over from one call to the
			// next.
			global::Game game = (global::Game)Object.FindObjectOfType(typeof(global::Game)) ?? Phone.StartMatch("Challenge");
			ScoreManager score = ScriptableObject.CreateInstance<ScoreManager>();
			score.Init(game, global::Game.GameMode.Challenge, bonus, bonus);
			for (int i = 0; i < shots.Length; i++) score.AddScore(i, shots[i]);
			return score.GetCurrentScore();
		}

		/// <summary>
		/// Every row scores with a bonus of 2. For example, shots 1,0,1 give 2 for the first
		/// basket, nothing for the miss, and 2 again because the multiplier restarted, for 4 in
		/// all.
		/// </summary>
		[Fact]
		public void ScoreMultipliersAndBonuses()
		{
			// 1,2,3,4 times the bonus, then the tricolour ball x5, five in a row and the full rack.
			Assert.Equal(2 + 4 + 6 + 8 + 50 + 60 + 60, Score(2, 1, 1, 1, 1, 1));
			// A miss starts the multiplier again.
			Assert.Equal(4, Score(2, 1, 0, 1));
			// Trails add 10 x bonus x trails so far; a full trail rack adds its bonus once multiplied.
			Assert.Equal(20 + 2 + 40 + 4 + 60 + 6 + 80 + 8 + 100 + 50 + 60 + 100, Score(2, 2, 2, 2, 2, 2));
			// The fifth tricolour ball scored, over five racks, adds 20 x bonus.
			Assert.Equal(5 * 10 + 40, Score(2, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1));
			Phone.Home();
		}

		/// <summary>
		/// The rows bound the bands from both sides: 20 gives nothing, 21 through 500 give 1 coin,
		/// 2001 through 5000 give 4, and 5001 gives 5.
		/// </summary>
		[Theory]
		[InlineData(20, 0)]
		[InlineData(21, 1)]
		[InlineData(500, 1)]
		[InlineData(501, 2)]
		[InlineData(1001, 3)]
		[InlineData(2001, 4)]
		[InlineData(5000, 4)]
		[InlineData(5001, 5)]
		public void RewardTable(float points, int coins)
		{
			Phone.Start();
			int before = Court.GetPlayerCoins();
			// AddReward returns the coins it gives and also adds them to the player's saved coins.
			Assert.Equal(coins, Court.AddReward(points));
			Assert.Equal(before + coins, Court.GetPlayerCoins());
		}

		[Fact]
		public void PowerBarResultFollowsTheBarHeightAndNarrowsWithEachBasket()
		{
			global::Game game = Phone.StartMatch("Challenge");
			PowerBar bar = game.GetPowerBar();
			GUITexture fill = game.GetHUD().transform.Find("GUI_BarraEstirable/MainTexture").GetComponent<GUITexture>();
			// Sets the fill height from 0 to 700 in steps of 2 and locks the bar at each height. A
			// result is recorded only when it differs from the last one, so the list shows the
			// bands from bottom to top.
			System.Func<List<PowerBar.PowerResult>> scan = () =>
			{
				List<PowerBar.PowerResult> seen = new List<PowerBar.PowerResult>();
				for (int h = 0; h <= 700; h += 2)
				{
					Rect r = fill.pixelInset;
					r.height = h;
					fill.pixelInset = r;
					bar.LockBar();
					if (seen.Count == 0 || seen[seen.Count - 1] != bar.GetPowerResult()) seen.Add(bar.GetPowerResult());
				}
				return seen;
			};
			List<PowerBar.PowerResult> order = scan();
			Assert.Equal(new[] { PowerBar.PowerResult.Down, PowerBar.PowerResult.Ok, PowerBar.PowerResult.Perfect, PowerBar.PowerResult.Up }, order);

			int okHeight = 0;
			// Finds the lowest fill height, counting up by 1, at which the locked result is Ok.
			for (int h = 0; okHeight == 0; h++) { Rect r = fill.pixelInset; r.height = h; fill.pixelInset = r; bar.LockBar(); if (bar.GetPowerResult() == PowerBar.PowerResult.Ok) okHeight = h; }
			bar.AddScored();
			Rect at = fill.pixelInset; at.height = okHeight; fill.pixelInset = at;
			bar.LockBar();
			// After one basket, that same height now reads Down, so the Ok band has moved away
			// from its lowest old height.
			Assert.Equal(PowerBar.PowerResult.Down, bar.GetPowerResult());
			bar.AddFailed();
			Phone.Home();
		}
	}
}
