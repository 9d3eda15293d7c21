/*
 * Builds the retry menu when Start runs. It turns ads on, sets MenuInicioNew as the back target
 * and frees loaded textures, then lays out the background, logo, title and buttons. Each button
 * gets a ButtonControl whose OnEvent delegate logs an analytics event and changes screen. Replay
 * instead starts a new game and match in place. Valbeza mode adds a ranking button and decides
 * which player selection screen the change-player button opens.
 */
using UnityEngine;

public class MenuReintentarNew : BaseScreen
{
    
	// Use this for initialization
	void Start () {
		
		Root root = GameObject.Find("Root").GetComponent<Root>();
		IAdManager sdc = root.GetAdManager();
		sdc.EnableAds();
		
		this.m_backButtonScreen = "MenuInicioNew";
		
		// Called before any element of this screen is added, so the sprites loaded below come
		// after the release.
		TextureLibrary.FreeTextures();

		string spriteName;
		Vector3 position;
		
		//Fondo
		spriteName = "UI/Textures/BG/bgX";
		position = new Vector3(0.5f, 0.5f, -10);
		addElement("Background",spriteName, position, Anchor.center, null, true);
		
		//LOGO
		addElement("Logo", "UI/Textures/Varios/logo", new Vector3(0.5f, 0.71f, -8), Anchor.center);

		//Boton Salir
		GameObject btnExit = addElement("Salir","UI/Textures/Botones/btnSalir", new Vector3(0.9f,0.92f,-8), Anchor.center);
		
		ButtonControl btnExitControl = btnExit.AddComponent<ButtonControl>();
		// Each handler logs its analytics event before changing screen, so the event is sent even
		// though this screen is replaced.
		EventDelegate OnExitButton = delegate(System.Object param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuReintentar_ExitBtn");
			
			RootControl.changeScreen("MenuInicioNew");
		};
		btnExitControl.OnEvent = OnExitButton;
		
		//Boton replay
		GameObject btnReplay = addElement("Replay","UI/Textures/Botones/BtnX", new Vector3(0.5f,0.5f,-8), Anchor.center);
		ButtonControl btnReplayControl = btnReplay.AddComponent<ButtonControl>();
		EventDelegate OnJugarButton = delegate(System.Object param)
		{
			
			// The screen is removed rather than swapped for another one, because the game itself
			// takes over once StartGame runs.
			RootControl.removeScreen();
			
			Root.instance.StartGame();

			//Es crea un nou partit per guardar els scores
			Blackboard.AddNewMatch();

			// Sent after AddNewMatch has run, so the match id read here is taken after the new
			// match is added.
			BIInterface.AddBIEvent(BIInterface.EventType.InicioPartido,Blackboard.GetPlatform(),PlayersInfo.GetPlayerNumber(Court.GetActivePlayer()),Blackboard.GetMatchId(),Court.GetGameMode());

			// The banner refreshed at the end of Start is hidden once play resumes.
			Banner.instance.Hide();
			
			AnalyticServicesManager.Instance.GameEvent("MenuReintentar_ReplayBtn");
		};	
		btnReplayControl.OnEvent = OnJugarButton;
		
		spriteName = "UI/Textures/Iconos/IcoReplay";
		// Declared without new, so C# requires x, y and z to be assigned before each use, and
		// every block below sets all three again. Because the button's transform is passed, these
		// offsets are taken from that button rather than from the screen.
		Vector3 intervalPos;
		intervalPos.x = -0.33f;
		intervalPos.y = 0.02f;
		intervalPos.z = -1;
		addElement("IconoReplay", spriteName, intervalPos, Anchor.center,btnReplay.transform);
		
		//TEXTO REPLAY
		addText("TextReplay",LocalizationManager.GetTextById(6),new Rect(0,0.09f,0.406f,0.0468f),TextAlignment.Center,false,Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big,btnReplay.transform);
		
		//Boton Cambiar Jugador
		GameObject btnChangPlayer = addElement("Jugadores","UI/Textures/Botones/BtnX", new Vector3(0.5f,0.34f,-8), Anchor.center);
		
		ButtonControl btnChangePlayerControl = btnChangPlayer.AddComponent<ButtonControl>();
		EventDelegate OnChangePlayerButton = delegate(System.Object param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuReintentar_ChangePLayerBtn");
			
			// The mode read at click time picks the selection screen, so Valbeza play returns to
			// its own player list.
			if (Court.GetGameMode()!=Game.GameMode.Valbeza)
			{
				RootControl.changeScreen("MenuSeleccionJugadorNew");
			}
			else
			{
				RootControl.changeScreen("MenuSeleccionJugadorValbezaNew");
			}
		};
		btnChangePlayerControl.OnEvent = OnChangePlayerButton;
		
		spriteName = "UI/Textures/Iconos/IcoChangePlayer";
		intervalPos.x = -0.36f;
		intervalPos.y = 0.02f;
		intervalPos.z = -1;
		addElement("IconoJugadores", spriteName, intervalPos, Anchor.center,btnChangPlayer.transform);
		
		//TEXTO CAMBIAR JUGADOR
		addText("TextJugadores",LocalizationManager.GetTextById(90),new Rect(0.05f,0.13f,0.506f,0.0468f),TextAlignment.Center,false,Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big,btnChangPlayer.transform);
	
		// Only Valbeza mode gets a third button, placed below the other two at y 0.18.
		if (Court.GetGameMode()==Game.GameMode.Valbeza)
		{
			//Boton ver Ranked
			GameObject btnRanking = addElement("Ranking","UI/Textures/Botones/BtnX", new Vector3(0.5f,0.18f,-8), Anchor.center);
			
			ButtonControl btnRankingControl = btnRanking.AddComponent<ButtonControl>();
			EventDelegate OnRankingButton = delegate(System.Object param)
			{
				AnalyticServicesManager.Instance.GameEvent("MenuReintentar_RankingValbezaBtn");
				
				SocialManager.ShowLeaderboardValbeza();
			};
			btnRankingControl.OnEvent = OnRankingButton;
			
			spriteName = "UI/Textures/Iconos/IcoScores";
			intervalPos.x = -0.36f;
			intervalPos.y = 0.02f;
			intervalPos.z = -1;
			addElement("IconoRanking", spriteName, intervalPos, Anchor.center,btnRanking.transform);
			
			//TEXTO VER RANKING
			addText("TextRanking",LocalizationManager.GetTextById(141),new Rect(0,0.12f,0.506f,0.2f),TextAlignment.Center,false,Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big,btnRanking.transform);
		}
		
		addText ("Title", LocalizationManager.GetTextById(124), new Rect (0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center);
		
		// Refreshed last, after every element is in place.
		Banner.instance.Refresh();
	}
}
