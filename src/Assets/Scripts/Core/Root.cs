/*
 * Start boots the app in a fixed order: audio sources, localization, player data, config and
 * sound, screen ratio, textures, fonts, BI, and shot calculation. Player data loads only once per
 * process because its flag is static. Next come the ad manager, then touch input with RootControl,
 * and last the court, which is handed the touch manager, before the first menu opens. Awake
 * publishes the instance first. ChangeState turns menu commands into appState values and screen
 * changes, and both pausing and quitting save the BI events to disk.
 */
using UnityEngine;

/*
 * Raiz de la aplicacion: objeto "Root" de la escena.
 * Inicializa los managers, crea el input, arranca la pista (Court) y lleva el estado entre menus y partida.
 */
public class Root : MonoBehaviour
{
	public enum ApplicationState
	{
		Menus,
		MenusInGame,
		InGame
	}

	public static Root instance;

	public ApplicationState appState = ApplicationState.Menus;

	private const int m_numAudioSources = 4;
	private static bool m_playersInfoLoaded = false;

	private TouchManager m_touchManager;
	private AdManager m_adManager;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		CreateAudioSources();

		LocalizationManager.Init();
		if (!m_playersInfoLoaded)
		{
			PlayersInfo.Init();
			m_playersInfoLoaded = true;
		}
		GameConfig.Init();
		SoundManager.Init();

		Court.SetIfLowMemoryDevice(false);
		// The cast keeps the division in floating point: a 720x1280 portrait screen gives 1280/720
		// = 1.78, where integer division would give 1.
		Blackboard.Ratio = (float)Screen.height / Screen.width;
		TextureLibrary.InitialLoad();
		Utils.SetFontSizes();
		BIInterface.Init();
		ShotCalculation.Start();

		m_adManager = new AdManager();

		m_touchManager = gameObject.AddComponent<TouchManager>();
		m_touchManager.Init();
		gameObject.AddComponent<RootControl>();

		// Runs after the touch manager's Init, since the court is handed its input source here.
		Court.Start(m_touchManager.GetTouchManager(), this);

		appState = ApplicationState.Menus;
		RootControl.changeScreen("MenuInicioNew");
	}

	// Fuentes de audio que usa el SoundManager: Root/AudioSources/*, Root/AudioSourceDelayed y Root/AudioSourceAmbient
	private void CreateAudioSources()
	{
		GameObject sources = new GameObject("AudioSources");
		sources.transform.parent = transform;
		for (int i = 0; i < m_numAudioSources; i++)
		{
			GameObject source = new GameObject("AudioSource" + i);
			source.transform.parent = sources.transform;
			source.AddComponent<AudioSource>();
		}

		GameObject delayed = new GameObject("AudioSourceDelayed");
		delayed.transform.parent = transform;
		delayed.AddComponent<AudioSource>();

		GameObject ambient = new GameObject("AudioSourceAmbient");
		ambient.transform.parent = transform;
		ambient.AddComponent<AudioSource>().loop = true;
	}

	public void StartGame()
	{
		appState = ApplicationState.InGame;
		Court.NewGame();
	}

	public void setGame()
	{
		appState = ApplicationState.InGame;
		Court.ResumeGame();
	}

	/// <summary>
	/// Messages not listed are ignored and leave appState unchanged. EXITRESULTS opens the survival
	/// results screen only in Survival mode, and the challenge one for every other mode.
	/// </summary>
	public void ChangeState(string message)
	{
		switch (message)
		{
		case "JUGAR":
			StartGame();
			break;
		case "VOLVERALJUEGO":
			setGame();
			break;
		case "PAUSA":
			appState = ApplicationState.MenusInGame;
			RootControl.changeScreen("MenuOpcionesInGameNew");
			break;
		case "EXITRESULTS":
			appState = ApplicationState.Menus;
			if (Court.GetGameMode() == Game.GameMode.Survival)
			{
				RootControl.changeScreen("MenuResultadosSurvivalNew");
			}
			else
			{
				RootControl.changeScreen("MenuResultadosChallengeNew");
			}
			break;
		case "MENU":
			appState = ApplicationState.Menus;
			RootControl.changeScreen("MenuInicioNew");
			break;
		}
	}

	public AdManager GetAdManager()
	{
		return m_adManager;
	}

	public GameObject GetParentObject()
	{
		return gameObject;
	}

	void OnApplicationPause()
	{
		BIInterface.SaveEventsToDisk();
	}

	void OnApplicationQuit()
	{
		BIInterface.SaveEventsToDisk();
	}
}
