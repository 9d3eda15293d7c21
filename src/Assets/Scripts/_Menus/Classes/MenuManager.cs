/*
 * Drives the menu flow as a state machine. SetState shows a screen by destroying the previous
 * screen's GameObject and adding the matching menu component to a fresh one. Each screen reports
 * user actions through ChangeState as a string message, and the current state routes it to a
 * Manage method that picks the next state. Leaving the menus for gameplay destroys this object and
 * the screen object and passes a message to Root. m_lastMenuState lets the high-scores screen
 * return to the screen that opened it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MenuManager : MonoBehaviour {

	/// <summary>
	/// One value per menu screen. SetState has a case for each value except None.
	/// </summary>
	public enum MenuState
	{
		None = 0,
		Start,
		GameMode,
		Records,
		Options,
		HelpSliders,
		SelectPlayer,
		ResultChallenge,
		ResultSurvival,
		HighScores,
		TryAgain,
		Language,
		Sound,
		ShowAllPlayers,
		MenuOpcionesInGame,
		MenuPlayerUnlocked,
		MenuConfirmaSalir,
		Creditos,
		MenuCreateYourTeam,
	};
	
	/// <summary>
	/// Input interface passed to each screen's Init.
	/// </summary>
	private InputInterface m_touchManager;	 
	
	/// <summary>
	/// m_menuState selects the handler in ChangeState; m_lastMenuState is the state before the
	/// latest SetState.
	/// </summary>
	private MenuState m_menuState;
	private MenuState m_lastMenuState;
	
	private Root m_root;
	
	/// <summary>
	/// Holds only the current screen component. RemoveComponents replaces it with a new empty
	/// object on every change.
	/// </summary>
	private GameObject m_menuObject;
	
	/// <summary>
	/// Both states are reset to None before the first SetState, so the first screen sees
	/// m_lastMenuState as None.
	/// </summary>
	public void Init(string _name, InputInterface touchManager,
	                 MenuState initMenu, Root root)
	{
		m_touchManager = touchManager;
		
		m_menuObject = new GameObject();
		
		m_root = root;
		m_lastMenuState = MenuState.None;
		m_menuState = MenuState.None;
		SetState(initMenu);
		// The melody starts only after the first screen is built.
		SoundManager.PlayMelody();
	}	

	IEnumerator AddDelay(float timeDelay)
	{
		yield return new WaitForSeconds (timeDelay);		
	}	
	
	/// <summary>
	/// The previous state is recorded before anything is destroyed, so re-setting the same state,
	/// as RANKING does on Records, records that state as the last one. Only the ShowAllPlayers and
	/// MenuPlayerUnlocked screens receive option.
	/// </summary>
	private void SetState( MenuState initMenu, string option = "")
	{
		m_lastMenuState = m_menuState;
		// Destroys the old screen object and creates an empty one, so the component added below is
		// the only screen on it.
		RemoveComponents();
		// A value with no case, such as None, leaves m_menuState unchanged and shows no screen.
		switch(initMenu)
		{
		case MenuState.Start:
			{	
				m_menuState = MenuState.Start;	
				m_menuObject.AddComponent<MenuInicio>().Init("MenuInicio", m_touchManager, this);
			
				break;	
			}
		case MenuState.SelectPlayer:
			{	
				m_menuState = MenuState.SelectPlayer;	
				m_menuObject.AddComponent<MenuSeleccionJugador>().Init("MenuSeleccionJugador", m_touchManager, this);
					
				break;	
			}
		case MenuState.ResultChallenge:
			{	
				m_menuState = MenuState.ResultChallenge;	
				m_menuObject.AddComponent<MenuResultadosChallenge>().Init("MenuResultsChallenge", m_touchManager, this);
				break;	
			}
		case MenuState.ResultSurvival:
			{	
				m_menuState = MenuState.ResultSurvival;	
				m_menuObject.AddComponent<MenuResultadosSurvival>().Init("MenuResultsSurvival", m_touchManager, this);
				break;	
			}
		case MenuState.TryAgain:
			{	
				m_menuState = MenuState.TryAgain;	
				m_menuObject.AddComponent<MenuReintentar>().Init("MenuReintentar", m_touchManager, this);
				break;	
			}
		case MenuState.Records:
			{	
				m_menuState = MenuState.Records;
				m_menuObject.AddComponent<MenuRecords>().Init("MenuRecords", m_touchManager, this);		
				break;	
			}
			
		case MenuState.Options:
			{	
				m_menuState = MenuState.Options;
				m_menuObject.AddComponent<MenuOpciones>().Init("MenuOpciones", m_touchManager, this);
				break;	
			}
		case MenuState.HighScores:
			{	
				m_menuState = MenuState.HighScores;	
				
				m_menuObject.AddComponent<MenuHighScores>().Init("MenuHighScores", m_touchManager, this);
				
				break;	
			}
		case MenuState.HelpSliders:
			{	
				m_menuState = MenuState.HelpSliders;
				m_menuObject.AddComponent<MenuAyuda>().Init("MenuAyuda", m_touchManager, this);	
				
				break;	
			}
		case MenuState.GameMode:
			{	
				m_menuState = MenuState.GameMode;	
				m_menuObject.AddComponent<MenuEligeModo>().Init("MenuEligeModo", m_touchManager, this);
				break;	
			}
			
		case MenuState.Language:
			{	
				m_menuState = MenuState.Language;	
				m_menuObject.AddComponent<MenuIdiomas>().Init("MenuIdiomas", m_touchManager, this);
				break;	
			}	
		case MenuState.Sound:
			{	
				m_menuState = MenuState.Sound;	
				
				m_menuObject.AddComponent<MenuSonido>().Init("MenuSonido", m_touchManager, this);
				break;	
			}

		case MenuState.ShowAllPlayers:
			{	
				m_menuState = MenuState.ShowAllPlayers;	
				// option is empty when coming from Start and holds the '#' suffix when coming back
				// from MenuPlayerUnlocked.
				m_menuObject.AddComponent<MenuMostrarJugadores>().Init("MenuMostrarJugadores", m_touchManager, this, option);
				break;	
			}


		case MenuState.MenuOpcionesInGame:
			{	
				m_menuState = MenuState.MenuOpcionesInGame;	
				m_menuObject.AddComponent<MenuOpcionesInGame>().Init("MenuOpcionesInGame", m_touchManager, this);
				break;	
			}


		case MenuState.MenuPlayerUnlocked:
			{	
				m_menuState = MenuState.MenuPlayerUnlocked;	
				m_menuObject.AddComponent<MenuPlayerUnlocked>().Init("MenuPlayerUnlocked", m_touchManager, this, option);
				break;	
			}


		case MenuState.MenuConfirmaSalir:
			{	
				m_menuState = MenuState.MenuConfirmaSalir;	
				m_menuObject.AddComponent<MenuConfirmarSalir>().Init("MenuConfirmaSalir", m_touchManager, this);
				break;	
			}

		case MenuState.Creditos:
			{	
				m_menuState = MenuState.Creditos;	
				m_menuObject.AddComponent<MenuCreditos>().Init("MenuCreditos", m_touchManager, this);
				break;	
			}
		case MenuState.MenuCreateYourTeam:
			{	
				m_menuState = MenuState.MenuCreateYourTeam;	
				m_menuObject.AddComponent<MenuCreateYourTeam>().Init("MenuCreateYourTeam", m_touchManager, this);
				break;	
			}
		}
		
	}
		
	/// <summary>
	/// Entry point for the screens. The same message means different things per state: "ATRAS" on
	/// Options goes to Start, but on Credits it goes to Options. States without a case, such as
	/// None, ignore the message.
	/// </summary>
	public void ChangeState(string message)
	{
		switch(m_menuState)
		{
		case MenuState.Start:
			{
				ManageStartScreen(message);	
				break;	
			}
		case MenuState.SelectPlayer:
			{
				ManageSelectPlayerScreen(message);	
				break;	
			}
		case MenuState.ResultChallenge:
			{
				ManageResultsScreenChallenge(message);	
				break;	
			}
		case MenuState.ResultSurvival:
			{
				// Survival results share the challenge handler: "MENU" goes to Start, and any
				// other message goes to TryAgain.
				ManageResultsScreenChallenge(message);	
				break;	
			}
		case MenuState.TryAgain:
			{
				ManageTryAgainScreen(message);	
				break;	
			}
		case MenuState.Records:
			{
				ManageRecordsScreen(message);	
				break;	
			}
		case MenuState.Options:
			{
				ManageOptionsScreen(message);	
				break;	
			}
		case MenuState.HighScores:
			{
				ManageHighScoresScreen(message);	
				break;	
			}
		case MenuState.HelpSliders:
			{
				ManageHelpSlidersScreen(message);	
				break;	
			}
		case MenuState.GameMode:
			{
				ManageGameModeScreen(message);	
				break;	
			}
		case MenuState.Language:
			{
				ManageLanguageScreen(message);	
				break;	
			}
		case MenuState.Sound:
			{
				ManageSoundScreen(message);	
				break;	
			}		
		case MenuState.ShowAllPlayers:
			{
				ManageShowAllPlayersScreen(message);	
				break;	
			}	
		case MenuState.MenuOpcionesInGame:
			{
				ManageOptionsInGameScreen(message);	
				break;	
			}
		case MenuState.MenuPlayerUnlocked:
			{
				ManagePlayerUnlockedScreen(message);	
				break;	
			}
		case MenuState.MenuConfirmaSalir:
			{
				ManageMenuConfirmasalir(message);	
				break;	
			}
		case MenuState.Creditos:
			{
				ManageCreditsScreen(message);	
				break;	
			}
		case MenuState.MenuCreateYourTeam:
			{
				ManageCreateYourTeamScreen(message);	
				break;	
			}

		}
	}


	private void ManageHelpSlidersScreen(string message)
	{
		if(message == "ATRAS")
		{
			// Help, Language and Sound open both from Options and from the in-game options, so
			// "back" checks whether the game is paused to pick the screen to return to.
			if(Court.GetPauseInGame())
				SetState(MenuState.MenuOpcionesInGame);
			else
				SetState(MenuState.Options);
		}
	}


	private void ManageHighScoresScreen(string message)
	{
		if(message == "MENU")
		{
			SetState(MenuState.Start);	
		}
		if(message == "ATRAS")
		{
			// High scores return to whichever of Records or TryAgain came before. From any other
			// previous state, "ATRAS" does nothing.
			if(m_lastMenuState == MenuState.Records)
				SetState(MenuState.Records);
			else if(m_lastMenuState == MenuState.TryAgain)
				SetState(MenuState.TryAgain);
		}
	}

	private void ManageOptionsScreen(string message)
	{
		if(message == "ATRAS"){
			SetState(MenuState.Start);
		}
		else if(message == "AYUDA")
		{
			SetState(MenuState.HelpSliders);
		}
		else if(message == "SONIDO"){
			SetState(MenuState.Sound);
		}
		else if(message == "IDIOMA"){
			SetState(MenuState.Language);
		}
		else if(message == "RESET"){
			// RESET clears stored data through Court and then shows Start.
			Court.DeleteAllData();
			SetState(MenuState.Start);
		}
		else if(message == "CREDITOS"){
			SetState(MenuState.Creditos);
		}
	}

	private void ManageCreateYourTeamScreen(string message)
	{
		if(message == "SIGUIENTE"){
			SetState(MenuState.TryAgain);
		}
	
	}

	private void ManagePlayerUnlockedScreen(string message)
	{
		// Expects a message such as "ATRAS#x", and the part after '#' is handed back to
		// ShowAllPlayers. A message without '#' makes split[1] throw.
		if(message.Contains("ATRAS"))
		{
			string[] split = message.Split('#');
			SetState(MenuState.ShowAllPlayers,split[1]);
			return;
		}
	}

	private void ManageMenuConfirmasalir(string message)
	{
		if(message == "EXIT")
		{
			// Restores Time.timeScale to 1 before Court ends the game and the start menu is shown.
			Time.timeScale = 1.0f;
			Court.EndMenuGame();
			SetState(MenuState.Start);
		}
		else if(message == "BACK")
		{
			SetState(MenuState.MenuOpcionesInGame);
		}
	}


	private void ManageOptionsInGameScreen(string message)
	{
		if(message == "BACKTOGAME")
		{
			// Teardown for returning to gameplay. The screen object is cleared, this manager's
			// GameObject is destroyed, Root is told to resume, and the empty screen object is
			// destroyed last. The method keeps running after DestroyImmediate(gameObject), so the
			// later calls still execute.
			RemoveComponents();
			DestroyImmediate(gameObject);
			m_root.ChangeState("VOLVERALJUEGO");
			DestroyImmediate(m_menuObject);
		}
		// This is a separate if, so after BACKTOGAME the following checks still run but match
		// nothing.
		if(message == "MENU"){
			SetState(MenuState.MenuConfirmaSalir);
		}
		else if(message == "AYUDA")
		{
			SetState(MenuState.HelpSliders);
		}
		else if(message == "SONIDO"){
			SetState(MenuState.Sound);
		}
		else if(message == "IDIOMA"){
			SetState(MenuState.Language);
		}
	}
	
	
	private void ManageRecordsScreen(string message)
	{
		if(message == "ATRAS"){
			SetState(MenuState.Start);
		}
		else if(message == "RECORDS")
		{
			SetState(MenuState.HighScores);
		}
		else if(message == "RANKING"){
			SetState(MenuState.Records);
			// Records is rebuilt first, then the leaderboard is requested on top of it.
			SocialManager.ShowLeaderboard();
		}
		else if(message == "LOGROS"){
			SetState(MenuState.Records);
			SocialManager.ShowAchievements();
		}
	}
	
	private void ManageTryAgainScreen(string message)
	{
		if(message == "ATRAS")
		{
			if(Court.GetGameMode() == Game.GameMode.Challenge)
				SetState(MenuState.ResultChallenge);
			else
				SetState(MenuState.ResultSurvival);
		}
		else if(message == "REINTENTAR"){
			
			// Same teardown as the other exits to gameplay, with "JUGAR" sent to Root so a new
			// game starts.
			RemoveComponents();
			DestroyImmediate(gameObject);
			m_root.ChangeState("JUGAR");
			DestroyImmediate(m_menuObject);
		}
		else if(message == "RANKING"){
			SetState(MenuState.TryAgain);
			SocialManager.ShowLeaderboard();
		}
		else if(message == "JUGADORES"){
			SetState(MenuState.SelectPlayer);
		}
		else if(message == "MENU")
		{
			SetState(MenuState.Start);
		}
		
	}
	
	private void ManageResultsScreenChallenge(string message)
	{
		if(message == "MENU")
		{
			SetState(MenuState.Start);
		}
		else
			SetState(MenuState.TryAgain);
	}

	
	private void ManageCreditsScreen(string message)
	{
		if(message == "ATRAS"){
			
			SetState(MenuState.Options);
		}
	}
	
	private void ManageStartScreen(string message)
	{
		if(message == "JUGAR"){
			
			SetState(MenuState.GameMode);
		}
		else if(message == "DUDES")
		{
			SetState(MenuState.ShowAllPlayers);
		}
		else if(message == "RANKING"){
			
			SetState(MenuState.Records);
		}
		else if(message == "OPCIONES"){
			
			SetState(MenuState.Options);
		}
		else if(message == "SOUND"){
			// Turns effects off if they are on, then turns the sound off. The screen does not
			// change.
			if(SoundManager.GetFxState())
				SoundManager.SetFX(false);
			
			SoundManager.SetSound(false);
		}
	}
	
	private void ManageShowAllPlayersScreen(string message)
	{
		// A message containing "UNLOCK" must carry a '#'-separated value, which becomes the
		// MenuPlayerUnlocked option: "UNLOCK#x" passes "x".
		if(message.Contains("UNLOCK")){
			string[] split = message.Split('#');
			SetState(MenuState.MenuPlayerUnlocked,split[1]);
		}
		if(message == "ATRAS")
		{
			SetState(MenuState.Start);
		}
	}

	private void ManageSelectPlayerScreen(string message)
	{
		if(message == "ATRAS"){
			
			SetState(MenuState.GameMode);
		}
		else if(message == "JUGAR")
		{
			RemoveComponents();
			DestroyImmediate(gameObject);
			m_root.ChangeState("JUGAR");
			DestroyImmediate(m_menuObject);
		}
	}
	
	private void ManageGameModeScreen(string message)
	{
		if(message == "ATRAS")
		{
			SetState(MenuState.Start);
			return;
		}
		// Every message except ATRAS goes on to player selection. Only CHALLENGE and SURVIVAL
		// change the game mode first, so any other message keeps the current mode.
		if(message == "CHALLENGE")
			Court.SetGameMode(Game.GameMode.Challenge);
		else if(message == "SURVIVAL")
			Court.SetGameMode(Game.GameMode.Survival);
		
		SetState(MenuState.SelectPlayer);
	}
	
	private void ManageLanguageScreen(string message)
	{
		if(message == "ATRAS"){
			if(Court.GetPauseInGame())
				SetState(MenuState.MenuOpcionesInGame);
			else
				SetState(MenuState.Options);
		}
		// Checked separately from ATRAS; MENU goes straight to Start.
		if(message == "MENU")
		{
			SetState(MenuState.Start);
		}
	}

	
	private void ManageSoundScreen(string message)
	{
		if(message == "ATRAS"){
			if(Court.GetPauseInGame())
				SetState(MenuState.MenuOpcionesInGame);
			else
				SetState(MenuState.Options);
		}
		
		if(message == "MENU")
		{
			SetState(MenuState.Start);
		}
	}

	
	/// <summary>
	/// Called before each new screen and on every exit to gameplay. DestroyImmediate removes the
	/// screen at once instead of at frame end, so the old and new screen components never exist
	/// together.
	/// </summary>
	private void RemoveComponents()
	{
		DestroyImmediate(m_menuObject);
		m_menuObject = new GameObject();
		
	}
}
