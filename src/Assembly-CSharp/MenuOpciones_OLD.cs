/*
 * Builds an options screen on top of BaseMenu and handles its input each frame. Init frees
 * textures, places the background, logo and main buttons, then builds two ButtonGroup objects: one
 * holds the language toggles and one holds the sound toggles, each positioned relative to its
 * parent button. Update maps the action string from CheckInput to language changes, toggle flips,
 * menu-manager state changes or a new m_state. ShowCurrentGroup reads m_state to decide which
 * group is shown. Init must run before Update, because the groups and the m_buttons entries that
 * Update looks up are created there.
 */
using UnityEngine;

public class MenuOpciones_OLD : BaseMenu
{
    #region public methods

    /// <summary>
    /// Numbering starts at 1, so LanguageGroup is 2, SoundGroup is 3 and HelpGroup is 4.
    /// ShowCurrentGroup has no case for HelpGroup, so in that state it leaves both groups as they
    /// were.
    /// </summary>
    public enum MenuOptionsState { Normal = 1, LanguageGroup, SoundGroup, HelpGroup};
    private GameObject m_languageGroup;
    private GameObject m_soundGroup;
    /// <summary>
    /// Decides which toggle actions Update accepts and which group ShowCurrentGroup displays.
    /// </summary>
    private MenuOptionsState m_state;

    public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
    {
        //Free texture no longer necessary
        TextureLibrary.FreeTextures();

        // The base call sets up the menu with this background texture before any buttons are added
        // to it.
        base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
        gameObject.name = "MenuOpciones";

        //ATRAS
        AddButtonOneImage(new Vector2(25f, 27f), "ATRAS", "UI/Textures/Botones/btnVolver");

        //LOGO
        AddDecorativeElement(new Vector2(137, 157), "Logo", "UI/Textures/Varios/logo", string.Empty,
            DecorativeElements.Static, 0);

        //AYUDA
        AddButtonText(new Vector2(34, 46), 9, "AYUDA", "UI/Textures/Botones/Boton", "UI/Textures/Botones/brillo_boton", Button.ButtonType.Flattened);

        //IDIOMA
        AddButtonText(new Vector2(282, 408), 10, "IDIOMA", "UI/Textures/Botones/Boton", "UI/Textures/Botones/brillo_boton", Button.ButtonType.Flattened);

        //SONIDO
        AddButtonText(new Vector2(282, 583), 32, "SONIDO", "UI/Textures/Botones/Boton", "UI/Textures/Botones/brillo_boton", Button.ButtonType.Flattened);

        //VOLVER
        AddButtonText(new Vector2(23, 859), 1, "ATRAS", "UI/Textures/Botones/Boton_peq", "UI/Textures/Botones/brillo_boton_peq", Button.ButtonType.Flattened);

        //Language grup
        m_languageGroup = new GameObject();
        // The toggles are offset from the language button's original position. If that position is
        // the (282, 408) passed above, ENGLISH lands at (12, 379) and SPANISH lands 84 units lower
        // at (12, 463).
        Vector2 translateLanguage = m_buttons["IDIOMA"].GetComponent<GuiElement>().GetOriginalPosition();
        // The group is bound to this menu, to the "IDIOMA" name and button, and to a shadow
        // texture for its area.
        m_languageGroup.AddComponent<ButtonGroup>().Init(this, "IDIOMA", m_buttons["IDIOMA"], "UI/Textures/Elementos_varios/sombra_area_opciones");
        m_languageGroup.GetComponent<ButtonGroup>().AddElement(m_languageGroup,
            CreateButtonText(translateLanguage + new Vector2(-270, -29), LocalizationManager.GetTextById(33),
            "ENGLISH", "UI/Textures/Botones/Boton_peq", "UI/Textures/Botones/brillo_boton_peq", Button.ButtonType.FlattenedTwoStates));
        m_languageGroup.GetComponent<ButtonGroup>().AddElement(m_languageGroup,
            CreateButtonText(translateLanguage + new Vector2(-270, 55), LocalizationManager.GetTextById(34),
            "SPANISH", "UI/Textures/Botones/Boton_peq", "UI/Textures/Botones/brillo_boton_peq", Button.ButtonType.FlattenedTwoStates));
        // Parenting the group under the menu makes it move and live with the menu's GameObject.
        m_languageGroup.transform.parent = gameObject.transform;

        //Sound group
        m_soundGroup = new GameObject();
        // The sound toggles use the same offsets as the language toggles. From (282, 583), MUSICA
        // lands at (12, 554) and FX at (12, 638).
        Vector2 translateSound = m_buttons["SONIDO"].GetComponent<GuiElement>().GetOriginalPosition();
        translateSound = m_buttons["SONIDO"].GetComponent<GuiElement>().GetOriginalPosition();
        m_soundGroup.AddComponent<ButtonGroup>().Init(this, "SONIDO", m_buttons["SONIDO"], "UI/Textures/Elementos_varios/sombra_area_opciones");
        m_soundGroup.GetComponent<ButtonGroup>().AddElement(m_soundGroup,
            CreateButtonText(translateSound + new Vector2(-270,-29), LocalizationManager.GetTextById(32),
            "MUSICA", "UI/Textures/Botones/Boton_peq", "UI/Textures/Botones/brillo_boton_peq", Button.ButtonType.FlattenedTwoStates));
        m_soundGroup.GetComponent<ButtonGroup>().AddElement(m_soundGroup,
            CreateButtonText(translateSound + new Vector2(-270, 55),LocalizationManager.GetTextById(12),
            "FX", "UI/Textures/Botones/Boton_peq", "UI/Textures/Botones/brillo_boton_peq", Button.ButtonType.FlattenedTwoStates));
        m_soundGroup.transform.parent = gameObject.transform;

        // Starting in Normal makes the call below hide both groups until the player opens one.
        m_state = MenuOptionsState.Normal;
        HideInitButtons();

        // Only Spanish selects the SPANISH toggle; any other current language marks ENGLISH as
        // chosen.
        if (LocalizationManager.GetCurrentLanguage() == SystemLanguage.Spanish)
        {
            m_buttons["SPANISH"].GetComponent<FlattenedTwoStates>().SetChosen();
        }
        else
        {
            m_buttons["ENGLISH"].GetComponent<FlattenedTwoStates>().SetChosen();
        }
    }

    /// <summary>
    /// Delegates to ShowCurrentGroup, so the result depends on m_state being set before the call.
    /// </summary>
    void HideInitButtons()
    {
        ShowCurrentGroup();
    }


    protected override void Update() 
	{
        // CheckInput combines the touch position and gesture type into the name of the hit button,
        // or "none" when nothing is hit.
        string action = CheckInput(m_touchManager.GetCurrentPosition(), m_touchManager.GetGestureType());

        if(action != "none")
            Debug.Log("OPTIONS ACTION: |" + action + "|");

        switch(action)
		{
            case "ENGLISH":
                // Toggles react only while their group is open, so taps on hidden language buttons
                // do nothing.
                if (m_state == MenuOptionsState.LanguageGroup)
                {
                    // The two language buttons act as an exclusive pair. Tapping an already chosen
                    // ENGLISH switches to Spanish instead of leaving neither chosen, and the
                    // language always follows the button that ends up chosen.
                    if (m_buttons["ENGLISH"].GetComponent<FlattenedTwoStates>().IsChosen())
                    {
                        m_buttons["ENGLISH"].GetComponent<FlattenedTwoStates>().SetNotChosen();
                        m_buttons["SPANISH"].GetComponent<FlattenedTwoStates>().SetChosen();
                        LocalizationManager.SetLanguage(SystemLanguage.Spanish);
                    }
                    else
                    {
                        m_buttons["ENGLISH"].GetComponent<FlattenedTwoStates>().SetChosen();
                        m_buttons["SPANISH"].GetComponent<FlattenedTwoStates>().SetNotChosen();
                        LocalizationManager.SetLanguage(SystemLanguage.English);
                    }
                }
                break;
            case "SPANISH":
                // Mirrors the ENGLISH case with the roles swapped, so one of the two buttons is
                // chosen after every tap.
                if (m_state == MenuOptionsState.LanguageGroup)
                {
                    if (m_buttons["SPANISH"].GetComponent<FlattenedTwoStates>().IsChosen())
                    {
                        m_buttons["SPANISH"].GetComponent<FlattenedTwoStates>().SetNotChosen();
                        m_buttons["ENGLISH"].GetComponent<FlattenedTwoStates>().SetChosen();
                        LocalizationManager.SetLanguage(SystemLanguage.English);
                    }
                    else
                    {
                        m_buttons["SPANISH"].GetComponent<FlattenedTwoStates>().SetChosen();
                        m_buttons["ENGLISH"].GetComponent<FlattenedTwoStates>().SetNotChosen();
                        LocalizationManager.SetLanguage(SystemLanguage.Spanish);
                    }
                }
                break;
            case "FX":
                // FX flips only the button's chosen state; no sound setting is changed in this
                // method.
                if (m_state == MenuOptionsState.SoundGroup)
                {
                    if (m_buttons["FX"].GetComponent<FlattenedTwoStates>().IsChosen())
                    {
                        m_buttons["FX"].GetComponent<FlattenedTwoStates>().SetNotChosen();
                    }
                    else
                    {
                        m_buttons["FX"].GetComponent<FlattenedTwoStates>().SetChosen();
                    }
                }
                break;
            case "MUSICA":
                // MUSICA is handled like FX: it reacts only while the sound group is open and
                // flips only its own button state.
                if (m_state == MenuOptionsState.SoundGroup && m_state == MenuOptionsState.SoundGroup)
                {
                    if (m_buttons["MUSICA"].GetComponent<FlattenedTwoStates>().IsChosen())
                    {
                        m_buttons["MUSICA"].GetComponent<FlattenedTwoStates>().SetNotChosen();
                    }
                    else
                    {
                        m_buttons["MUSICA"].GetComponent<FlattenedTwoStates>().SetChosen();
                    }
                }
                break;
            case "AYUDA":
                // Leaving for the help screen is handed to the menu manager by state name.
                m_menuManager.ChangeState("AYUDA");
                break;
            case "IDIOMA":
                // Setting the state before ShowCurrentGroup shows the language group and hides the
                // sound group.
                m_state = MenuOptionsState.LanguageGroup;
                ShowCurrentGroup();
                break;
            case "EXIT":
                Debug.Log("Salir");
                break;
            case "SONIDO":
                m_state = MenuOptionsState.SoundGroup;
                ShowCurrentGroup();
                break;
            // Returning to Normal hides both groups, which also disables the toggle cases above.
            case "CERRAR":
                m_state = MenuOptionsState.Normal;
                ShowCurrentGroup();
                break;
            case "ATRAS":
                // The back action is also handed to the menu manager by its own state name.
                m_menuManager.ChangeState("ATRAS");
                break;
		}	
	}

    /// <summary>
    /// Sets the ATRAS button active; HideBackButton below sets it inactive.
    /// </summary>
    void ShowBackButton()
    {
        m_buttons["ATRAS"].GetComponent<Button>().SetActive();
    }

    void HideBackButton()
    {
        m_buttons["ATRAS"].GetComponent<Button>().SetInactive();
    }


    void ShowCurrentGroup()
    {
        // Each case shows at most one group and hides the other, so the two groups are never shown
        // together.
        switch (m_state)
        {
            case MenuOptionsState.LanguageGroup:
                m_languageGroup.GetComponent<ButtonGroup>().ShowElements();
                m_soundGroup.GetComponent<ButtonGroup>().HideElements();
                break;
            case MenuOptionsState.SoundGroup:
                m_languageGroup.GetComponent<ButtonGroup>().HideElements();
                m_soundGroup.GetComponent<ButtonGroup>().ShowElements();
                break;
            case MenuOptionsState.Normal:
                m_languageGroup.GetComponent<ButtonGroup>().HideElements();
                m_soundGroup.GetComponent<ButtonGroup>().HideElements();
                break;
        }
    }
    #endregion
}
