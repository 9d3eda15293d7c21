/*
 * Builds a player-selection menu with a background, back and play buttons, a logo that depends on
 * the game mode, and a carousel holding one slider per unlocked player. Init must run before
 * Update, because Update reads the carousel and the touch manager that Init sets up. Each frame
 * Update checks which button was touched. On "JUGAR" the carousel child sitting at the world
 * origin becomes the active player, the menu changes state, a new match is registered and an event
 * is sent through BIInterface. Any other button name is handed to the menu manager as the next
 * state.
 */
using UnityEngine;

public class MenuSeleccionJugador : BaseMenu 
{	
	GameObject m_carousel;
	CarouselMenu m_carouselScript;
	
	//*********************************************
	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		// Textures are freed before base.Init loads this menu's background.
		TextureLibrary.FreeTextures();
		
		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuSeleccionJugador";
		
		//botónAtras
		AddButtonOneImage(new Vector2(25, 27),"ATRAS","UI/Textures/Botones/btnVolver");
		
		//botónJugar
		AddButtonOneImage(new Vector2(119, 685), "JUGAR", "UI/Textures/Botones/Play");
		
		//si el modo de juego selecionado es 3PShot
		if(Court.GetGameMode() == Game.GameMode.Challenge)
		{
			AddDecorativeElement(new Vector2(158, 38), "Logo", "UI/Textures/Logos/3PShotDuelLogo", "", BaseMenu.DecorativeElements.Static);
		}
		else
		{
			AddDecorativeElement(new Vector2(168, 33), "Logo", "UI/Textures/Logos/SurvivalChallengeLogo", "", BaseMenu.DecorativeElements.Static);	
		}
		
		
		m_carousel = new GameObject();
		m_carousel.AddComponent<CarouselMenu>().InitNoSliderBackground(gameObject, m_touchManager, "PlayerCarousel");
		m_carouselScript = m_carousel.GetComponent<CarouselMenu>();
		// i is the index in the full PlayersInfo list, so each slider gets its full-list index
		// even when locked players before it are skipped.
		for (int i = 0; i < PlayersInfo.GetPlayerNumber(); i++)	{
			
			if(!GameConfig.IsPlayerLocked(PlayersInfo.GetPlayerName(i)))
				m_carouselScript.AddPlayerSlider(null, 0, m_carousel, i);
		}
		string actualPlayer = Court.GetActivePlayer();
		if(actualPlayer  !=  string.Empty)
		{
			// The start position is the player's index among unlocked players, which matches the
			// slider order built above.
			int index = GameConfig.GetPlayerIndexInUnlockedPlayers();
			
			m_carouselScript.SetInitialPosition(index);
		}
	}
	
	//*********************************************
	protected override void Update()
	{
		string clickedButton = CheckInput(m_touchManager.GetCurrentPosition(), m_touchManager.GetGestureType());
		
		if(clickedButton == "none")
			return;
		
		switch(clickedButton)
		{
		case "JUGAR":
			//seleccionar_Player
			for( int i = 0; i < m_carousel.transform.childCount; i++)
			{	
				// The selected slider is the child at exactly the world origin, and its GameObject
				// name is used as the player name; if no child is there, the active player stays
				// unchanged.
				if(m_carousel.transform.GetChild(i).transform.position == Vector3.zero)
				{
					Court.SetActivePlayer(m_carousel.transform.GetChild(i).name);
					break;
				}
				
			}
			
			// The match is registered after the state change and before the event, so the event
			// carries this match's id.
			m_menuManager.ChangeState("JUGAR");
			
			//inicializar_match_Id
			Blackboard.AddNewMatch();
			
			//Evento
			BIInterface.AddBIEvent(BIInterface.EventType.InicioPartido, Blackboard.GetPlatform(), PlayersInfo.GetPlayerNumber(Court.GetActivePlayer()),Blackboard.GetMatchId(), Court.GetGameMode());
			break;				
		default:
			// Other button ids, such as "ATRAS", are used directly as state names.
			m_menuManager.ChangeState(clickedButton);
			break;
		}
	}
}
