/*
 * Holds, in static fields, the shared state of a basketball shooting game: scene references found
 * once by Start (camera, hoop, five carts of five balls, HUD, effects), the live Game object that
 * NewGame creates and EndGame or EndMenuGame destroy, the survival shot counters, result objects
 * handed between menus, and the fire mode. Start must run before any other member, because the
 * getters and the cart, hoop and effect methods all read fields that only Start fills. The coin
 * balance is not cached here: each coin call reads and writes EncryptedPlayerPrefs under the key
 * "Coins".
 */
using System.Collections.Generic;
using UnityEngine;

public static class Court {
	private static byte m_currentRack;
	private static byte m_rackShots;
	private static byte m_totalShots;

	private static ThreePointShotCamera m_camera;
	private static InputInterface m_touchManager;
	private static GameState m_gameState;

	/// <summary>
	/// Start sets this to the position of the ColliderAro object lowered by 0.2 units, and
	/// GetHoopPosition returns it.
	/// </summary>
	private static Vector3 m_hoopPosition;
	/// <summary>
	/// Time.fixedTime at which the current game or clock started. NewGame and ResetClock set it,
	/// and GetCurrentTime subtracts it.
	/// </summary>
	private static float m_initGameTime;
	private static GameObject m_hoop;
	private static GameObject m_cloth;
	private static GameObject m_hoopCover;
	private static GameObject m_hoopCloth;
	private static Root m_root;
	private static GameObject m_game;
	private static Game.GameMode m_gameMode;
	private static GameScoresResult m_scoresResultChallenge;
	private static GameScoresResult m_scoresResultValbeza;
	private static MenuResultadosSurvival.SurvivalResults m_scoresResultSurvival;
	/// <summary>
	/// The survival counters are changed only by AddSurvivalShotScore.
	/// </summary>
	private static int m_shotsScored;
	private static int m_shotsFailed;
	private static int m_trailsScored;
	private static int m_fullRacksScored;
	private static int m_extraSeconds;
	/// <summary>
	/// Consecutive scored shots within the current cart of five. It resets when a new cart starts
	/// or a shot misses.
	/// </summary>
	private static int m_rackStraightShots;

	/// <summary>
	/// The 25 balls, indexed cart * 5 + slot, are filled by SetBallReferences.
	/// </summary>
	private static GameObject[] m_balls = new GameObject[25];
	private static GameObject m_ballHighDetail;
	private static GameObject[] m_racks = new GameObject[5];

	private static GUIText m_timeInfo;
	private static GUIText m_scoreInfo;
	private static GameObject m_particleParent;

	private static string m_currentPlayer;
	private static Animation m_publicAnimation;
	private static GameObject m_glowEffect;

	private static GameObject m_fireEffect;
	/// <summary>
	/// True while the pause menu is open. PauseGame sets it, ResumeGame and both end methods clear
	/// it, and GetPauseInGame reads it.
	/// </summary>
	private static bool m_ingameMenus = false;

	private static Material m_customIngameTextMat;

	/// <summary>
	/// Lets SetOnFire ignore calls that would not change the mode.
	/// </summary>
	private static bool m_onFire = false;

	private static GameObject m_cameraShakeObject;
	private static CameraShake m_cameraShake;

	private static bool m_isLowMemoryDevice;

	private static Shader m_diffuseBall;
	private static Shader m_selfIllumBall;

	private static Dictionary<string, string> m_valbezaPlayersInfo;

	public enum GameState
	{
		NotInitialized = 0,
		InRack = 1,
		InTransition = 2,
		Finished = 3,
	}

	/// <summary>
	/// Caches every scene reference the other members use, so it has to be called before NewGame or
	/// any getter. SetBallReferences and LoadRackPositions both need the "Carts" hierarchy to
	/// exist, and AdaptHUDSize needs the main camera and its HUD children.
	/// </summary>
	public static void Start(InputInterface touchManager, Root root) {
		m_root = root;
		m_touchManager = touchManager;
		m_gameState = GameState.NotInitialized;
		m_ingameMenus = false;
		m_onFire = false;

		SocialManager.Init();

		m_camera = GameObject.Find("Main Camera").GetComponent<ThreePointShotCamera>();
		GameObject hoop = GameObject.Find("Canasta");
		m_ballHighDetail = GameObject.Find("BalonAltoDetalle");
		m_hoop = hoop.transform.FindChild("DummyLocation/DummyRoot/BoneBoard/BoneHoop/ColliderAro").gameObject;
		m_hoopPosition = m_hoop.transform.position;
		m_hoopPosition.y -= 0.2f;

		m_hoopCover = hoop.transform.FindChild("DummyLocation/DummyRoot/BoneBoard/BoneHoop/ColliderTapa").gameObject;
		SetBallReferences();
		LoadRackPositions();
		m_timeInfo = GameObject.Find("TimeInfo").GetComponent<GUIText>();
		m_timeInfo.gameObject.active = true;
		m_scoreInfo = GameObject.Find("Score").GetComponent<GUIText>();

		GameObject aux = GameObject.Find("publicoiphoneanimado");
		aux.AddComponent<PublicoAnimado>();
		m_publicAnimation = aux.animation;

		// An empty object at the origin, returned by GetParticleParent as a common parent for
		// particle effects.
		m_particleParent = new GameObject();
		m_particleParent.name = "ParticleEffects";
		m_particleParent.transform.position = Vector3.zero;

		// A single glow instance is created here and left inactive. Other code gets it through
		// GetGlowEffect.
		m_glowEffect = (GameObject) GameObject.Instantiate(Resources.Load("Assets/bundles/Effects/Glow"));
		m_glowEffect.active = false;
		m_glowEffect.name = "halo";

		m_hoopCloth = GameObject.Find("redEntra");

		AdaptHUDSize();

		m_diffuseBall = Shader.Find("Mobile/Diffuse");
		m_selfIllumBall = Shader.Find("Self-Illumin/Diffuse");

		m_cameraShakeObject = (GameObject) GameObject.Instantiate(Resources.Load("Assets/bundles/Effects/CameraShake"));
		m_cameraShake = m_cameraShakeObject.transform.GetComponent<CameraShake>();
		m_cameraShakeObject.name = "CameraShake";

		m_currentPlayer = PlayersInfo.GetPlayerName(0);
	}

	/// <summary>
	/// Takes a HUD position in base-resolution pixels measured from the top-left. It flips y,
	/// scales to the real screen, unprojects at the near clip plane and returns the direction from
	/// the camera to that point. For example, with a 640 by 960 base and a 1280 by 1920 screen,
	/// (20, 25) becomes y = 960 - 25 = 935, then (40, 1870) in screen pixels.
	/// </summary>
	private static Vector3 GetHUDElementPosDirection(Vector2 pos) {
		pos.y = Blackboard.BaseScreenRes.y - pos.y;
		pos.x = (pos.x / Blackboard.BaseScreenRes.x) * Screen.width;
		pos.y = (pos.y / Blackboard.BaseScreenRes.y) * Screen.height;
		Vector3 target = Camera.mainCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, Camera.mainCamera.nearClipPlane));
		return target - Camera.mainCamera.transform.position;
	}

	/// <summary>
	/// Places each HUD child where a ray from the camera, along the direction for its
	/// base-resolution position, meets a collider. The factor of 10 only lengthens the direction
	/// vector and does not limit the ray. Right-column texts get an UpperRight anchor so they grow
	/// leftward from the hit point. BestTime uses the same screen position as TimeText.
	/// </summary>
	private static void AdaptHUDSize() {
		Vector3 pos = GetHUDElementPosDirection(new Vector2(20f, 25f));
		RaycastHit hitInfo;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo);
		Camera.mainCamera.transform.FindChild("HUD/BestScore").transform.position = hitInfo.point;

		pos = GetHUDElementPosDirection(new Vector2(20f, 69f));
		RaycastHit hitInfo2;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo2);
		Camera.mainCamera.transform.FindChild("HUD/CurScore").transform.position = hitInfo2.point;

		pos = GetHUDElementPosDirection(new Vector2(64f, 116f));
		RaycastHit hitInfo3;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo3);
		Camera.mainCamera.transform.FindChild("HUD/TrailsNumber").transform.position = hitInfo3.point;

		pos = GetHUDElementPosDirection(new Vector2(35f, 116f));
		RaycastHit hitInfo4;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo4);
		Camera.mainCamera.transform.FindChild("HUD/Ball").transform.position = hitInfo4.point;

		pos = GetHUDElementPosDirection(new Vector2(580f, 25f));
		RaycastHit hitInfo5;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo5);
		Camera.mainCamera.transform.FindChild("HUD/TimeText").transform.position = hitInfo5.point;
		Camera.mainCamera.transform.FindChild("HUD/TimeText").transform.GetComponent<TextMesh>().anchor = TextAnchor.UpperRight;

		pos = GetHUDElementPosDirection(new Vector2(580f, 69f));
		RaycastHit hitInfo6;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo6);
		Camera.mainCamera.transform.FindChild("HUD/TimeValue").transform.position = hitInfo6.point;
		Camera.mainCamera.transform.FindChild("HUD/TimeValue").transform.GetComponent<TextMesh>().anchor = TextAnchor.UpperRight;

		pos = GetHUDElementPosDirection(new Vector2(580f, 25f));
		RaycastHit hitInfo7;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo7);
		Camera.mainCamera.transform.FindChild("HUD/BestTime").transform.position = hitInfo7.point;
		Camera.mainCamera.transform.FindChild("HUD/BestTime").transform.GetComponent<TextMesh>().anchor = TextAnchor.UpperRight;

		pos = GetHUDElementPosDirection(new Vector2(580f, 116f));
		RaycastHit hitInfo8;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo8);
		Camera.mainCamera.transform.FindChild("HUD/ExtraSeconds").transform.position = hitInfo8.point;
		Camera.mainCamera.transform.FindChild("HUD/ExtraSeconds").transform.GetComponent<TextMesh>().anchor = TextAnchor.UpperRight;

		pos = GetHUDElementPosDirection(new Vector2(608f, 115f));
		RaycastHit hitInfo9;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo9);
		Camera.mainCamera.transform.FindChild("HUD/Clock").transform.position = hitInfo9.point;

		pos = GetHUDElementPosDirection(new Vector2(610f, 72f));
		RaycastHit hitInfo10;
		Physics.Raycast(Camera.mainCamera.transform.position, pos * 10f, out hitInfo10);
		Camera.mainCamera.transform.FindChild("HUD/Pause").transform.position = hitInfo10.point;

		Camera c = Camera.main;
		float d = 3.01f;

		// Sizes PlaneOnFire to fill the view at distance d. The visible height there is 2 * d *
		// tan(fov / 2) and the width is that times the aspect ratio. With a 60 degree fov, h = 2 *
		// 3.01 * 0.577, about 3.48.
		GameObject plane = Camera.main.transform.FindChild("PlaneOnFire").gameObject;
		plane.transform.position = c.transform.position + c.transform.forward * d;
		float h = Mathf.Tan(c.fov * Mathf.Deg2Rad * 0.5f) * d * 2f;
		plane.transform.localScale = new Vector3(h * c.aspect, h, 0f);
	}

	/// <summary>
	/// Refills the carts, then builds a fresh "GAME" object whose Game component gets the mode set
	/// earlier by SetGameMode, the active player and the ad manager. It also restarts the game
	/// clock.
	/// </summary>
	public static void NewGame() {
		FillAllCarts();
		m_game = new GameObject();
		m_game.name = "GAME";

		m_game.AddComponent<Game>();
		m_game.GetComponent<Game>().Init(m_gameMode, m_currentPlayer, m_root.GetAdManager());
		m_initGameTime = Time.fixedTime;
	}

	public static void ResumeGame() {
		m_ingameMenus = false;
		m_game.GetComponent<Game>().ResumeGame();
	}

	public static InputInterface GetTouchManager() {
		return m_touchManager;
	}

	public static Vector3 GetHoopPosition() {
		return m_hoopPosition;
	}

	public static GameObject GetHoopCloth() {
		return m_hoopCloth;
	}

	public static void ChangeCameraRack(byte rackNumber) {
		m_camera.SetStaticCamera(rackNumber);
	}

 
	public static ThreePointShotCamera GetMainCamera() {
		return m_camera;
	}

	/// <summary>
	/// Seconds since NewGame or the last ResetClock, measured on the fixed-step clock.
	/// </summary>
	public static float GetCurrentTime() {
		return (Time.fixedTime - m_initGameTime);
	}

	public static void ResetClock() {
		m_initGameTime = Time.fixedTime;
	}

	/// <summary>
	/// An empty message skips saving records and checking achievements, but is still passed to
	/// ChangeState. DestroyImmediate removes the game at once, so later checks on m_game, as in
	/// SetOnFire, see it as gone.
	/// </summary>
	public static void EndGame(string message) {
		m_ingameMenus = false;
		if (message != string.Empty) {
			GameConfig.SaveRecords();
			GameConfig.CheckIfAchievementsUnlocked();
		}
		m_root.ChangeState(message);
		FillAllCarts();

		Object.DestroyImmediate(m_game);
	}

	/// <summary>
	/// Lets Game end itself with an empty message before switching to MENU and destroying the game
	/// object.
	/// </summary>
	public static void EndMenuGame() {
		m_ingameMenus = false;
		FillAllCarts();
		m_game.GetComponent<Game>().EndGame(string.Empty);
		m_root.ChangeState("MENU");
		Object.DestroyImmediate(m_game);
	}

	public static void PauseGame() {
		m_ingameMenus = true;
		m_root.ChangeState("PAUSA");
	}

	public static GameObject GetInGameParent() {
		return m_root.GetParentObject();
	}

	public static void SetHoopCover() {
		m_hoopCover.active = true;
	}

	public static void RemoveHoopCover() {
		m_hoopCover.active = false;
	}

	public static void ActiveCloth() {
		m_hoopCloth.GetComponent<InteractiveCloth>().enabled = true;
	}

	public static void DesactiveCloth() {
		m_hoopCloth.GetComponent<InteractiveCloth>().enabled = false;
	}

	public static ThreePointShotCamera GetCamera() {
		return m_camera;
	}

	public static Game.GameMode GetGameMode() {
		return m_gameMode;
	}

	public static void SetGameMode(Game.GameMode mode) {
		m_gameMode = mode;
	}

	public static void SetFeedbackShotMessage(int messageId) {
		m_game.GetComponent<Game>().ShowShotFeedBackMessage(messageId);
	}

	/// <summary>
	/// Result 0 is a miss, and any other value counts as a score, with 2 also counted as a trail. A
	/// ball number divisible by 5 starts a new cart, so the streak resets first. For example, balls
	/// 5 to 9 all scored bring the streak to 5 on ball 9 and add one full rack. A miss on ball 7
	/// leaves no way to reach 5 before ball 10 resets it.
	/// </summary>
	public static void AddSurvivalShotScore(byte ballNumber, byte result) {
		if (ballNumber % 5 == 0) {
			m_rackStraightShots = 0;
		}

		if (result == 0) {
			m_shotsFailed++;
			m_rackStraightShots = 0;
		} else {
			m_shotsScored++;
			m_rackStraightShots++;
			if (m_rackStraightShots == 5) {
				m_fullRacksScored++;
			}

			if (result == 2) {
				m_trailsScored++;
			}
		}
	}

	public static GameObject GetBallHighDetail() {
		return m_ballHighDetail;
	}

	/// <summary>
	/// Looks up Carts/Cart{i}/C{i}_Balon_{j} for each of the 5 carts and 5 slots and stores each
	/// ball at index i * 5 + j.
	/// </summary>
	public static void SetBallReferences() {
		for (int i = 0; i < 5; i++) {
			GameObject rack = GameObject.Find("Carts/Cart" + i);
			for (int j = 0; j < 5; j++) {
				m_balls[i * 5 + j] = rack.transform.FindChild("C" + i + "_Balon_" + j).gameObject;
			}
		}
	}

	/// <summary>
	/// The index wraps modulo 25, so ball 27 gives cart 0, slot 2.
	/// </summary>
	public static GameObject GetBall(int ballNumber) {
		return m_balls[ballNumber % 25];
	}

	public static void FillAllCarts() {
		for (int i = 0; i < 5; i++) {
			FillCart(i);
		}
	}

	public static void ResetAllBalls() {
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				m_balls[i * 5 + j].transform.GetComponent<Ball>().ResetBall();
			}
		}
	}

	/// <summary>
	/// Shows each of the cart's five balls, parents it to the cart and sets it along a line in the
	/// cart's local space. The line starts at y = -0.81 and z = 0.9 and rises by 0.397 and 0.0397
	/// per slot, so slot 4 sits at y = 0.778 and z = 1.0588. It needs LoadRackPositions to have
	/// filled m_racks.
	/// </summary>
	public static void FillCart(int cartNumber) {
		GameObject ball;
		for (int i = 0; i < 5; i++) {
			ball = GetBall(cartNumber * 5 + i);
			ball.renderer.enabled = true;
			ball.transform.parent = m_racks[cartNumber].transform;
			ball.transform.position = m_racks[cartNumber].transform.TransformPoint(new Vector3(0f, -0.81f + (0.397f * i), 0.9f + (0.0397f * i)));
		}
	}

	public static void LoadRackPositions() {
		GameObject parent = GameObject.Find("Carts");
		m_racks[0] = parent.transform.FindChild("Cart0").gameObject;
		m_racks[1] = parent.transform.FindChild("Cart1").gameObject;
		m_racks[2] = parent.transform.FindChild("Cart2").gameObject;
		m_racks[3] = parent.transform.FindChild("Cart3").gameObject;
		m_racks[4] = parent.transform.FindChild("Cart4").gameObject;
	}

	public static Vector3 GetRackPosition(int rackNumber) {
		return m_racks[rackNumber].transform.position;
	}

	public static GUIText GetClock() {
		return m_timeInfo;
	}

	public static GUIText GetScoreText() {
		return m_scoreInfo;
	}

	public static void ShowClock() {
		m_timeInfo.gameObject.active = true;
	}

	public static void HideClock() {
		m_timeInfo.gameObject.active = false;
	}

	public static Transform GetParticleParent() {
		return m_particleParent.transform;
	}

	public static void SetGameScoresChallenge(GameScoresResult result) {
		m_scoresResultChallenge = result;
	}

	public static GameScoresResult GetGameScoresChallenge() {
		return m_scoresResultChallenge;
	}

	public static void SetGameScoresValbeza(GameScoresResult result) {
		m_scoresResultValbeza = result;
	}

	public static GameScoresResult GetGameScoresValbeza() {
		return m_scoresResultValbeza;
	}

	public static void SetGameScoresSurvival(MenuResultadosSurvival.SurvivalResults result) {
		m_scoresResultSurvival = result;
	}

	public static MenuResultadosSurvival.SurvivalResults GetGameScoresSurvival() {
		return m_scoresResultSurvival;
	}

	public static void SetActivePlayer(string player) {
		m_currentPlayer = player;
	}

	public static string GetActivePlayer() {
		return m_currentPlayer;
	}

	public static Animation GetPublicAnimation() {
		return m_publicAnimation;
	}

	public static GameObject GetGlowEffect() {
		return m_glowEffect;
	}

	public static void ShowBarFeedback() {
	}

	public static bool GetPauseInGame() {
		return m_ingameMenus;
	}

	public static void DeleteAllData() {
		SocialManager.DeleteAllData();
	}

	/// <summary>
	/// Returns 0 when no balance has been stored.
	/// </summary>
	public static int GetPlayerCoins() {
		return EncryptedPlayerPrefs.GetInt("Coins", 0);
	}

	public static void AddPlayerCoins(int coins) {
		int auxCoins = GetPlayerCoins();

		auxCoins += coins;

		EncryptedPlayerPrefs.SetInt("Coins", auxCoins);
	}

	/// <summary>
	/// The balance is clamped at zero. Spending 10 coins with 4 stored leaves 0.
	/// </summary>
	public static void UsePlayerCoins(int coins) {
		int auxCoins = GetPlayerCoins();

		auxCoins -= coins;

		if (auxCoins < 0) {
			auxCoins = 0;
		}

		EncryptedPlayerPrefs.SetInt("Coins", auxCoins);
	}

	/// <summary>
	/// Maps points to a tier from 0 to 5, adds that many coins and returns the tier. 20 points or
	/// fewer gives 0. 750 gives 2. Exactly 5000 gives 4, because the 2000 to 5000 branch includes
	/// it before the last branch is reached.
	/// </summary>
	public static int AddReward(float points) {
		int type = 0;

		if (points > 20 && points <= 500) {
			type = 1;
		} else if (points > 500 && points <= 1000) {
			type = 2;
		} else if (points > 1000 && points <= 2000) {
			type = 3;
		} else if (points > 2000 && points <= 5000) {
			type = 4;
		} else if (points >= 5000) {
			type = 5;
		}

		AddPlayerCoins(type);

		return type;
	}

	/// <summary>
	/// Does nothing if the mode is unchanged. Turning it on reaches the Game component without a
	/// check, so it expects a running game. Turning it off checks m_game first, since EndGame may
	/// already have destroyed it. Flames are added only if the high-detail ball is visible at that
	/// moment. AddFireToBall can add them later, because it checks the mode itself.
	/// </summary>
	public static void SetOnFire(bool active) {
		if (m_onFire == active) {
			return;
		}

		m_onFire = active;

		if (active) {
			m_game.GetComponent<Game>().GetLightManager().TurnLightsOff();
			m_game.GetComponent<Game>().GetHUD().ShowOnFire();
		} else {
			if (m_game) {
				m_game.GetComponent<Game>().GetLightManager().TurnLightsOn();
			}
		}

		if (active) {
			if (m_ballHighDetail.renderer.isVisible) {
				AddFireToBall();
			}
		} else {
			RemoveFireToBall();
		}
	}

	public static float GetPowerBar() {
		return m_game.GetComponent<Game>().GetPowerBarPower();
	}

	public static bool GetIfOnFire() {
		return m_onFire;
	}

	/// <summary>
	/// Keeps at most one flames instance, created only while the mode is on and attached to the
	/// high-detail ball.
	/// </summary>
	public static void AddFireToBall() {
		if (!m_fireEffect && GetIfOnFire()) {
			m_fireEffect = (GameObject) GameObject.Instantiate(Resources.Load("Assets/bundles/Effects/flames"));
			m_fireEffect.name = "FireEffect";
			m_fireEffect.GetComponent<FireBall>().Init(m_ballHighDetail);
		}
	}

	/// <summary>
	/// Unity destroys the object at the end of the frame, and from then on m_fireEffect tests as
	/// false. AddFireToBall and GetFireEffectState rely on that.
	/// </summary>
	public static void RemoveFireToBall() {
		if (m_fireEffect) {
			GameObject.DestroyObject(m_fireEffect);
		}
	}

	public static bool GetFireEffectState() {
		if (m_fireEffect) {
			return true;
		}
		return false;
	}

	public static void ShakeCamera(float time, float intensity) {
		m_cameraShake.Init(time, intensity);
	}

	public static void ScoredOnFireEffect() {
	}

	public static void SetIfLowMemoryDevice(bool memory) {
		m_isLowMemoryDevice = memory;
	}

	public static bool IsLowMemoryDevice() {
		return m_isLowMemoryDevice;
	}

	public static Shader GetDiffuseBallShader() {
		return m_diffuseBall;
	}

	public static Shader GetAutoIllumShader() {
		return m_selfIllumBall;
	}

	public static void SetUnlockedValbezaPlayers(Dictionary<string, string> playersValbeza) {
		m_valbezaPlayersInfo = playersValbeza;
	}

	public static Dictionary<string, string> GetUnlockedValbezaPlayers() {
		return m_valbezaPlayersInfo;
	}
}
