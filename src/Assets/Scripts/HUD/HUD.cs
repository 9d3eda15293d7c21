/*
 * Builds and drives the in-game heads-up display. Init creates a notification manager, a power bar
 * and a container for rack ball icons, then sets up the scene's HUD text meshes under the main
 * camera according to the game mode. Game code then pushes in score, time and multiplier values
 * through setters and asks for transient effects. Many of those effects are forwarded to the
 * notification manager with fixed screen positions and timings, while shoot feedback and rack
 * balls are spawned as child objects. Run and Stop flip a pause flag that Update reads, and
 * OnDestroy tears down the power bar and notification manager objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUD : MonoBehaviour
{
	/// <summary>
	/// Picks which texture AddShootFeedback shows: Short, Long and Perfect are centre variants, and
	/// Left and Right are side variants.
	/// </summary>
	public enum ShootType { Short, Long, Perfect, Left, Right };
	
    private const float m_messageTime    = 2.0f;

	/// <summary>
	/// Static, so it is shared by every instance; Init assigns this HUD's own GameObject, and the
	/// last Init to run wins. Spawned messages and texts are parented under it.
	/// </summary>
	public static GameObject m_HUD;
	
	private GUITexture m_guiInitBounds;
	private GUITexture m_guiInitSlide;
	private GUITexture m_guiEndSlide;
	private GUITexture m_guiMinInitSlide;
	private GUIText    m_guiTimeText;
	private Dictionary<string, GameObject> m_hudElements;

	private Rect	   m_initialBounds;
	private bool	   m_guiHidden;

	private GameObject m_rackBallsContainer;

	private bool       m_isPaused;
	private NotificationManager m_notifManager;		// Reference to the notification manager component
	
	private TextMesh   m_survivalTimeText;
	private TextMesh   m_scoreText;
	private TextMesh   m_timeText;
	private TextMesh   m_trailNumber;
	private Game	   m_game;

	private PowerBar m_powerBar;					// Power Bar

	/// <summary>
	/// Scratch buffer for the keys of destroyed elements found in Update. Slots are reset to empty
	/// after removal so the buffer can be reused every frame; it has 30 slots.
	/// </summary>
	private string[] m_removeElements = new string[30];

	/// <summary>
	/// Must run before the other methods, since it assigns every component reference they use.
	/// </summary>
	public void Init(Game game)
	{
		m_rackBallsContainer        = new GameObject();
		m_hudElements				= new Dictionary<string, GameObject>();
		m_game						= game;
		m_HUD   = gameObject;
		name	= "HUD";

		// Starts paused, so Update does nothing until Run is called.
		m_isPaused   		   = true;

		GameObject manager 	   = new GameObject();
		// The notification manager sits on its own root object, not under the HUD, so HideHud does
		// not deactivate it; OnDestroy destroys it explicitly.
		m_notifManager		   = manager.AddComponent<NotificationManager>().Init(this.gameObject);
		manager.name		   = "NotificationManager";

		GameObject containerPow = new GameObject();
		// Parenting under the HUD makes the power bar show and hide along with it.
		containerPow.transform.parent = this.gameObject.transform;
		containerPow.AddComponent<PowerBar>().Init(this);
		containerPow.name = "PowerBar";

		m_powerBar = containerPow.GetComponent<PowerBar>();

		m_rackBallsContainer   = new GameObject();
		m_rackBallsContainer.name = "BallsContainer";
		m_rackBallsContainer.transform.parent = this.gameObject.transform;

		CreateImages();
		CreateTexts();
	
	}
	
	private void CreateImages()
	{
		// Only Survival gets the clock, extra-seconds and best-time layout; every other mode falls
		// through to the challenge layout.
		if (Court.GetGameMode() == Game.GameMode.Survival)
			AddSurvivalHUD();
		else
			AddChallengeHUD();
	}
	
	private void CreateTexts()
	{
		// Stays 0 for modes that match none of the three branches. PlayerPrefs.GetFloat also
		// returns 0 for a missing key, so the first run shows "BEST 0".
		float bestScore = 0.0f;
		if (Court.GetGameMode() == Game.GameMode.Challenge)
			bestScore = PlayerPrefs.GetFloat("MejorPuntuacionChallenge");

		else if (Court.GetGameMode() == Game.GameMode.Survival)
			bestScore = PlayerPrefs.GetFloat("MejorPuntuacionSurvivalPoints");

		else if (Court.GetGameMode() == Game.GameMode.Valbeza)
			bestScore = PlayerPrefs.GetFloat("MejorPuntuacionRecordValbeza");

		// These lookups rely on the named children existing under the main camera's HUD object;
		// FindChild returns null otherwise, and GetComponent then throws.
		m_scoreText	 			= Camera.mainCamera.transform.FindChild("HUD/CurScore").GetComponent<TextMesh>();
		m_scoreText.renderer.material.color = Blackboard.colorScoreInGame;
		m_scoreText.text		= "0";

		m_timeText              = Camera.mainCamera.transform.FindChild("HUD/TimeValue").GetComponent<TextMesh>();
		m_timeText.renderer.material.color = Blackboard.colorTimeInGame;

		TextMesh   timeTitle		= Camera.mainCamera.transform.FindChild("HUD/TimeText").GetComponent<TextMesh>();
		timeTitle.text			= "TIME";

		m_trailNumber			= Camera.mainCamera.transform.FindChild("HUD/TrailsNumber").GetComponent<TextMesh>();
		m_trailNumber.text		= string.Empty;

		m_survivalTimeText		= Camera.mainCamera.transform.FindChild("HUD/ExtraSeconds").GetComponent<TextMesh>();
		m_survivalTimeText.text = "+0:00";

		// Filled in every mode, though AddSurvivalHUD is the only path that activates this object.
		TextMesh   survivalBestTime = Camera.mainCamera.transform.FindChild("HUD/BestTime").GetComponent<TextMesh>();
		float bestSurvivalTime  = PlayerPrefs.GetFloat("MejorPuntuacionSurvivalTime");
		survivalBestTime.text = "BEST " + Utils.GetTimeToStringSeconds(bestSurvivalTime);

		TextMesh   bestScoreText = Camera.mainCamera.transform.FindChild("HUD/BestScore").GetComponent<TextMesh>();
		bestScoreText.text = "BEST " + bestScore.ToString();
	}
	
	public void Run()
	{
		m_isPaused = false;
	}
	
	public void Stop()
	{
		m_isPaused = true;
	}
	
	public void ShowHud()
	{
		m_guiHidden = false;
		// Sets the root flag and all children, and also toggles the particle parent, so shoot
		// feedback parented there by AddShootFeedback hides and shows with the HUD.
		m_HUD.active = true;
		m_HUD.SetActiveRecursively(true);
        Court.GetParticleParent().gameObject.SetActiveRecursively(true);
	}
		
	public void HideHud()
	{		
		m_guiHidden = true;
		m_HUD.active = false;
		m_HUD.SetActiveRecursively(false);
        Court.GetParticleParent().gameObject.SetActiveRecursively(false);
	}

    public void ShowHideHud()
    {
        // m_guiHidden starts false, so the first call hides the HUD.
        if (!m_guiHidden)
        {
            HideHud();
        }
        else
        {
            ShowHud();
        }
    }

	public void UpdateTime(float time)
	{
		m_timeText.text = Utils.GetTimeToString(time);
	}

	public void UpdateTimeSurvival(float newSeconds)
	{
		m_survivalTimeText.text = "+" + Utils.GetTimeToStringSeconds(newSeconds);
	}
	
	public GameObject GetHUDParent()
	{
		return m_HUD;
	}
	
	/// <summary>
	/// Shows the feedback message (Poor, Good, Great, Perfect)
	/// </summary>
	/// <param name='messageId'>
	/// Message id.
	/// </param>
	public void ShowIngameFeedbackMessage(int messageId, Color color)
	{		
		// Builds two ShinningText layers with the same text: a black one at (20,563) and one in
		// the caller's colour at (22,565). The 2-unit offset on each axis gives a shadowed look.
		GameObject explosionText = new GameObject();
		explosionText.AddComponent<ShinningText>().Init(new Rect(20, 563, 640, 90), LocalizationManager.GetTextById(messageId), 
		                                                0.3f, 0.5f, 0.8f, Color.black, Blackboard.colorFeedbackMessageShadow, TextElement.FontSize.Ingame, false);
	
		explosionText.transform.parent = m_HUD.transform;
		explosionText.name = "ShootFeedback";
	
		GameObject explosionTextShadow = new GameObject();
		explosionTextShadow.AddComponent<ShinningText>().Init(new Rect(22, 565, 640, 90), LocalizationManager.GetTextById(messageId), 
		                                                      0.3f, 0.5f, 0.8f, color, Blackboard.colorFeedbackMessageShadow, TextElement.FontSize.Ingame, false);
	
		explosionTextShadow.transform.parent = m_HUD.transform;
		explosionTextShadow.name = "ShooFeedbackShadow";
	}
	
    public void ShowEnqueuedMessage(string message)
    {
		// Routed through the notification manager rather than spawned directly; the reach, hold
		// and exit times add up to 0.8.
		Vector2 position 	= new Vector2(20, 663);
		Vector2 size     	= new Vector2(640,90);
		float	timeToReach = 0.2f;
		float   holdTime    = 0.2f;
		float	exitTime    = 0.4f;
		m_notifManager.AddTextNotification(size, position, timeToReach, holdTime, exitTime, "MultiplierEffect", message, NotificationManager.NotificationType.TextInGame);
	}

	public void ShowEnqueuedMessageAddedSeconds(string message)
	{
		Vector2 position 	= new Vector2(590, 145);
		Vector2 size     	= new Vector2(640,90);
		float	timeToReach = 0.2f;
		float   holdTime    = 0.2f;
		float	exitTime    = 0.4f;
		// Same timings as ShowEnqueuedMessage, but placed at (590,145) and sent through the
		// seconds-added notification path.
		m_notifManager.AddSecondsAddedNotification(size, position, timeToReach, holdTime, exitTime, "SecondsAddedEffect", message);
	}
	
	public void ShowOnFire()
	{
		m_notifManager.ShowOnFireMessage();
    }
		
	public void ShowIngameFeedbackMessage(string message)
	{
		GameObject messageGO= new GameObject();
		// Unlike the id-based overload, this creates a single white layer that uses automatic font
		// size and a longer third timing value (1.3 instead of 0.8).
		messageGO.AddComponent<ShinningText>().Init(new Rect(20, 563, 640, 90), message, 0.3f, 0.5f, 1.3f, 
		                                            Color.white, Blackboard.colorFeedbackMessageShadow, TextElement.FontSize.Auto, false);
		messageGO.transform.parent = m_HUD.transform;
		messageGO.name = "OnFireMessage";
	}
	
	public GameObject AddHUDText(string name, string text, Rect textPosition, TextAlignment alignment)
	{
		GameObject textM = new GameObject();
		textM.AddComponent<TextElement>().Init(text, textPosition, Blackboard.BaseScreenRes, alignment, true);
		textM.name = name;
		textM.transform.parent = m_HUD.transform;
		
		return textM;
	}

	public GameObject AddHUDTextToParent(string name, string text, Rect textPosition, TextAlignment alignment, GameObject parent)
	{
		// AddHUDText first parents the text under the HUD; this re-parents it to the given object.
		GameObject textM = AddHUDText(name, text, textPosition, alignment);
		textM.transform.parent = parent.transform;
			
		return textM;
	}
	
	public void Update()
	{
		if (!m_isPaused)
		{
			// Unity overloads == so destroyed GameObjects compare equal to null. Keys are
			// collected first and removed in a second pass, because changing a Dictionary during
			// foreach throws InvalidOperationException.
			int index = 0;
			foreach(KeyValuePair<string,GameObject> go in m_hudElements)
			{
				Debug.Log("HUD ELEMENT: " + go.Key);
				if (go.Value == null)
				{
					m_removeElements[index] = go.Key;
					index++;
				}
			}

			// Scans the whole buffer and skips null slots (never written) and empty slots (already
			// cleared).
			for(int i = 0; i< m_removeElements.Length ; i++)
			{
				if (m_removeElements[i] != null && m_removeElements[i] != string.Empty)
				{
					Debug.Log("REMOVED: " + m_removeElements[i]);
					m_hudElements.Remove(m_removeElements[i]);
					m_removeElements[i] = string.Empty;		
				}
			}
		}
	}

	public void SetScore(float points)
	{
		// The "0" format rounds to a whole number, for example 12.6 becomes "13".
		m_scoreText.text = points.ToString("0");
	}

	public void SetTrailNumber(int multi)
	{
		// For example, 3 displays as "x3".
		m_trailNumber.text = "x" + multi.ToString();
	}

	public GameObject AddShinningOnceElement(Vector2 position, string name, string image,
	                                    float appearTime, float disapearTime, Color color)
	{
		GameObject shootFeedback = new GameObject();
		shootFeedback.name = "ShootFeedBack";
		shootFeedback.AddComponent<ShinningOnce>().Init(position, name, image, appearTime, disapearTime, 0.2f);
		
		// Depends on ShinningOnce.Init having created a child named "MainTexture"; the tint is
		// applied to that child.
		GUITexture mainTexture = shootFeedback.transform.FindChild("MainTexture").GetComponent<GUITexture>();
		mainTexture.color = color;
		
		return shootFeedback;
	}

	public void AddShootFeedback(ShootType type, Color color)
	{
		
		Vector2 position = new Vector2(75, 240);
		string path = "UI/Textures/Filajes/";
		GameObject shootFeedback;

		switch (type)
		{
		case ShootType.Long:
			shootFeedback = AddShinningOnceElement(position, "ShootFeedback", path + "filaje_centro_fuerte", 0.4f, 0.4f, color);
			break;
			
		case ShootType.Perfect:
			// Perfect halves the alpha. Color is a struct passed by value, so the caller's colour
			// is unchanged.
			color.a = 0.5f;
			shootFeedback = AddShinningOnceElement(position, "ShootFeedback", path + "filaje_centro", 0.4f, 0.4f, color);
			break;

		case ShootType.Short:
			shootFeedback = AddShinningOnceElement(position, "ShootFeedback", path + "filaje_centro_flojo", 0.4f, 0.4f, color);
			break;

		case ShootType.Left:
			shootFeedback = AddShinningOnceElement(position, "ShootFeedback", path + "filaje_izq", 0.4f, 0.4f, color);
			break;
			
		case ShootType.Right:
			shootFeedback = AddShinningOnceElement(position, "ShootFeedback", path + "filaje_der", 0.4f, 0.4f, color);
			break;

		default:
			shootFeedback = new GameObject();
			break;
		}

		// Parenting under the particle parent lets ShowHud, HideHud and ClearHUD reach the
		// feedback, and the tag lets RemoveShootTrails find it.
		shootFeedback.transform.parent = Court.GetParticleParent();
		shootFeedback.transform.localScale = new Vector3(0.1f, 0.6f, 1f);
		shootFeedback.transform.position = new Vector3(0.5f, 0.3f, 1f);
		shootFeedback.name = "filaje";
		shootFeedback.tag = "ShootFeedBack";

		// Transform.position returns a copy of a Vector3 struct, so the copy is edited and written
		// back to change only z.
		Vector3 vecToChangeZ = shootFeedback.transform.Find("MainTexture").transform.position;
		vecToChangeZ.z = -15;
		shootFeedback.transform.Find("MainTexture").transform.position = vecToChangeZ;
	}
	
	public void RemoveShootTrails()
	{
		// Finds every object with this tag anywhere in the scene, not only ones created by
		// AddShootFeedback.
		GameObject[] trails = GameObject.FindGameObjectsWithTag("ShootFeedBack");
		if (trails != null)
		{
			for (int i = 0; i < trails.Length; ++i)
				Destroy(trails[i]);
		}
	}

	public void SetNewScore(float newScore)
	{		
	}

	//Animations & HUD Update Methods
	public void ShowMultiplierEffect(int multiplier)
	{
		//Texture & Sound selected in the notification manager when the notification reach the target position.
		Vector2 size 	= new Vector2(140, 80);
		Vector2 position	= new Vector2(20, 211);

		// Multipliers of 1 or less show nothing; 4, for example, loads "logo_x4".
		if (multiplier > 1)
			m_notifManager.AddImageMultiNotification(position, size, "UI/Textures/Billboards/logo_x" + multiplier.ToString(), 
			                                         0.4f, 0.4f, 0.1f, "MultiplierEffect");
	}
	
	public void ShowRackCompleteEffect()
	{
		Vector2 size 	= new Vector2(250, 157);
		Vector2 position	= new Vector2(240, 467);
		m_notifManager.AddImageNotification(position, size, "UI/Textures/Billboards/logo_rack_bonus", 1f, 0.5f, 0.1f, 
		                                    "RackBonusEffect");
	}

	public void ShowGoEffect()
	{
		Vector2 size 	= new Vector2(243, 152);
		Vector2 position	= new Vector2(240, 467);
		m_notifManager.AddImageNotification(position, size, "UI/Textures/Billboards/go", 1f, 0.5f, 0.1f, "GoEffect");
	}
	
	/// <summary>
	/// Uses the Direct variant of the image notification, with 1.5 for both of the first two
	/// timings, where the rack, go and WTF effects use AddImageNotification with 1 and 0.5.
	/// </summary>
	public void ShowTimeoutEffect()
	{
		//Texture & Sound selected in the notification manager when the notification reach the target position.
		m_notifManager.AddImageNotificationDirect(new Vector2(240, 467), new Vector2(218, 153), 
		                                          "UI/Textures/Billboards/logo_time_out", 1.5f, 1.5f, 0.1f, "TimeOutEffect");
	}
	
	public void ShowFinishedEffect()
	{
		//Texture & Sound selected in the notification manager when the notification reach the target position.
		m_notifManager.AddImageNotificationDirect(new Vector2(240, 467), new Vector2(218, 137), 
		                                          "UI/Textures/Billboards/logo_itsdone", 1.5f, 1.5f, 0.1f, "FinishedEffect");
	}
	
	public void ShowWTFEffect()
	{
		//Texture & Sound selected in the notification manager when the notification reach the target position.
		Vector2 size 		= new Vector2(218, 110);
		Vector2 position	= new Vector2(240, 467);
		m_notifManager.AddImageNotification(position, size, "UI/Textures/Billboards/logo_wtf", 1f, 0.5f, 0.1f, "WTFEffect");
	}

	//Animations & HUD Update Methods
	public void ShowWrongDirection()
	{
		//Texture & Sound selected in the notification manager when the notification reach the target position.
		Vector2 size 		= new Vector2(90, 90);
		Vector2 position	= new Vector2(4, 221);

		m_notifManager.AddImageMultiNotification(position, size, "UI/Textures/Varios/desvio", 0.1f, 0.1f, 0.2f, "DesvioEffect");

		// Marks the power bar as failed. The device vibrates only when sound is on and the power
		// result is Up.
		m_powerBar.SetFailedBarColor();
		if (SoundManager.GetSoundState() && m_powerBar.GetPowerResult() == PowerBar.PowerResult.Up)
			Handheld.Vibrate();
			
	}
	
	public void AddRackResult(byte result, bool isTricolor, byte ballNumber)
	{
		// Results that arrive after the game has finished add no icon.
		if (m_game.GetGameState() == Game.GameState.Finished)
			return;

		GameObject ball = new GameObject();
		string path 	= "UI/Textures/Balones/";
		// Slots repeat every five balls, 60 apart from 359. For example, ballNumber 7 gives 7 % 5
		// = 2, so 359 + 120 = 479.
		float xPosition = 359 + ((ballNumber % 5) * 60);
		// Ko uses the miss texture, Normal uses the plain or tricolour ball, and any other result
		// uses the trail variant.
		if (result == (byte)ShotCalculation.ShootType.Ko)
			path += "fallo";
		else if (result == (byte)ShotCalculation.ShootType.Normal)
		{
			if (isTricolor)
				path += "Tricolor";
			else
				path += "Balon";
		}
		else
		{
			if (isTricolor)
				path += "TricolorEstela";
			else
				path += "BalonEstela";
		}

		
		
	    ball.AddComponent<ShinningAndFixed>().Init(new Vector2(0, 0), "rackBall" + ballNumber.ToString(), path, 0.5f);
		ball.transform.parent = m_rackBallsContainer.transform;
		// Starts at zero scale on x and y.
		ball.transform.localScale = new Vector3(0, 0, 1f);
		ball.transform.position = Utils.GetFixedPosition(25, xPosition, 1f);
		
		GUITexture mainTexture = ball.transform.Find("MainTexture").GetComponent<GUITexture>();
		mainTexture.pixelInset = Utils.GetFixedSize(71, 61);
		ball.name = "newRackBall";
	}
	
	public void CleanRackBalls()
	{
		// Destroy is deferred until the end of the frame, so childCount and the indices stay
		// stable here and every child is visited.
		for (int i = 0; i < m_rackBallsContainer.transform.childCount; i++)
			Destroy(m_rackBallsContainer.transform.GetChild(i).gameObject);
	}

	public void ClearHUD()
	{
		// Removes every child of the HUD, which includes the power bar and the ball container that
		// Init parented here, and then every child of the particle parent. Destroy is deferred, so
		// the loop visits them all.
		for (int i = 0; i < m_HUD.transform.GetChildCount(); i++)
			Destroy(m_HUD.transform.GetChild(i).gameObject);

		Transform particleParent =  Court.GetParticleParent();
		for (int i = 0; i < particleParent.GetChildCount(); i++)
		{
			Destroy(particleParent.GetChild(i).gameObject);
		}
	}

	public PowerBar GetPowerBar()
	{
		return m_powerBar;
	}

	public void SetText(string text)
	{
		// Overwrites the time display with arbitrary text; the next UpdateTime call replaces it.
		m_timeText.text = text;
	}

	void OnDestroy()
	{
		// Unity's bool conversion is false for destroyed objects. The power bar is destroyed
		// immediately, while the manager is destroyed at the end of the frame.
		if (m_powerBar)
			GameObject.DestroyImmediate(m_powerBar.gameObject);

		if (m_notifManager)
			Destroy(m_notifManager.gameObject);
	}

	private void AddChallengeHUD()
	{
		// Challenge layout: shows the time title and hides the survival-only clock, extra seconds
		// and best time.
		Camera.mainCamera.transform.FindChild("HUD/TimeText").gameObject.SetActive(true);
		Camera.mainCamera.transform.FindChild("HUD/ExtraSeconds").gameObject.SetActive(false);
		Camera.mainCamera.transform.FindChild("HUD/BestTime").gameObject.SetActive(false);
        Camera.mainCamera.transform.FindChild("HUD/Clock").gameObject.SetActive(false);
	}

	private void AddSurvivalHUD()
	{
        // Survival layout: the reverse of AddChallengeHUD, with the clock and survival texts shown
        // and the time title hidden.
        Camera.mainCamera.transform.FindChild("HUD/Clock").gameObject.SetActive(true);
        Camera.mainCamera.transform.FindChild("HUD/ExtraSeconds").gameObject.SetActive(true);
        Camera.mainCamera.transform.FindChild("HUD/BestTime").gameObject.SetActive(true);
        Camera.mainCamera.transform.FindChild("HUD/TimeText").gameObject.SetActive(false);
	}

	/// <summary>
	/// Restores the bar after ShowWrongDirection has set the failed colour.
	/// </summary>
	public void ResetPowerBarColor()
	{
		m_powerBar.ResetBarColor();
	}
}
