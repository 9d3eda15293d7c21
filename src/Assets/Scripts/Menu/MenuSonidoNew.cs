/*
 * Builds the newer sound settings screen once, on Start, from elements placed in normalized screen
 * coordinates. The close button returns to the in-menu or in-game options screen, depending on the
 * application state. The music and effects buttons each own a child two-state icon. A press flips
 * that icon, writes its new state to SoundManager, logs an analytics event with 1 or 0, and for
 * music also starts or stops the melody. Both icons start from SoundManager's stored states.
 */
using UnityEngine;

public class MenuSonidoNew : BaseScreen
{
    private void Start()
    {
        m_backButtonScreen = "MenuOpcionesNew";
        // Loaded textures are released before this screen loads its own.
        TextureLibrary.FreeTextures();
        addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, - 10f), Anchor.center, null, true);
        addElement("Logo", "UI/Textures/Varios/logo", new Vector3(0.5f, 0.71f, - 8f), Anchor.center);
        addElement("Popup", "UI/Textures/Varios/pop-up", new Vector3(0.5f, 0.35f, - 9f), Anchor.center);
        addElement("Atras", "UI/Textures/Botones/btnCerrar", new Vector3(0.8f, 0.52f, - 8f), Anchor.center).AddComponent<ButtonControl>().OnEvent = new EventDelegate((object _param) =>
        {
            if (Root.instance.appState == Root.ApplicationState.Menus)
            {
                RootControl.changeScreen("MenuOpcionesNew");
            }
            else
            {
                RootControl.changeScreen("MenuOpcionesInGameNew");
            }
        });
        GameObject button = addElement("Musica", "UI/Textures/Botones/Btn_peqX", new Vector3(0.5f, 0.41f, - 8f), Anchor.center);
        button.AddComponent<ButtonControl>().OnEvent = new EventDelegate((object _param) =>
        {
            // _param is the pressed ButtonControl, and the icon is found by name beneath it, so
            // the child added below must keep the name IconoMusica.
            TwoStatesControl icon = ((ButtonControl)_param).transform.Find("IconoMusica").GetComponent<TwoStatesControl>();
            icon.setState(!icon.getState());
            // SoundManager is set from the icon rather than read, so the two stay matched only
            // because the icon was initialised from SoundManager when it was created.
            SoundManager.SetSound(icon.getState());
            if (icon.getState())
            {
                AnalyticServicesManager.Instance.GameEvent("MenuSonido_MusicToggle", 1f, null);
                SoundManager.PlayMelody();
            }
            else
            {
                AnalyticServicesManager.Instance.GameEvent("MenuSonido_MusicToggle", 0f, null);
                SoundManager.StopMelody();
            }
        });
        // Second texture is audioON; the starting state comes from SoundManager, so the icon opens
        // showing the saved music setting.
        addElement("IconoMusica", "UI/Textures/Varios/audioOFF", new Vector3(0.29f, - 0.04f, - 1f), Anchor.center, button.transform).AddComponent<TwoStatesControl>().setStateTwo("UI/Textures/Varios/audioON").setState(SoundManager.GetSoundState());
        addText("TextMusica", LocalizationManager.GetTextById(11), new Rect(- 0.1f, 0.06f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, button.transform);
        button = addElement("FX", "UI/Textures/Botones/Btn_peqX", new Vector3(0.5f, 0.25f, - 8f), Anchor.center);
        button.AddComponent<ButtonControl>().OnEvent = new EventDelegate((object _param) =>
        {
            // Same lookup as for music: the child must be named IconoFX for the button to find it.
            TwoStatesControl icon = ((ButtonControl)_param).transform.Find("IconoFX").GetComponent<TwoStatesControl>();
            icon.setState(!icon.getState());
            SoundManager.SetFX(icon.getState());
            // Unlike the music handler, the analytics value here is read back from SoundManager
            // after it has been set.
            AnalyticServicesManager.Instance.GameEvent("MenuSonido_FXToggle", SoundManager.GetFxState() ? 1f : 0f, null);
        });
        addElement("IconoFX", "UI/Textures/Varios/audioOFF", new Vector3(0.29f, - 0.04f, - 1f), Anchor.center, button.transform).AddComponent<TwoStatesControl>().setStateTwo("UI/Textures/Varios/audioON").setState(SoundManager.GetFxState());
        addText("TextFX", LocalizationManager.GetTextById(12), new Rect(- 0.1f, 0.06f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, button.transform);
        addText("Title", LocalizationManager.GetTextById(32), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center, true);
    }
}
