/*
 * Builds the older main menu on BaseMenu: a notification manager child, the player art, and
 * buttons for options, web, sound, play, dudes and ranking. Each button is named by the command
 * string that CheckInput returns. Update reads that command every frame. The sound button is
 * handled locally by toggling the SoundManager flags and the melody, and every other command is
 * handed to the menu manager as the next state. The sound button's shown state is set once in Init
 * from the current fx and sound flags.
 */
using System;
using UnityEngine;

//////////////////////////////////////////////////////////////////////////////////////////////
//
// This menu contains all the necessary methods to customize the MenuInicio view behaviour.
// 
//////////////////////////////////////////////////////////////////////////////////////////////

public class MenuInicio : BaseMenu
{
	////////////////////////////
	// Private properties.
	////////////////////////////
	
    private const int m_maxTouchPlay = 2;
	
	private GameObject m_soundButtonObject			= null;
	/// <summary>
	/// The SILENCIO button's two-state image is looked up in Init, and Update reads its state to
	/// choose the toggle direction.
	/// </summary>
	private TwoStatesImage m_soundButton			= null;
    private NotificationManager m_notifManager      = null;
	
	// touch count for message
    private int m_touchToPlayCount;

	private Texture2D newTexture;
	////////////////////////////
	// Unity Callbacks.
	////////////////////////////	
    /// <summary>
    /// Inherited Init method.
    /// </summary>
	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		TextureLibrary.FreeTextures();

        m_touchToPlayCount = 0;
		
		// The notification manager gets its own GameObject, is initialized with this menu's
		// gameObject, and is parented under this menu's transform.
		GameObject _notifManObj = new GameObject();
		m_notifManager = _notifManObj.AddComponent<NotificationManager>().Init(gameObject);
		_notifManObj.name = "NotificationManager";
		_notifManObj.transform.parent = transform;
		
		
		// Ini BaseMenu
		base.Init("UI/Textures/BG/bg_mainMenuX", touchManager, menuManager);
		gameObject.name = "MenuInicio";

        Vector2 _playerPosition = Utils.GetPositionInRatio(new Vector2(163f, 50f));

		AddDecorativeElement(new Vector2(93, 0), "LogoJugador", "UI/Textures/Varios/playerIntro", string.Empty, BaseMenu.DecorativeElements.Static);
		
		AddButtonOneImage(new Vector2(502, 27), "OPCIONES", 	"UI/Textures/Botones/btnOpciones");
		AddButtonOneImage(new Vector2(-5, 52), "WEB", 			"UI/Textures/Botones/btnWeb");
		AddButton(new Vector2(502, 120), 		"SILENCIO", 	"UI/Textures/Botones/btnVolumenOn", "UI/Textures/Botones/btnVolumenOff", Button.ButtonType.TwoStatesImage);
		
		AddButtonOneImageShinning(new Vector2(19, 627), 	"JUGAR", 		"UI/Textures/Botones/btnPlay");
		AddButtonOneImage(new Vector2(225, 639),			"DUDES", 		"UI/Textures/Botones/btnDudes");
		AddButtonOneImage(new Vector2(425, 630), 			"RANKING", 		"UI/Textures/Botones/btnRanking");
		
		// The lookup uses the GUI_ prefix plus the button name, so it depends on the AddButton
		// call above having created GUI_SILENCIO.
		m_soundButton = (gameObject.transform.Find("GUI_SILENCIO").GetComponent<TwoStatesImage>());
		
		// Set Twostate button
		if (SoundManager.GetFxState() || SoundManager.GetSoundState())
		{
			// If either fx or sound is on, the button is set inactive. For example, fx on with
			// sound off still gives SetActive(false), and only both off gives SetActive(true).
			m_soundButton.SetActive(false);
		}
		else
		{
			m_soundButton.SetActive(true);
		}
	}

	// Mono
	void Update()
	{
        String _comando = this.CheckInput(m_touchManager.GetCurrentPosition(), m_touchManager.GetGestureType());

        // This call comes before the "none" check, so it runs every frame whether or not there was
        // input.
        UpdateNotifications();
        if (_comando == "none")
			return;
                       
		
		// set sounf buttons behaviour
        if (_comando == "SILENCIO")
        {
            // In the main state, fx, sound and the melody are all turned off. In the other state,
            // all three are turned back on.
            if (m_soundButton.IsButtonMainState())
            {
                SoundManager.SetFX(false);
                SoundManager.SetSound(false);
				SoundManager.StopMelody();
            }
            else
            {
                SoundManager.SetFX(true);
                SoundManager.SetSound(true);
                SoundManager.PlayMelody();
            }
			// Returning here keeps SILENCIO from reaching the menu manager as a state name.
			return;
        }

        m_menuManager.ChangeState(_comando);
    }

    private void UpdateNotifications()
    {
    }

    /*
     * Show a notification message in the middle of the screen
     * other notifications should close.
     */
    private void AddNotification()
    {
        // The counter is reset to 0 in Init and goes up by one for each notification added.
        m_touchToPlayCount++;
        m_notifManager.AddTextNotification(new Vector2(100, 400), new Vector2(400, 100), 0.8f, 0.8f, 0.1f, "PressToPlay", LocalizationManager.GetTextById(131), NotificationManager.NotificationType.TextMenu);
    }
}
