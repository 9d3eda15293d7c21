/*
 * Builds one player page of a carousel and handles unlocking that player. Init runs the base
 * slider setup, then adds the portrait, name image, localized description and three star-rated
 * stat bars. For a locked player it also adds either a prerequisite message or an unlock button,
 * whose screen rectangle it keeps in m_buttonBounds. Each frame, Update runs the base slide
 * animation; for a locked slider resting at x 0, it then hit-tests the touch against
 * m_buttonBounds and calls CheckIfCanUnlock. A zero rectangle in m_buttonBounds means there is no
 * button.
 */
using UnityEngine;

/** @file playerSlider.cs
 *  @brief Manage a jugador slider (create and handle it).
 */

/**
 *	@brief Slider that defines a player slider.
	Inherits slider		
*/
public class PlayerSlider : Slider {
	protected Vector2 m_imagePosition;
	protected Rect m_textPosition;
	protected string m_imageElementName;
	protected Rect m_footerPos;
	protected int m_playerId;

	protected bool m_lockedMode;
	protected string m_playerImageObjectName;
	private MenuMostrarJugadores m_menu;
	private Rect m_buttonBounds;
	
	/**
     * Init PLAYER slider.
     * @param yPosition : y position of the title.
     * @param carouselParent : Game object which contain this slider.
     * @param itemNumber : Number of item of this slider
     * @param playerId : Id of the player shown
     * @param lockedMode : True if the player is locked
     * @param menu : Menu which receives the slider messages
     */
	public void Init (    
		float yPosition,
		GameObject carouselParent,
		int itemNumber,
		int playerId,
		bool lockedMode, MenuMostrarJugadores menu		
    ){
		m_imagePosition = new Vector2(45.0f, 85f);
		m_textPosition = new Rect(265.0f, 20, 200, 300);

		m_playerId = playerId;
		m_lockedMode = lockedMode;
		m_menu = menu;
		
		//Init slider
		m_sliderName = PlayersInfo.GetPlayerName(playerId);
		// InitSlider places the object at world x equal to itemNumber, so the position below must
		// be captured after this call.
		InitSlider (yPosition,  carouselParent, m_sliderName, itemNumber);
		
		m_initPosition = new Vector2(transform.position.x, transform.position.y);
		gameObject.transform.localScale = Vector3.zero;

		//Titulo del slider
		m_footerPos = new Rect(30.0f, 170.0f, 100.0f, 50.0f);
		
		m_sliderName = PlayersInfo.GetPlayerName(playerId);
		gameObject.name = m_sliderName;
		// The portrait path comes from the player's data record; AddImage names the child after
		// the path's last segment.
		m_playerImageObjectName = PlayersInfo.GetPlayerInfo(playerId).image; 
		AddImage(new Vector2(0.0f, 235.0f), m_playerImageObjectName);
		AddImage(new Vector2(260.0f, 164.0f), "UI/Textures/Names/" + m_sliderName + "Name");
		
		//Obtener informacion del personaje seleccionado
		PlayersInfo.CharacterData playerData = PlayersInfo.GetPlayerInfo(playerId);
		// The description id is the textCode digits with a 0 appended, e.g. textCode 12 gives
		// "120" and id 120; int.Parse throws if the resulting text is not an integer.
		string descripcion__jugador = LocalizationManager.GetTextById((int.Parse(playerData.textCode.ToString() + "0")));
		//Descripcion del jugador junto con sus stats	
		AddTextParagraph(new Rect(265.0f, 254.0f, 330.0f, 300.0f), descripcion__jugador, "PlayerInfo", TextAlignment.Left, false, TextElement.FontSize.Small );
		
		//Stats bar
		AddStatsBar();
		
		
		
		//Propiedades del slider
		m_transitionTime = 0.0f;
		m_isMoving = false;
		m_state = SliderState.Iddle;

		int coinsReq = PlayersInfo.GetPlayerInfo(playerId).coinsToUnlock;
		int playerCoins = Court.GetPlayerCoins();
		int curUnlockedPlayers = GameConfig.GetNumberOfPlayersUnlocked();
		int playerReq = 	PlayersInfo.GetPlayerInfo(playerId).playerRequirement;
		
		//Si el jugador esta bloqueado, mostramos boton de desbloqueo
		if(m_lockedMode){
			// A prerequisite takes priority: only a player not blocked by it gets the coin button,
			// otherwise the zero rectangle makes Update ignore taps.
			if(!CheckPlayerLockedByPlayers(curUnlockedPlayers, playerReq)){
				ShowButton(coinsReq, playerCoins);
			} else {//Si el jugador esta bloqueado por jugadores deshabilitamos boton
				m_buttonBounds = new Rect(0,0,0,0);
			}
		}
	}
	
	/// <summary>
	/// Decodes playerReq and, when the player is blocked, draws the message and an enlarged black
	/// band. Values of 100 or more mean a player id plus 100 that must be unlocked, e.g. 103
	/// requires player 3. Values 1 to 99 are a minimum count of unlocked players, e.g. 5 with 3
	/// unlocked blocks. Values of 0 or less mean no prerequisite.
	/// </summary>
	private bool CheckPlayerLockedByPlayers(int playersUnlocked, int playerReq){
		bool lockedByPlayers = false;
		
		if(playerReq >= 100){
			playerReq -= 100;
			if(GameConfig.IsPlayerLocked(PlayersInfo.GetPlayerName(playerReq))){
				string byPlayersUnlockingText = LocalizationManager.GetTextById(125) + " " + PlayersInfo.GetPlayerName(playerReq) + " \n"+ LocalizationManager.GetTextById(126);
				AddTextParagraph(new Rect(0,785, 640, 400), byPlayersUnlockingText, "PlayerInfo", TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium );
				lockedByPlayers = true;
			}
		}else if(playerReq < 100 && playerReq > 0 && playersUnlocked < playerReq ){
			string byPlayersUnlockingText = LocalizationManager.GetTextById(125)+" "+ (playerReq).ToString() + " "+LocalizationManager.GetTextById(127)+" \n"+ LocalizationManager.GetTextById(126);
			AddTextParagraph(new Rect(0,785, 640, 400), byPlayersUnlockingText, "PlayerInfo", TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium );
			lockedByPlayers = true;			
		}
		
		// The band is found as "Image_bandaNegra" because AddImage names children by the last path
		// segment; its texture inset is stretched to the full screen width and twice its height.
		if(lockedByPlayers){
			//Mostramos banda negra mas grande
			AddImage(new Vector2(0,810), "UI/Textures/Varios/bandaNegra");
			GUITexture blackBand = transform.Find("Image_bandaNegra").transform.Find("MainTexture").GetComponent<GUITexture>();
			Rect bandPixInset = blackBand.pixelInset;
			bandPixInset.width = Screen.width;
			bandPixInset.height = bandPixInset.height*2;
			transform.Find("Image_bandaNegra").transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset = bandPixInset;
			
		}
		return lockedByPlayers;
	}
	
	/// <summary>
	/// Both branches set m_buttonBounds, so even the greyed-out OFF button receives taps;
	/// CheckIfCanUnlock re-checks the coins. The price text is raised by half the image's ratio
	/// offset y.
	/// </summary>
	private void ShowButton(int coinsReq, int playerCoins){
		if(coinsReq > playerCoins){
			AddImage(new Vector2(81, 721), "UI/Textures/Botones/BtnDesbloqOFF");
			Vector2 ratioOffset = transform.Find("Image_BtnDesbloqOFF").GetComponent<GuiElement>().GetRatioOffset();
			ratioOffset.y /= 2;
			AddTextParagraph(new Rect(107, 772 - ratioOffset.y, 347, 46), LocalizationManager.GetTextById(110) + coinsReq, "CoinsReq", TextAlignment.Center, true, new Color(0.5568f,0.5960f,0.6313f), TextElement.FontSize.Medium );
			m_buttonBounds = transform.Find("Image_BtnDesbloqOFF").transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset;
		} else {
			AddImage(new Vector2(81, 721), "UI/Textures/Botones/BtnDesbloq");
			Vector2 ratioOffset = transform.Find("Image_BtnDesbloq").GetComponent<GuiElement>().GetRatioOffset();
			ratioOffset.y /= 2;
			AddTextParagraph(new Rect(107, 772 - ratioOffset.y, 347, 46), LocalizationManager.GetTextById(110) + coinsReq, "CoinsReq", TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium );
			
			m_buttonBounds = transform.Find("Image_BtnDesbloq").transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset;
		}
	}
	
	/// <summary>
	/// Each of the three stats gets a star bar at x 251, a localized label and its raw number, in
	/// rows 89 units apart; the third row shows the anotacion field.
	/// </summary>
	private void AddStatsBar(){
		int tiro_3 = PlayersInfo.GetPlayerInfo(m_playerId).shoot;
		int velocidad = PlayersInfo.GetPlayerInfo(m_playerId).speed;
		int resistencia = PlayersInfo.GetPlayerInfo(m_playerId).anotacion;
		
		//Añadir barras de capacidades
		//tiro
		AddStars(tiro_3, 425);
		
		//velocidad
		AddStars(velocidad, 514);
		
		//resistencia
		AddStars(resistencia, 603);
		
		//Añadir texto de capacidades
		AddTextParagraph(new Rect(284, 434, 128, 36), LocalizationManager.GetTextById(18), "Tirode3", TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small);
		AddTextParagraph(new Rect(284, 523, 139, 36), LocalizationManager.GetTextById(19), "Velocidad", TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small);
		AddTextParagraph(new Rect(284, 612, 139, 36), LocalizationManager.GetTextById(20), "Resistencia", TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small);
		
		AddTextParagraph(new Rect(285, 475, 93, 66), tiro_3.ToString(), "Tirode3", TextAlignment.Left, true);
		AddTextParagraph(new Rect(285, 564, 93, 62), velocidad.ToString(), "Velocidad", TextAlignment.Left, true);
		AddTextParagraph(new Rect(285, 653, 93, 62), resistencia.ToString(), "Resistencia", TextAlignment.Left, true);
	}
	
	/// <summary>
	/// Maps a stat to one of four bar images: below 50 gives Barrita, 50 to 64 gives Barrita_1, 65
	/// to 79 gives Barrita_2, and 80 or above gives Barrita_3; e.g. 72 selects Barrita_2.
	/// </summary>
	private void AddStars(float val, float posY){
		if(val < 50){
			AddImage(new Vector2(251, posY), "UI/Textures/Varios/Barrita");
		}else if(val >= 50 && val < 65){
			AddImage(new Vector2(251, posY), "UI/Textures/Varios/Barrita_1");
		}else if(val >= 65 && val < 80){
			AddImage(new Vector2(251, posY), "UI/Textures/Varios/Barrita_2");
		}else if(val >= 80){
			AddImage(new Vector2(251, posY), "UI/Textures/Varios/Barrita_3");
		}		
	}

	/**
     * Add footer number.
     */
	public override void AddFooterNumber(int itemNumber){
		// m_sliderNumber is zero-based, so the first of 8 sliders shows "1/ 8".
		AddTextParagraph(m_footerPos, (m_sliderNumber+1).ToString() + "/ " + itemNumber.ToString(), "Footer_Number", TextAlignment.Center, false);		
	}
	
	/**
     * Check if the player clicked in the button.
     */
	private void Update(){
		base.Update();
		if(m_lockedMode == false)
			return;
		// Exact float comparison: taps count only while this slider's world x is exactly 0, not
		// during a slide or on other pages.
		if(transform.gameObject.transform.position.x != 0)
			return;

		InputInterface.GestureType touchType = Court.GetTouchManager().GetGestureType();
		Vector2 curpos = Court.GetTouchManager().GetCurrentPosition();
		// Any gesture other than None inside the inclusive bounds calls CheckIfCanUnlock, once for
		// each frame in which that holds.
		if (m_buttonBounds != new Rect(0,0,0,0) && IsTouching(curpos, m_buttonBounds) && touchType != InputInterface.GestureType.None) {
			CheckIfCanUnlock();
		}
	}
	
	private bool IsTouching (Vector2 curPos, Rect buttonRec){
		if(			curPos.x >= buttonRec.x && curPos.x <= buttonRec.x + buttonRec.width && curPos.y >= buttonRec.y && curPos.y <= buttonRec.y + buttonRec.height){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Re-reads the coins at tap time. When they cover the price, it spends them, unlocks the
	/// player by name and tells the menu with "UNLOCK#" plus the name; otherwise nothing changes.
	/// </summary>
	private void CheckIfCanUnlock(){
		int playerCoins = Court.GetPlayerCoins();
		int playerCoinReq = (int)PlayersInfo.GetPlayerInfo(m_playerId).coinsToUnlock;
		Debug.Log("CUR COINS: "+playerCoins + "  REQ: " +playerCoinReq);
		if(playerCoins >= playerCoinReq){
			string playerName = PlayersInfo.GetPlayerName(m_playerId);
			Court.UsePlayerCoins(playerCoinReq);
			GameConfig.UnlockPlayer(playerName);
			m_menu.MessageSentBySlider("UNLOCK#" + playerName);
		}
	}
}
