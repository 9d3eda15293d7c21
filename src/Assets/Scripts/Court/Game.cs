/*
 * Runs one three-point shooting game on the court. Init builds the player, HUD, score manager and
 * clock. Each frame, Update checks the clock, handles pause input and drives a state machine
 * through Intro, ShootPreparation, WaitingForShoot, Shooting and InTransition until LastShoot and
 * Finished. One high-detail ball is dragged by touch and shot, and its motion is then handed to
 * the rack ball being thrown; the Player and Ball scripts call back into EndTransition,
 * PickABallFinished, RegisterScore and ShotFinished to move the game on. Shots are counted five
 * per rack over five rack positions, and EndGame tears everything down and destroys this
 * component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game : MonoBehaviour
{
	public enum GameState 
	{
		/// <summary>
		/// Iddle is never held for long: its handler switches straight to WaitingForShoot on the
		/// next dispatch.
		/// </summary>
		Iddle,		
		WaitingForShoot,
		Shooting,
		InTransition,
		LastShoot,
		Finished,
		Intro,
		ShootPreparation
	}

	public enum GameMode 
	{
		Challenge,
		Survival,
		Valbeza
	}

	public struct ShootPositions
	{
		public Vector3 shootPosition;
		public Vector3 auxPosition;
	}

	private const float m_lastShotTime = 5.0f; //Seconds for the last shot

	private	byte m_rackShots; //Number of shots in the actual rack
	private byte m_totalShot;
	private byte m_currentRack; //Indicate what rack the players is
	/// <summary>
	/// Shots taken so far, incremented in ManageShoot. A multiple of 5 marks the last ball of a
	/// rack, and 25 ends a Challenge or Valbeza game, while ManageShootingState resets it to 0 in
	/// Survival.
	/// </summary>
	private byte m_ballNumber;

	private GameObject m_player; //Game object where the player is created
	private Player m_playerScript; //Script with player controller
	private ShootPositions[] m_playerPositions = new ShootPositions[5]; //List of shoot position for players

	/// <summary>
	/// Pause after each shot before the ball hand-over in ManageShootingState; Init sets it to 0.28
	/// s, and m_currentShotDelay accumulates toward it.
	/// </summary>
	private float m_timeShotDelay;
	private float m_currentShotDelay;

	private InputInterface m_touchManager; //Manager for input controls
	private Vector3 m_hoopPosition; //Position of the hoop

	private Vector3 m_cameraHoopPosition;
	
	private Dictionary<byte, GameObject> m_balls;//List with the references to the balls
	private Vector3[] m_ballPositions = new Vector3[5]; //List with the balls positions

	private Vector3[] m_ballRotations = new Vector3[5]; //List with the balls rotations
	private float m_currentTime = 0; //Variable that indicates the actual time
	private float m_initialTime; //Initial time for the shot count down
	private float m_gameTime; //Total time for the game
	private float m_curGameTime; //Remaining time for the game

	private GameMode m_gameMode = GameMode.Challenge;
	private GameState m_gameState = GameState.Iddle; //Variable used to control the game States
	private bool m_firstTimeLogo = true;
	private bool m_started = false;
	private float m_introTime; //Tiempo hasta que empieza la camara de tiro
	private float m_curLastShotTime;
	/// <summary>
	/// Wait between PickABallFinished and the return to WaitingForShoot; Init sets 0.4 s, counted
	/// in m_ballPickedCurTime.
	/// </summary>
	private float m_ballPickedTime;
	private float m_ballPickedCurTime = 0;
	/// <summary>
	/// Clock value captured at the 25th shot in non-Survival modes; SaveResults turns it into
	/// remaining-second and time-bonus points.
	/// </summary>
	private float m_lastTimeChallenge;
	private float m_totalTimeSurvival = 0;
	private GameObject m_HUDObject = null;
	private HUD m_HUD;
	private byte m_shotCurBall = 0;

	private bool m_doTransition = false; //Controles the transition between racks
	/// <summary>
	/// Set the first time the clock drops below zero, so the end-of-time block in Update runs only
	/// once.
	/// </summary>
	private bool m_lastShotCamActivated = false;
	private bool m_transitionFinished = false; //Has the transition finished
	private bool m_ballPlaced = false;
	private bool m_pickTheBallProcessStarted = false;
	/// <summary>
	/// Raised by PickABallFinished; while set, ManageShotPreparation counts toward m_ballPickedTime
	/// before letting the player shoot.
	/// </summary>
	private bool m_shootPreparationDelay = false;

	private GameObject m_ballHighDetail;
	private GameObject m_nextBallToShoot;
	private GUIText m_timeInfo;

	private Color m_trailColor;
	private ScoreManager m_scoreManager;
	private PlayersInfo.CharacterData m_playerData;
	/// <summary>
	/// Extra seconds added to every rack-change run; Init computes (100 - speed)/26, so a speed of
	/// 74 gives 1.
	/// </summary>
	private float m_speedPenalization = 0;
	private GameScoresResult m_resultsChallenge;
	private MenuResultadosSurvival.SurvivalResults m_resultsSurvival;

	private bool m_gamePaused=false;
	private bool m_isBallMoving = false;
	private bool m_gameStarted = false;

	private Animation m_publicAnimation;
	
	private float m_initTime;

	private Camera m_mainCamera;

	private GUITexture m_touchTexture;

	private PowerBar m_powerBar;
	private int m_round;

	private int m_maxConsecutiveScored;

	private bool m_hurryUp = false;

	private Texture m_fireTexture;

	private Shader m_ballIllumShader;
	private Shader m_ballShader;

	/// <summary>
	/// Three-sample history of the ball position kept by UpdateBallPos; current minus the oldest
	/// sample is the drag direction fed to shot calculation and DoShotKO.
	/// </summary>
	private Vector3 m_curBallPos;
	private Vector3 m_prevBallPos;
	private Vector3 m_prevBallPos2;

	/// <summary>
	/// Screen region that pauses the game; Init places it in the top-right fifth of the screen,
	/// with y as its top edge.
	/// </summary>
	private Rect m_pauseTouchBounds;

	private AdManager m_adManager;

	/// <summary>
	/// The counter starts at 0 and the frequency is 1, so each unfinished MovingBall update reaches
	/// ManageShoot, and the counter is reset to 0 afterwards.
	/// </summary>
	private int m_curUpdateInputFreq, m_updateInputFreq = 1;

	public LightManager m_lightManager;

	private Texture2D m_normalBallTexture;
	private Texture2D m_tricolorBallTexture;
	
	/// <summary>
	/// Marks when this component started; SaveResults subtracts it from Time.time to report the
	/// played time.
	/// </summary>
	public void Start()
	{					
		m_initTime=Time.time;
	}
	
	/// <summary>
	/// Sets up a whole game for the chosen mode and player prefab name. It must run before the
	/// first Update can do anything useful, since Update dereferences the HUD, player script, ball
	/// and light manager created here. It finishes in Intro state with the clock full.
	/// </summary>
	public void Init(GameMode mode, string playerName, AdManager adManager)
	{
		TextureLibrary.FreeTextures();

		m_normalBallTexture = (Texture2D)Resources.Load("Assets/bundles/Props/Balones/Textures/BalonNormal");
		m_tricolorBallTexture = (Texture2D)Resources.Load("Assets/bundles/Props/Balones/Textures/Balon2");

		m_lightManager = new LightManager();

		m_adManager = adManager;

		m_player = (GameObject)Instantiate(Resources.Load("Assets/bundles/iPhone_PlayerPrefabs/"+playerName));

		m_player.name = playerName;

		m_mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

		// Example: on a 1000x500 screen the pause region spans x 800 to 1000 and y 400 to 500, as
		// tested by CheckInBounds.
		m_pauseTouchBounds = new Rect();
		m_pauseTouchBounds.x = 0.8f * Screen.width;
		m_pauseTouchBounds.y = Screen.height;
		
		m_pauseTouchBounds.width =  0.2f * Screen.width;
		m_pauseTouchBounds.height =  0.2f * Screen.height;

		if (mode == GameMode.Valbeza)
		{
			m_playerData = PlayersInfo.GetPlayerInfoValbeza(playerName).Value;
		}
		else
		{
			m_playerData = PlayersInfo.GetPlayerInfo(playerName).Value;
		}
		m_speedPenalization = (100-m_playerData.speed)/26;
		
		// The HUD is created before the player because the power bar taken from it is needed for
		// shot results.
		m_HUDObject = new GameObject("HUD", new []{ typeof(HUD) });
		m_HUD = m_HUDObject.GetComponent<HUD>();
		m_HUD.Init(this);
		m_HUD.SetTrailNumber(0);

		m_powerBar = m_HUD.GetPowerBar();

		m_player.AddComponent<Player>().Init(this, playerName);
		m_playerScript = m_player.GetComponent<Player>();
		

		m_started = false;

		// The game always opens with the intro camera; RunGame later moves it into
		// ShootPreparation.
		m_gameState = GameState.Intro;
		m_gameMode = mode;

		SetShotPositions();
		SetBallPositions();

		m_rackShots = 0;
		m_currentRack = 0;
		m_timeShotDelay = 0.28f;
		m_currentShotDelay = 0;

		m_balls = new Dictionary<byte,GameObject>();

		m_ballNumber = 0;

		SetPlayerPosition(m_currentRack);
		m_hoopPosition = Court.GetHoopPosition();
		m_cameraHoopPosition = m_hoopPosition;
		m_cameraHoopPosition.y += 3;

		// Challenge and Valbeza use one fixed game length, while Survival uses its own length and
		// adds bonus seconds through AddSeconds.
		m_initialTime = Time.time;
		if (m_gameMode==GameMode.Challenge || m_gameMode==GameMode.Valbeza)
		{
			m_gameTime = Blackboard.challengeGameTime;
		}
		else
		{
			m_gameTime = Blackboard.survivalGameTime;
			m_totalTimeSurvival = 0;
		}
		
		m_HUD.UpdateTime(m_gameTime);		
		m_curGameTime = m_gameTime;

		// The same intro duration is passed to the court camera, so the camera move and
		// ManageIntroState's countdown end together.
		m_introTime = 3.8f; //De normal 3.8s
		m_curLastShotTime = m_lastShotTime;

		m_ballPickedTime = 0.4f;
		m_ballPickedCurTime = 0;

		Court.GetCamera().SetIntroTime(m_introTime);
		
		m_doTransition = false;
		m_lastShotCamActivated = false;
		m_transitionFinished = false;
		m_shootPreparationDelay = false;
		
		m_ballHighDetail = Court.GetBallHighDetail();
		// Registers the high-detail ball with MovingBall, which drives it while the player drags
		// it toward a shot.
		MovingBall.AddBallReference(m_ballHighDetail,Court.GetGlowEffect(),this);

		m_scoreManager = (ScoreManager)ScriptableObject.CreateInstance("ScoreManager");
		m_scoreManager.Init(this, m_gameMode, m_playerData.scoreBonus, m_playerData.scoreTrailBonus);
	
		m_timeInfo = Court.GetClock();
		Court.ShowClock();
		m_trailColor = Color.white;

		m_resultsChallenge = new GameScoresResult();

		m_touchManager = Court.GetTouchManager();

		m_gamePaused=false;
		m_isBallMoving = false;
		m_publicAnimation = Court.GetPublicAnimation();

		SoundManager.PlayAmbient();
		SoundManager.PlayFX("InicioIntro");

		Court.GetMainCamera().SetInitialPosition();

		m_round = 1;

		m_fireTexture = Resources.Load("Assets/bundles/Effects/Textures/OnFire") as Texture;
		m_ballIllumShader = Court.GetAutoIllumShader();
		m_ballShader = Court.GetDiffuseBallShader();

		m_curBallPos = Vector3.zero;
		m_prevBallPos = Vector3.zero;
		m_prevBallPos2 = Vector3.zero;
	}

	/// <summary>
	/// Spawns the scored particle prefab 0.3 above the hoop under the court's particle parent;
	/// because of that parent, ShowHideParticles hides it while paused.
	/// </summary>
	public void AddShootScoredParticles()
	{
		GameObject particles = (GameObject)Instantiate(Resources.Load("Prefabs/ParticlesScored"));
		Vector3 hoopPos = Court.GetHoopPosition();
		particles.name = "OnFireScored";
		particles.transform.parent = Court.GetParticleParent();
		hoopPos.y += 0.3f;
		particles.transform.position = hoopPos;
	}

	/// <summary>
	/// Destroys every ball in m_balls and the player object and rewinds the shot and rack counters,
	/// returning the state to Intro.
	/// </summary>
	private void ResetGame()
	{		
		m_gameState = GameState.Intro;
		m_ballNumber = 0;
		m_currentRack = 0;
		IEnumerator<KeyValuePair<byte,GameObject>> iterator = m_balls.GetEnumerator();
		while(iterator.MoveNext())
		{		
			Destroy(iterator.Current.Value);
		}
		
		m_balls.Clear();
		
		Destroy(m_player);
	}
		
	/// <summary>
	/// Remaining time is the game length minus the time since m_initialTime. For example, a length
	/// of 60, a start at 10 and a current time of 25 give 45. AddSeconds raises m_gameTime, which
	/// pushes this value up.
	/// </summary>
	private void UpdateTimeHud()
	{
		m_currentTime = Time.time;
		m_curGameTime = (m_gameTime - (m_currentTime - m_initialTime));
		m_HUD.UpdateTime(m_curGameTime);
	}

	private void ResetTimeHud()
	{		
		m_initialTime = Time.time;
	}
	
	// Update is called once per frame
	void Update()
	{
		// The hurry-up message is shown once when under five seconds remain, except in Survival.
		if (m_curGameTime < 5.0f && !m_hurryUp && m_gameMode != GameMode.Survival )
		{
			m_hurryUp = true;
			m_HUD.ShowIngameFeedbackMessage(98,Blackboard.colorBlueTimeInGameStrong);
		}
	
		// End-of-time sequence. It switches to the following camera unless the player is
		// mid-transition, plays the timeout effect and end animation, and hides the ball if it is
		// not in flight.
		if (m_curGameTime < 0.0f && !m_lastShotCamActivated)
		{
			CheckIfBallAttachedToPlayer();
			Player.PlayerState state = m_playerScript.GetState();
			if (state!=Player.PlayerState.MultipleTransition)
			{				
				Court.GetMainCamera().SetFollowingCamera(m_currentRack, m_player.gameObject);			
			}
			
			m_HUD.ShowTimeoutEffect();

			m_playerScript.PlayEndAnimation();
			
			m_ballHighDetail.transform.Find("halo").gameObject.active = false;
			// Only in these player states is the ball still at rest, so only then is it hidden and
			// its fire removed.
			if (state== Player.PlayerState.EndShoot || state == Player.PlayerState.Iddle || state == Player.PlayerState.ShootPreparation)
			{
				m_ballHighDetail.renderer.enabled = false;			
				Court.RemoveFireToBall();
			}
		
			m_lastShotCamActivated = true;

			SoundManager.PlayFX("Final");

			m_HUD.RemoveShootTrails();
		}
		
		

		// Input is read before CheckIfPause, so a pause tap sets Time.timeScale to 0 in the same
		// frame.
		UpdateInput();
		CheckIfPause();
		UpdateBallPos();

		m_lightManager.Update();

		// The game finishes three seconds after the clock runs out, which gives a last ball in
		// flight time to land.
		if (m_curGameTime <= -3)
		{			
			m_gameState=GameState.Finished;
		}
		
		// The clock HUD is refreshed only in Iddle, WaitingForShoot, Shooting and InTransition, so
		// it stays frozen during the intro, shot preparation and last shot.
		switch(m_gameState)
		{
		case GameState.Iddle:
			{			
				UpdateTimeHud();
				ManageIddleState();
				break;
			}	
		case GameState.WaitingForShoot:
			{
				UpdateTimeHud();
				ManageWaitingForShotState();
				break;
			}	
		case GameState.Shooting:
			{				
				UpdateTimeHud();
				ManageShootingState();
				break;
			}	
		case GameState.InTransition:
			{				
				UpdateTimeHud();
				ManageInTransitionState();
				break;
			}	
		case GameState.Intro:
			{				
				ManageIntroState();				
				break;
			}	
		case GameState.LastShoot:
			{				
				ManageLastShotState();				
				break;
			}	
		case GameState.Finished:
			{			
				ManageFinishedState();				
				break;
			}	
		case GameState.ShootPreparation:
			{				
				ManageShotPreparation();				
				break;
			}
		}		
	}

	/// <summary>
	/// Shifts the history only when the position is new. If the ball still sits at the current
	/// sample after having moved from the previous one, the history is kept, so the last drag
	/// displacement survives frames where the ball is still.
	/// </summary>
	private void UpdateBallPos()
	{
		if (m_ballHighDetail.transform.position == m_curBallPos && m_ballHighDetail.transform.position!=m_prevBallPos)
		{
			return;
		}
		m_prevBallPos2 = m_prevBallPos;
		m_prevBallPos = m_curBallPos;
		m_curBallPos = m_ballHighDetail.transform.position;		
	}

	/// <summary>
	/// A tap inside the pause region pauses the game. A slide also counts if it is shorter than 200
	/// pixels and ends inside the region, since a short touch can be reported as a slide.
	/// </summary>
	private void UpdateInput()
	{		
		if (m_gamePaused)
			return;

		if (m_touchManager.GetGestureType()== InputInterface.GestureType.Tap)
		{
			Vector2 touchPos = m_touchManager.GetTapPosition();
			if (CheckInBounds(touchPos,m_pauseTouchBounds))
			{
				if (!m_gamePaused)
				{
					PauseGame();
				}				
			}
		}
		else if (m_touchManager.GetGestureType() == InputInterface.GestureType.Slide)
		{
			Vector2 slideInit = m_touchManager.GetSlideInfo().initSlide;
			Vector2 slideEnd = m_touchManager.GetSlideInfo().endSlide;
			
			if (Mathf.Abs(Vector2.Distance(slideEnd,slideInit))<200)
			{
				if (CheckInBounds(slideEnd, m_pauseTouchBounds))
				{
					PauseGame();
				}
			}
		}		
	}

	/// <summary>
	/// The rectangle's y is treated as its top edge, with the height measured downward, matching
	/// how Init built m_pauseTouchBounds.
	/// </summary>
	private bool CheckInBounds(Vector2 pos, Rect bounds)
	{
		if (pos.x >= bounds.x && pos.x <= bounds.x + bounds.width && pos.y <= bounds.y && pos.y >= bounds.y - bounds.height)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Applies the pause flag to Time.timeScale every frame; at scale 0 Time.time stops, so
	/// UpdateTimeHud's clock stops too.
	/// </summary>
	private void CheckIfPause()
	{
		if (m_gamePaused)
		{			
			if (Time.timeScale!= 0)
				Time.timeScale = 0;
		}
		else
		{			
			if (Time.timeScale != 1)
				Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Tears the game down in a fixed order: trails, ball and camera first, then the clock and HUD,
	/// an end-of-match event, optional result saving, sounds, court reset, and finally the HUD, the
	/// player and this component. Results are saved only for "EXITRESULTS", which is what
	/// ManageFinishedState passes.
	/// </summary>
	public void EndGame(string message)
	{
		if (m_ballHighDetail.transform.childCount > 0 )
		{
			if (m_ballHighDetail.transform.FindChild("trail"))
			{
				Destroy(m_ballHighDetail.transform.FindChild("trail").gameObject);
			}

			if (m_ballHighDetail.transform.FindChild("FireTrail"))
			{
				Destroy(m_ballHighDetail.transform.FindChild("FireTrail").gameObject);
			}
		}

		// Unparents the rack ball from the player's hand so the later DestroyImmediate of the
		// player does not take the ball with it.
		if (m_nextBallToShoot)
		{
			m_nextBallToShoot.transform.parent = null;
		}

		Court.GetMainCamera().SetInitialPosition();
		m_ballHighDetail.renderer.enabled = false;
		Court.RemoveFireToBall();

		m_lightManager.TurnLightsOn();
		
		Court.HideClock();

		m_HUD.ClearHUD();		
		BIInterface.EventType eventType = BIInterface.EventType.FinPartido;

		if(Court.GetGameMode() == GameMode.Valbeza)
		{
			eventType = BIInterface.EventType.FinPartidoValbeza;
		}
		BIInterface.AddBIEvent(eventType, Blackboard.GetPlatform(), PlayersInfo.GetPlayerNumber(Court.GetActivePlayer()), Blackboard.GetMatchId(), m_gameMode);
		if (message == "EXITRESULTS")
		{
			SaveResults();
		}
		// Parks the high-detail ball far from the court and freezes its physics so it is neither
		// seen nor simulated after the game.
		m_ballHighDetail.transform.position = new Vector3(200,200,200);
		m_ballHighDetail.rigidbody.isKinematic = true;

		SoundManager.StopAllSounds();

		Court.EndGame(message);
		Court.ResetAllBalls();

		DestroyImmediate(m_HUD.gameObject);
		DestroyImmediate(m_HUDObject);
		
		CheckIfBallAttachedToPlayer();

		DestroyImmediate(m_player);
		// Destroys this component itself; no member may be used after EndGame returns.
		DestroyImmediate(this);
	}
	
	/// <summary>
	/// Moves the first player child whose name contains "_Balon_" to a fixed spot away from the
	/// court, so a ball held at timeout leaves the player's hand.
	/// </summary>
	private void CheckIfBallAttachedToPlayer()
	{
		Transform[] transforms = m_player.transform.GetComponentsInChildren<Transform>();
		foreach (Transform t in transforms)
		{
			if (t.name.Contains("_Balon_"))
			{
				t.position = new Vector3(100,1,100);
				break;
			}
		}
	
	}
	
	/// <summary>
	/// Converts the finished game into stored results and records. In Challenge and Valbeza it adds
	/// remaining seconds times the player's score bonus, the per-rack scores, the final score and,
	/// only when the final score is positive, a time bonus. In Survival it stores points and total
	/// time. Games played, played time and the consecutive-scored record are updated in every mode.
	/// </summary>
	private void SaveResults()
	{		
		if (m_gameMode == GameMode.Challenge || m_gameMode==GameMode.Valbeza)
		{	
			if(m_gameMode == GameMode.Valbeza)
			{
				m_resultsChallenge.AddRemainingSeconds((int)m_lastTimeChallenge * PlayersInfo.GetPlayerInfoValbeza(PlayersInfo.GetPlayerNumberValbeza(Court.GetActivePlayer())).scoreBonus);
			}
			else
			{
				m_resultsChallenge.AddRemainingSeconds((int)m_lastTimeChallenge * PlayersInfo.GetPlayerInfo(PlayersInfo.GetPlayerNumber(Court.GetActivePlayer())).scoreBonus);
			}
			float[] racksResults = m_scoreManager.GetRackResults();
			for (int i = 0; i < racksResults.Length; i++)
			{
				m_resultsChallenge.AddRackResult(i, racksResults[i]);
			}
			
			
			if (m_gameMode == GameMode.Valbeza)
			{
				Court.SetGameScoresValbeza(m_resultsChallenge);
			}
			else
			{
				Court.SetGameScoresChallenge(m_resultsChallenge);
			}
			
			// The final result and time bonus are added after the scores are handed to Court, so
			// they are written to the same results object in a second step.
			m_resultsChallenge.AddFinalResult(m_scoreManager.GetCurrentScore());
			
			
			if(m_resultsChallenge.m_finalScore > 0)
			{
				m_resultsChallenge.AddTimeBonus(m_scoreManager.GetTimeBonus((int)m_lastTimeChallenge));
			}
	
			if (m_gameMode == GameMode.Valbeza)
			{
				GameConfig.AddBestScore(Blackboard.rankingValbezaId, m_scoreManager.GetCurrentScore());
				GameConfig.AddBestValbezaScore(m_resultsChallenge.m_finalScore, m_player.name);
			}
			else
			{
				GameConfig.AddBestScore(Blackboard.rankingChallengeId, m_scoreManager.GetCurrentScore());
				GameConfig.AddBestChallengeScore(m_resultsChallenge.m_finalScore, m_player.name);
			}
			
		}
		else if (m_gameMode == GameMode.Survival)
		{
			// Survival game time is the bonus seconds gained plus the base Survival length.
			m_resultsSurvival = m_scoreManager.GetSurvivalResults();
			m_resultsSurvival.gameTime = m_resultsSurvival.gameTime + Blackboard.survivalGameTime; //Le sumamos 60 ya que por la forma en que se calcula el tiempo de partida es el ultimo frame de juego + 60 s
			m_resultsSurvival.gameTime = m_totalTimeSurvival + Blackboard.survivalGameTime;
			Court.SetGameScoresSurvival(m_resultsSurvival);
			
			GameConfig.AddBestSurvivalScore(m_resultsSurvival.points, m_player.name);
			GameConfig.AddBestSurvivalTime(m_resultsSurvival.gameTime, m_player.name);
			
			GameConfig.AddBestScore(Blackboard.rankingSurvivalPointsId, m_resultsSurvival.points);
			GameConfig.AddBestScore(Blackboard.rankingSurvivalTimeId, m_resultsSurvival.gameTime);
			
			
			GameConfig.AddTimePlayed(Time.time-m_initTime);
		}
		
		
		GameConfig.AddGamePlayed();
		GameConfig.UpdatePlayedTime(Time.time-m_initTime);
		
		GameConfig.CheckInMaxConsecutiveScoredRecord(m_maxConsecutiveScored);		
	}
	
	/// <summary>
	/// Puts the high-detail ball at the current rack's spot and shifts it sideways by a random
	/// amount away from the centre.
	/// </summary>
	private void PlaceDetailedBall()
	{
		m_ballHighDetail.transform.position = m_ballPositions[m_currentRack%5];
		m_ballHighDetail.transform.localRotation = Quaternion.Euler(m_ballRotations[(m_currentRack%5)]);
		MovingBall.StartBallPosition(m_ballPositions[m_currentRack%5]);
		// Random.Range with int arguments returns -10 to 9. Values under 6 in magnitude are pushed
		// out by 6: -3 becomes -9, 0 becomes 6 and 5 becomes 11. The result is then scaled by
		// Ratio/2.2/10, so 9 with a Ratio of 2.2 moves the ball 0.9 units along its local x axis.
		float ang = Random.Range(-10,10);
		if (Mathf.Abs(ang) < 6)
		{
			if (ang < 0)
			{
				ang = ang - 6;
			}
			else
			{
				ang = ang + 6;
			}
		}

		ang = ang * (Blackboard.Ratio/2.2f)/10f;
		m_ballHighDetail.transform.Translate(new Vector3(ang,0,0));
		m_ballHighDetail.rigidbody.isKinematic = true;

		// The first ball of a rack gets the normal texture and the fifth, at index 4, gets the
		// tricolor one; other balls keep whatever texture the ball already has.
		if (m_ballNumber % 5 == 0)
		{
			m_ballHighDetail.renderer.material.mainTexture = m_normalBallTexture;
		}
		else if (m_ballNumber % 5 == 4)
		{
			m_ballHighDetail.renderer.material.mainTexture = m_tricolorBallTexture;
		}

		// The rack ball that will take over this ball's flight in ChangeBalls.
		m_nextBallToShoot = Court.GetBall(m_ballNumber);
	}

	private void ShowHighDetailBall()
	{
		m_ballHighDetail.renderer.enabled = true;
		m_ballHighDetail.transform.LookAt(Court.GetHoopPosition());
		Court.AddFireToBall();
	}
	
	private void ManageIddleState()
	{		
		m_gameState = GameState.WaitingForShoot;
	}

	/// <summary>
	/// Waits m_timeShotDelay, then hands the flight to the rack ball. After a rack's fifth shot it
	/// starts the transition. At 25 shots Challenge and Valbeza go to LastShoot, while Survival
	/// resets the count and stays in Shooting.
	/// </summary>
	private void ManageShootingState()
	{
		m_currentShotDelay += Time.deltaTime;
		
		if (m_currentShotDelay > m_timeShotDelay)
		{						
			if (m_ballNumber %5== 0 && m_ballNumber > 0)
			{
				DoTransition();
			}
			
			m_currentShotDelay = 0;
			m_ballPlaced = false;
			ChangeBalls();
			// When the count is not 25, the state is set to Iddle here even if DoTransition just
			// ran.
			if (m_ballNumber == 25)
			{
				if (m_gameMode == GameMode.Challenge || m_gameMode == GameMode.Valbeza)
				{
					m_gameState = GameState.LastShoot;
				}
				else
				{
					m_ballNumber = 0;				
				}		
			}
			else
			{
				
					m_gameState = GameState.Iddle;					
			}		
		}
	}

	/// <summary>
	/// Moves the high-detail ball's position, rotation, parent, velocities and trail onto the rack
	/// ball and releases that ball to physics. The detailed ball is then parked at (100,100,100) so
	/// it can be reused for the next shot.
	/// </summary>
	private void ChangeBalls()
	{		
		m_curBallPos =  m_ballHighDetail.transform.position;
		m_nextBallToShoot.transform.position = m_ballHighDetail.transform.position;
		m_nextBallToShoot.rigidbody.isKinematic = false;
		m_nextBallToShoot.rigidbody.velocity = m_ballHighDetail.rigidbody.velocity;

		m_nextBallToShoot.transform.parent = m_ballHighDetail.transform.parent;
		m_nextBallToShoot.transform.localRotation = m_ballHighDetail.transform.localRotation;
		m_nextBallToShoot.rigidbody.rotation = m_ballHighDetail.rigidbody.rotation;
		m_nextBallToShoot.rigidbody.angularVelocity = m_ballHighDetail.rigidbody.angularVelocity;
		Court.AddFireToBall();

		if (Court.GetFireEffectState())
		{
			m_nextBallToShoot.renderer.material.shader = m_ballIllumShader;
		}

		
		// The trail is moved rather than recreated, so the visible streak continues unbroken on
		// the rack ball.
		GameObject trail = null;
		if (m_ballHighDetail.transform.FindChild("trail"))
		{
			trail = m_ballHighDetail.transform.FindChild("trail").gameObject;
		}

		if (trail != null)
		{
			trail.transform.parent = m_nextBallToShoot.transform;
			trail.transform.localPosition = Vector3.zero;
		}
		m_ballHighDetail.transform.position = new Vector3(100,100,100);

		if (m_lastShotCamActivated)
		{
			m_ballHighDetail.renderer.enabled = false;
		}
		
	}
	
	/// <summary>
	/// Places the ball once per shot, then acts only while the camera is static. A drag starts
	/// through IsInitTouchValid, and while MovingBall reports the drag unfinished, ManageShoot is
	/// triggered at the m_updateInputFreq rate. This runs from both Update and LateUpdate.
	/// </summary>
	private void ManageWaitingForShotState()
	{
		InputInterface.GestureType gesture = Court.GetTouchManager().GetGestureType();
		
		if (!m_ballPlaced)
		{
			m_ballPlaced = true;
			PlaceDetailedBall();
		}

		if(Court.GetMainCamera().GetCameraMode() != ThreePointShotCamera.CameraModes.Static)
		{
			return;
		}

		if(!m_isBallMoving)
		{
			IsInitTouchValid();
		}
		else
		{
			bool finished = MovingBall.Update(Court.GetTouchManager().GetCurrentPosition());
			if(!finished)
			{
				m_curUpdateInputFreq++;
				if(m_curUpdateInputFreq == m_updateInputFreq)
				{
					ManageShoot(Blackboard.ShootType.Ko);
					m_curUpdateInputFreq = 0;
				}
			}
		}
	}

	
	/// <summary>
	/// Keeps the ball hidden while the camera moves to the next rack, then restores the static
	/// camera and the visible ball once EndTransition has set m_transitionFinished.
	/// </summary>
	private void ManageInTransitionState()
	{
		m_ballHighDetail.renderer.enabled = false;

		Court.RemoveFireToBall();

		if (m_transitionFinished)
		{

			m_gameState = GameState.WaitingForShoot;	

			m_HUD.CleanRackBalls();

			Court.GetMainCamera().SetStaticCamera(m_currentRack);
			m_ballHighDetail.renderer.enabled = true;
			m_ballHighDetail.transform.LookAt(Court.GetHoopPosition());
			Court.AddFireToBall();
		}
	
	}

	/// <summary>
	/// Counts the intro down. On its first frame it starts the intro camera and jogs the player to
	/// shot position 0 over the remaining time minus 0.8 s, about 3 s with the 3.8 s from Init.
	/// After that it loops the Relax animation, and once the countdown passes zero it calls
	/// RunGame.
	/// </summary>
	private void ManageIntroState()
	{
		m_introTime -= Time.deltaTime;		
		
		if (m_started)
		{
			if(!m_playerScript.animation.isPlaying)
			{
				m_playerScript.animation.Play("Relax", PlayMode.StopAll);
			}

			
		}
		if (m_introTime < 0)
		{

			
			RunGame();
		}


		if (!m_started)
		{
			ThreePointShotCamera.CameraPosition cameraPos = Court.GetCamera().GetInitCameraPosition();

			Court.GetCamera().SetInitialTransitionCamera(cameraPos.position, cameraPos.rotation, m_player, 
													 new Vector3(14.8f,2f,-11f), new Vector3(12.83f,1.43f,-5.47f));
			
			m_playerScript.MoveToPosition(m_playerScript.GetPlayerShotPosition(0), "Trote",m_introTime-0.8f);
			m_started = true;
		}
	
	}
	
	/// <summary>
	/// The pick-up request runs on the first ShootPreparation frame only, because
	/// m_pickTheBallProcessStarted is never cleared in this class. After PickABallFinished and the
	/// 0.4 s delay it clears the transition flags, sets the static camera and returns to
	/// WaitingForShoot. At ball 0 it also refills the clock and, on the first run only, shows the
	/// Go effect and restarts m_initialTime.
	/// </summary>
	private void ManageShotPreparation()
	{
		if (!m_pickTheBallProcessStarted)
		{
			m_pickTheBallProcessStarted = true;

			// At the start of a game no shot has been taken, so no ball is picked up here.
			if(m_ballNumber > 0)
				m_playerScript.PickTheBallProcess(m_nextBallToShoot);
		}
				
	
		if (m_shootPreparationDelay)
		{
			m_ballPickedCurTime += Time.deltaTime;
			
			if (m_ballPickedCurTime > m_ballPickedTime)
			{
				m_shootPreparationDelay = false;
				m_ballPickedCurTime = 0;
				
				m_doTransition = false;
				m_transitionFinished = false;
				m_HUD.CleanRackBalls();
				
				if (m_gameMode == GameMode.Survival && m_ballNumber == 0)
				{
					Court.FillCart(4);
				}
				
				Court.GetMainCamera().SetStaticCamera(m_currentRack);	
				
				if(m_ballNumber == 0)
				{
					if(m_firstTimeLogo)
					{
						m_firstTimeLogo = false;
						m_HUD.ShowGoEffect();
						SoundManager.PlayFX("InicioPitido");
						
						m_initialTime = Time.time; 
					}
					
					m_currentTime = Time.time;
					m_curGameTime = m_gameTime;
					m_currentTime = 0;
				}
				
				m_ballHighDetail.renderer.enabled = true;
				Court.AddFireToBall();
				m_gameState = GameState.WaitingForShoot;		
			}
		
		}
	}

	
	/// <summary>
	/// Starts play after the intro, or after the Survival round restart in ManageLastShotState. It
	/// shows the HUD and restarts the clock from the full game length.
	/// </summary>
	private void RunGame()
	{
		m_gameState = GameState.ShootPreparation;						
		
		m_HUD.Run();
		m_HUD.ShowHud();
			
		m_currentTime = Time.time;	
		m_initialTime = Time.time; 
		m_curGameTime = m_gameTime;
		m_currentTime = 0;
	}

	/// <summary>
	/// Survival never ends here and restarts through RunGame. The other modes give the last ball
	/// m_lastShotTime (5 s) to finish and then move to Finished.
	/// </summary>
	private  void ManageLastShotState()
	{
		if(m_gameMode==GameMode.Survival)
		{
			RunGame();
			return;
		}
	
		m_curLastShotTime-=Time.deltaTime;

		if (!m_playerScript.GetIfIsPlayingAnimation())
		{
			m_playerScript.PlayIddleAnimation();
		}

		if (m_curLastShotTime < 0)
		{
			m_gameState = GameState.Finished;
			Debug.Log("BALON ALTA: "+ m_ballHighDetail.rigidbody.velocity);
		}
		if (m_gameMode == GameMode.Challenge || m_gameMode == GameMode.Valbeza)
		{
			if (m_curGameTime>0)
			{
				m_HUD.ShowFinishedEffect();
			}

		}
		else
		{
			m_HUD.ShowTimeoutEffect();
		}
		
	}
		
	private void ManageFinishedState()
	{
		EndGame("EXITRESULTS");
	}

	private void SetShotPositions()
	{
		m_playerPositions[0].shootPosition = new Vector3(14.58f,0,-9.00f);
		m_playerPositions[0].auxPosition = new Vector3(14.621f, 0, -8.07f);

		m_playerPositions[1].shootPosition = new Vector3(7.11f,0,-6.1f);
		m_playerPositions[1].auxPosition = new Vector3(8.37f, 0, -4.93f);

		m_playerPositions[2].shootPosition = new Vector3(5.07f,0,-0.08f);
		m_playerPositions[2].auxPosition = new Vector3(6.67f, 0, 0.21f);

		m_playerPositions[3].shootPosition = new Vector3(6.913f,0,6.0365f);
		m_playerPositions[3].auxPosition = new Vector3(8.412f, 0, 5.1f);

		m_playerPositions[4].shootPosition = new Vector3(14.85f,0,9.2f);
		m_playerPositions[4].auxPosition = new Vector3(14.47548f, 0, 7.48f);
	}

	/// <summary>
	/// An index outside 0 to 4 returns the zero vector instead of throwing.
	/// </summary>
	public Vector3 GetPlayerShootPosition(int index)
	{
		Vector3 auxPosition = new Vector3(0,0,0);
		if (index <=4 && index>=0)
		{
			auxPosition =  m_playerPositions[index].shootPosition;
		}
		return auxPosition;
	}

	public Vector3 GetPlayerShootAuxPosition(int index)
	{
		Vector3 auxPosition = new Vector3(0,0,0);

		if (index <=4 && index>=0)
		{
			auxPosition =  m_playerPositions[index].auxPosition;
		}

		return auxPosition;
	}

	public byte GetCurrentRack()
	{
		return m_currentRack;
	}

	/// <summary>
	/// Ball spots for the five racks, all at the same height, with yaw turning from 0 to 180
	/// degrees across the arc.
	/// </summary>
	private void SetBallPositions()
	{
		m_ballPositions[0] = new Vector3(14.622f, 1.55f, -6.756f);
		m_ballPositions[1] = new Vector3(8.713f, 1.55f, -4.667f); 
		m_ballPositions[2] = new Vector3(6.995f, 1.55f, -0.05f);
		m_ballPositions[3] = new Vector3(8.696f, 1.55f, 4.678f);
		m_ballPositions[4] = new Vector3(14.845f, 1.55f, 7.237f);

		m_ballRotations[0] = new Vector3(0,0,0);
		m_ballRotations[1] = new Vector3(0,53,0);
		m_ballRotations[2] = new Vector3(0,90,0);
		m_ballRotations[3] = new Vector3(0,127,0);
		m_ballRotations[4] = new Vector3(0,180,0);
	}

	/// <summary>
	/// Fires the current drag. It rates it with ShotCalculation from the current and oldest ball
	/// positions and the power bar, counts the ball and marks the rack's last shot. It then
	/// launches the high-detail ball through DoShotKO or DoShotOK and tells the rack ball its
	/// result and zero-based index.
	/// </summary>
	private void ManageShoot(Blackboard.ShootType shootResult=Blackboard.ShootType.Ko)
	{
		InputInterface.SlideInfo info = Court.GetTouchManager().GetSlideInfo();
		Blackboard.ShootType result = ShotCalculation.GetVectorShotCalculation(m_curBallPos, m_prevBallPos2, Court.GetHoopPosition(), m_playerData,m_powerBar.GetPowerResult());
	
		m_gameState = GameState.Shooting;
		
		m_ballNumber++;
		// On the 25th shot outside Survival, the remaining clock is stored for the time bonus.
		if (m_ballNumber == 25)
		{
			if (m_gameMode!=GameMode.Survival)
			{
				m_HUD.RemoveShootTrails();
				m_lastTimeChallenge = m_curGameTime;				
			}
		}
		
		bool isTricolor = IsBallTricolor();
	
		// The special shot animation is used for a rack's last ball, or for any shot taken after
		// time has run out.
		if (m_ballNumber %5== 0 || m_curGameTime < 0)
		{		
			m_playerScript.Shoot(true);
		}
		else 
		{
				m_playerScript.Shoot(false);
		}



	
		if (result == Blackboard.ShootType.Ko)
		{	
			DoShotKO();	
			m_nextBallToShoot.GetComponent<Ball>().Shot(this,(byte)ShotCalculation.ShootType.Ko,isTricolor,m_ballNumber-1, m_HUDObject, m_trailColor);

		}
		else if (result == Blackboard.ShootType.Perfect)
		{	
			m_nextBallToShoot.GetComponent<Ball>().Shot(this,(byte)ShotCalculation.ShootType.Perfect,isTricolor,m_ballNumber-1, m_HUDObject, m_trailColor);
			DoShotOK(true,isTricolor);
		}
		else
		{	
			m_nextBallToShoot.GetComponent<Ball>().Shot(this,(byte)ShotCalculation.ShootType.Normal,isTricolor,m_ballNumber-1, m_HUDObject, m_trailColor);
			DoShotOK(false, isTricolor);
		}	
	}

	/// <summary>
	/// True for the rack's fifth ball (ball numbers 5, 10 and so on after the increment). As a side
	/// effect it flags the transition that ShotFinished carries out.
	/// </summary>
	private bool IsBallTricolor()
	{		
		if (m_ballNumber %5== 0 && m_ballNumber > 0)
		{			
			m_doTransition = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Called back with a shot's outcome. It records the result, updates the power bar's scored or
	/// failed count, clears the fire effect on a miss, plays the crowd animation for any result
	/// above zero and adds the score.
	/// </summary>
	public void RegisterScore(byte result, bool isTricolor, int ballNumber)
	{	
		m_resultsChallenge.AddShootResult(result,isTricolor, (byte) ballNumber);
		
		if(m_powerBar != null)
		{
			if(result == (byte)ShotCalculation.ShootType.Ko)
			{
				m_powerBar.AddFailed();
				Court.SetOnFire(false);
				Court.RemoveFireToBall();
			}
			else
			{
				m_powerBar.AddScored();
			}		
		}

		if(result > 0)
		{
			m_publicAnimation.wrapMode = WrapMode.Once;
			m_publicAnimation.Play("Animacion_publico");
		}
	
		m_scoreManager.AddScore(ballNumber, result);
	}
	
	/// <summary>
	/// A successful shot gets its velocity from ShotCalculation, based on the horizontal direction
	/// to the hoop (passed by reference) and the ball and hoop positions, plus the standard spin.
	/// </summary>
	private void DoShotOK(bool trail, bool isTricolor)
	{
		m_gameStarted = true;
		
		GameConfig.AddBallScored(m_gameMode);
		if (isTricolor)
		{
			GameConfig.AddTricolorScored(m_gameMode);
		}
		
		if (trail)
		{
			GameConfig.AddTrail(m_gameMode);
		}
		
		m_rackShots++;
		Court.RemoveHoopCover();
		
		Vector3 direction = m_hoopPosition - m_ballHighDetail.transform.position;
		direction.y = 0;
		
		float power = ShotCalculation.GetShotVelocity(ref direction, m_ballHighDetail.transform.position, m_hoopPosition);
		m_ballHighDetail.rigidbody.isKinematic = false;
		m_ballHighDetail.rigidbody.velocity = direction*power;
	
		m_ballHighDetail.rigidbody.AddRelativeTorque(Blackboard.GetBallTorque());
		m_isBallMoving = false;
	}

	/// <summary>
	/// A missed shot flies along the unit sum of the ball's facing toward the hoop and the drag
	/// direction, with speed taken from the slide, so a sideways drag sends it off to that side.
	/// </summary>
	private void DoShotKO()
	{						
		m_lightManager.TurnLightsOn();				
		m_gameStarted = true;
		
		GameConfig.AddBallFailed(m_gameMode);
		
		Vector3 direction = m_hoopPosition - m_ballHighDetail.transform.position;
		direction.y = 0;

		Court.SetHoopCover();

		float power = ShotCalculation.GetShotPower(Court.GetTouchManager().GetSlideInfo());

		m_ballHighDetail.transform.LookAt(Court.GetHoopPosition());
		m_ballHighDetail.rigidbody.isKinematic = false;

		Vector3 forward = m_ballHighDetail.transform.forward;
		Vector3 vectorMov = GetBallVectorMovement();
		forward.Normalize();
		vectorMov.Normalize();

		Vector3 objetive = forward + vectorMov;
		objetive = objetive.normalized;

		m_ballHighDetail.rigidbody.AddForce(objetive * power, ForceMode.VelocityChange);
		m_ballHighDetail.rigidbody.AddRelativeTorque(Blackboard.GetBallTorque());
		
		m_isBallMoving = false;

		m_HUD.ShowWrongDirection();
	}

	private Vector3 GetBallVectorMovement()
	{

		return m_curBallPos - m_prevBallPos2;
	}

	private void AddSpiralEffect(GameObject target)
	{
		GameObject spiral = (GameObject)Instantiate(Resources.Load("Assets/bundles/Effects/Effect104"));
		spiral.name = "Effect104";
		spiral.GetComponent<Effect104Behaviour>().Init(target);
	}

	/// <summary>
	/// Switches to the following camera for the rack change and hides the ball and trails during
	/// the move.
	/// </summary>
	private void DoTransition()
	{
		Court.GetMainCamera().SetFollowingCamera(m_currentRack, m_player.gameObject);

		m_ballHighDetail.renderer.enabled = false;
		Court.RemoveFireToBall();
		m_HUD.RemoveShootTrails();

		m_gameState = GameState.InTransition;		
	}
	
	private void CreatePlayer()
	{
		m_player = (GameObject)Instantiate(Resources.Load("Player"));
	}
	
	/// <summary>
	/// Moves this component's own GameObject to the rack's shot position, not the player object.
	/// </summary>
	private void SetPlayerPosition(byte pos)
	{
		gameObject.transform.position = m_playerPositions[pos].shootPosition;		
	}
	
	public void ShowShotFeedBackMessage(int messageId)
	{
		m_HUD.ShowEnqueuedMessage(LocalizationManager.GetTextById(messageId));
	}
	
	/// <summary>
	/// Called when a camera or player transition ends. It always starts the pick-up animation, and
	/// outside the intro it also returns to WaitingForShoot.
	/// </summary>
	public void EndTransition()
	{
		m_transitionFinished = true;

		if(m_gameState == GameState.Intro)
		{
			m_playerScript.PickTheBallProcess(m_nextBallToShoot);
		}
		else
		{
			m_gameState = GameState.WaitingForShoot;
			m_playerScript.PickTheBallProcess(m_nextBallToShoot);
		}
	}


	/// <summary>
	/// The player has the ball in hand; ManageShotPreparation adds the short delay before shooting
	/// is allowed.
	/// </summary>
	public void PickABallFinished()
	{	
		m_shootPreparationDelay = true;
		m_gameState = GameState.ShootPreparation;

		
	}

	public void AddRackResult(int rackNumber)
	{
		m_resultsChallenge.AddRackResult(rackNumber,m_scoreManager.GetCurrentScore());
	}

	/// <summary>
	/// Carries out a pending rack transition unless the game is ending. After a rack's fifth ball
	/// it advances the rack, wrapping from 4 to 0. It places the next ball and runs the player
	/// through the aux point to the new shot position, taking 0.4 s plus the speed penalty, or 1.4
	/// s plus the penalty on a wrap. A wrap also refills carts 0 to 3 and announces the next round.
	/// </summary>
	public void ShotFinished()
	{		
		if (m_doTransition && m_gameState != GameState.LastShoot && m_gameState != GameState.Finished)
		{			
			m_doTransition = false;
			m_transitionFinished = false;
			m_gameState = GameState.InTransition;

			// In Survival, cart 4 is refilled after the first ball.
			if (m_ballNumber == 1)
			{
				if (m_gameMode == GameMode.Survival)
				{
					Court.FillCart(4);
				}
			}
			
			// Example: the fifth shot leaves m_ballNumber at 5, so rack 0 becomes rack 1; after
			// rack 4 the rack wraps to 0 and the court clock is reset.
			if (m_ballNumber % 5 == 0 && m_gameStarted)
			{
				m_rackShots = 0;
				m_currentRack++;

				if (m_currentRack > 4)
				{
					m_currentRack = 0;					
				}
				
				SetPlayerPosition((byte)(m_currentRack % 5));
				if (m_currentRack % 5 == 0)
				{
					
					Court.ResetClock();
				}
			}
			
				PlaceDetailedBall();

				// Path order matters: index 0 is the aux point and index 1 the final shot spot.
				Vector3[] positions = new Vector3[2];


				positions[1] = GetPlayerShootPosition(m_currentRack);
				positions[0] = GetPlayerShootAuxPosition(m_currentRack);

				
				Debug.Log("CAMBIO DE RACK: "+m_currentRack);
			
			if(m_currentRack != 0)
			{
					if(m_curGameTime > 0)
						m_playerScript.MoveToListOfPositions(positions, "Correr",0.4f + m_speedPenalization);
			}
			else
			{
					if(m_curGameTime > 0)
						m_playerScript.MoveToListOfPositions(positions, "Correr",1.4f + m_speedPenalization);
					
					Court.FillCart(0);
					Court.FillCart(1);
					Court.FillCart(2);
					Court.FillCart(3);
					m_round++;
					m_HUD.ShowEnqueuedMessage(LocalizationManager.GetTextById(88) + "   "+ m_round);
			}
		}		
	}
	
	/// <summary>
	/// Fetches the rack ball if none is set, then parents it to the right-hand bone at a fixed
	/// local offset so it follows the pick-up animation.
	/// </summary>
	public void AttachBallToPlayer()
	{
		if (m_nextBallToShoot == null)
		{
			m_nextBallToShoot = Court.GetBall(m_ballNumber);
		}

		m_nextBallToShoot.transform.parent = m_player.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand");
		m_nextBallToShoot.transform.localPosition = new Vector3(-0.173f,0.1935f,0.0194f);
	}
	
	public float GetIntroTime()
	{
		return m_introTime;
	}	
	
	public void UpdateScore(float score, int multiplier)
	{
		m_HUD.SetScore(score);
	}
	
	/// <summary>
	/// Bonus seconds extend the game clock only while time remains, but they always count toward
	/// the Survival total shown in the HUD.
	/// </summary>
	public void AddSeconds(int seconds)
	{
		if(m_curGameTime > 0) //Que no añada cuando el BONUS se muestra
		{
			m_gameTime += seconds;
		}

		m_totalTimeSurvival += seconds;

		m_HUD.ShowEnqueuedMessageAddedSeconds("+"+seconds.ToString()); 

		m_HUD.UpdateTimeSurvival(m_totalTimeSurvival);
	}
	
	public void SetTrailColor(Color color)
	{
		m_trailColor = color;
	}
	
	public HUD GetHUD()
	{
		return m_HUD;
	}
	
	/// <summary>
	/// Pausing is refused in the last second or after time runs out; otherwise it hides the HUD and
	/// particles and shows ads, and CheckIfPause stops time on the next frame.
	/// </summary>
	public void PauseGame()
	{
		if (m_curGameTime <= 1)
			return;
		
		m_gamePaused = true;
		m_HUD.HideHud();
		Court.PauseGame();
		ShowHideParticles(false);
		
		m_adManager.EnableAds();
	}
	
	public void ResumeGame()
	{
		SoundManager.PlayAmbient();
		m_gamePaused = false;
		m_HUD.ShowHud();
		ShowHideParticles(true);

		m_adManager.DisableAds();
	}
	
	private void ShowHideParticles(bool visible)
	{
		GameObject particles = Court.GetParticleParent().gameObject;
		for(int i=0;i<particles.transform.GetChildCount();i++)
		{
			if(visible)
			{
				particles.transform.GetChild(i).gameObject.active = true;
			}
			else
			{
				particles.transform.GetChild(i).gameObject.active = false;
			}
		}
	}
	
	public GameState GetGameState()
	{
		return m_gameState;
	}
	
	/// <summary>
	/// Starts a drag only for an initial, slide or sliding gesture on the ball. The raw first touch
	/// is preferred over the manager's position, and a zero position is rejected. A 4-unit ray cast
	/// from the near-plane point, away from the camera, must hit the collider named
	/// "BalonAltoDetalle".
	/// </summary>
	private bool IsInitTouchValid()
	{		
		InputInterface.GestureType gesture;
		gesture = Court.GetTouchManager().GetGestureType();

		if(gesture != InputInterface.GestureType.InitGesture && gesture != InputInterface.GestureType.Slide && gesture != InputInterface.GestureType.Sliding)
		{
			return false;
		}
		
		Vector2 position = Court.GetTouchManager().GetCurrentPosition();

		if (Input.touchCount > 0)
		{
			position = Input.touches[0].position;
		}
		if(position == Vector2.zero)
			return false;
		
		Vector3 screenToWorldPoint = m_mainCamera.ScreenToWorldPoint(new Vector3(position.x, position.y, m_mainCamera.nearClipPlane));		
		RaycastHit[] hits = Physics.RaycastAll(screenToWorldPoint, screenToWorldPoint - m_mainCamera.transform.position, 4f);

		if(hits.Length == 0)
			return false;
		bool find = false;			
		for(int i=0;i<hits.Length;i++)
		{			
			if(hits[i].collider.name == "BalonAltoDetalle")
			{
				find = true;		
			}
		}
		
		if(!find)
		{
			return false;
		}
	
		MovingBall.InitMovement(Court.GetTouchManager().GetCurrentPosition());
		m_isBallMoving = true;
		m_HUD.ResetPowerBarColor();

		return true;
	}

	public PowerBar GetPowerBar()
	{
		return m_powerBar;
	}

	public float GetPowerBarPower()
	{
		return m_powerBar.GetPower();
	}

	public void SetMaxConsecutiveScored(int maxScored)
	{
		m_maxConsecutiveScored = maxScored;
	}
	
	/// <summary>
	/// Any application pause or resume notification goes through PauseGame, so the game is left
	/// paused until ResumeGame is called.
	/// </summary>
	private void OnApplicationPause()
	{
		PauseGame();
	}

	public Shader GetBallShader()
	{
		return m_ballShader;
	}
	
	/// <summary>
	/// Runs the Iddle and WaitingForShoot handlers a second time after other scripts' Update, so a
	/// drag sees this frame's ball and touch data.
	/// </summary>
	private void LateUpdate()
	{
		switch(m_gameState)
		{
		case GameState.Iddle:
		{			
			UpdateTimeHud();
			ManageIddleState();
			break;
		}	
		case GameState.WaitingForShoot:
		{
			UpdateTimeHud();
			ManageWaitingForShotState();
			break;
		}		
		}	

	}

	public LightManager GetLightManager()
	{
		return m_lightManager;
	}
}
