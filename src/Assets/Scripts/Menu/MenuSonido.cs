/*
 * Builds a sound settings menu with music and effects toggles, and reacts to taps each frame. Init
 * lays out the background, logo, popup, close button and two rows. Each row has a label and a pair
 * of overlapping on/off icons, and Init shows the icon that matches the current SoundManager
 * state. Update reads the touch position and gesture and asks CheckInput which element was hit. It
 * then either flips music or effects in SoundManager or passes the element name to the menu
 * manager as a state change. Init must run before Update, because Update relies on the icon
 * objects Init looks up.
 */
using UnityEngine;

public class MenuSonido : BaseMenu
{
    private GameObject m_musicOn;

    private GameObject m_musicOff;

    private GameObject m_fxOn;

    private GameObject m_fxOff;

    public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
    {
        base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
        gameObject.name = "MenuSonido";
        AddDecorativeElement(new Vector2(137f, 157f), "Logo", "UI/Textures/Varios/logo", string.Empty, DecorativeElements.Static);
        AddTextParagraph(new Rect(131f, 70f, 377f, 43f), LocalizationManager.GetTextById(32), "Title", TextAlignment.Center, true);
        AddDecorativeElement(new Vector2(71f, 387f), "POPUP", "UI/Textures/Varios/pop-up", string.Empty, DecorativeElements.Static);
        transform.Find("GUI_POPUP").GetComponent<GuiElement>().AdaptImageRatio();
        AddButtonOneImage(new Vector2(475f, 423f), "ATRAS", "UI/Textures/Botones/btnCerrar");
        AddButtonOneImage(new Vector2(171f, 481f), "MUSICA", "UI/Textures/Botones/Btn_peqX");
        Vector2 ratioOffset = transform.Find("GUI_MUSICA").GetComponent<GuiElement>().GetRatioOffset();
        ratioOffset.y /= 2f;
        // The label is shifted up by half the music button's vertical ratio offset; for example,
        // an offset y of 20 places it at 546 - 10 = 536.
        AddTextParagraph(new Rect(244f, 546f - ratioOffset.y, 202f, 36f), LocalizationManager.GetTextById(11), "TextMusica", TextAlignment.Left, true, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
        // Both icons share one position, and ChangeTextColor keeps exactly one of their textures
        // active, so the pair reads as a single toggle.
        AddButtonOneImage(new Vector2(354f, 504f), "MUSICAON", "UI/Textures/Varios/audioON");
        AddButtonOneImage(new Vector2(354f, 504f), "MUSICAOFF", "UI/Textures/Varios/audioOFF");
        // Only the MainTexture children are stored and switched, so the GUI_MUSICAON and
        // GUI_MUSICAOFF parents stay active while their pictures are hidden or shown.
        m_musicOn = gameObject.transform.Find("GUI_MUSICAON").transform.Find("MainTexture").gameObject;
        m_musicOff = gameObject.transform.Find("GUI_MUSICAOFF").transform.Find("MainTexture").gameObject;
        AddButtonOneImage(new Vector2(171f, 642f), "FX", "UI/Textures/Botones/Btn_peqX");
        Vector2 ratioOffset2 = transform.Find("GUI_FX").GetComponent<GuiElement>().GetRatioOffset();
        ratioOffset2.y /= 2f;
        AddTextParagraph(new Rect(280f, 702f - ratioOffset2.y, 202f, 36f), LocalizationManager.GetTextById(12), "textFx", TextAlignment.Left, true, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
        AddButtonOneImage(new Vector2(354f, 665f), "FXON", "UI/Textures/Varios/audioON");
        AddButtonOneImage(new Vector2(354f, 665f), "FXOFF", "UI/Textures/Varios/audioOFF");
        m_fxOn = gameObject.transform.Find("GUI_FXON").transform.Find("MainTexture").gameObject;
        m_fxOff = gameObject.transform.Find("GUI_FXOFF").transform.Find("MainTexture").gameObject;
        // The popup and logo textures get z = 1 while the toggle icons get local z = 5; with
        // GUITexture a higher z draws in front, so the icons appear over the popup.
        gameObject.transform.Find("GUI_POPUP").transform.Find("MainTexture").GetComponent<GUITexture>().transform.position = new Vector3(0f, 0f, 1f);
        gameObject.transform.Find("GUI_Logo").transform.Find("MainTexture").GetComponent<GUITexture>().transform.position = new Vector3(0f, 0f, 1f);
        m_musicOn.transform.localPosition = new Vector3(0f, 0f, 5f);
        m_musicOff.transform.localPosition = new Vector3(0f, 0f, 5f);
        m_fxOn.transform.localPosition = new Vector3(0f, 0f, 5f);
        m_fxOff.transform.localPosition = new Vector3(0f, 0f, 5f);
        // Syncing with the stored states makes the menu open showing the current settings.
        ChangeTextColor(m_musicOn, m_musicOff, SoundManager.GetSoundState());
        ChangeTextColor(m_fxOn, m_fxOff, SoundManager.GetFxState());
    }

    protected override void Update()
    {
        // CheckInput yields the name of the element that was hit, or "none" when nothing was hit,
        // in which case the frame does nothing.
        string text = CheckInput(m_touchManager.GetCurrentPosition(), m_touchManager.GetGestureType());
        if (text == "none")
        {
            return;
        }
        // Matching is by substring and MUSICA is tested first, so any returned name containing
        // MUSICA toggles music. Any name containing neither MUSICA nor FX, such as ATRAS, falls
        // through to the menu manager.
        if (text.Contains("MUSICA"))
        {
            if (SoundManager.GetSoundState())
            {
                SoundManager.SetSound(false);
                // The melody is stopped or started immediately, so the change is heard without
                // leaving the menu.
                SoundManager.StopMelody();
            }
            else
            {
                SoundManager.SetSound(true);
                SoundManager.PlayMelody();
            }
            ChangeTextColor(m_musicOn, m_musicOff, SoundManager.GetSoundState());
        }
        else if (text.Contains("FX"))
        {
            if (SoundManager.GetFxState())
            {
                SoundManager.SetFX(false);
            }
            else
            {
                SoundManager.SetFX(true);
            }
            ChangeTextColor(m_fxOn, m_fxOff, SoundManager.GetFxState());
        }
        else
        {
            m_menuManager.ChangeState(text);
        }
    }

    /// <summary>
    /// Despite its name, this switches which icon texture is visible: true shows imageOn and hides
    /// imageOff, and false does the reverse.
    /// </summary>
    private void ChangeTextColor(GameObject imageOn, GameObject imageOff, bool active)
    {
        if (active)
        {
            imageOn.active = true;
            imageOff.active = false;
        }
        else
        {
            imageOn.active = false;
            imageOff.active = true;
        }
    }
}
