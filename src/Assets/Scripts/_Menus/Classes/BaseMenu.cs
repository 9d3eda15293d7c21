/*
 * Builds a touch menu from GUITexture objects: a full-screen background, buttons keyed by action
 * string, decorative images and text children, all parented under this menu's GameObject. Init
 * must run before the first Update, because Update reads the touch manager it stores. Each frame
 * Update asks every registered button whether the current touch hits it and latches the first
 * action reported. After a countdown it passes that action to the MenuManager as a state change.
 * Subclasses fill the menu through the Add* helpers and can extend the virtual Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseMenu : MonoBehaviour
{
    #region ATRIBUTOS Y PROPIEDADES
    /// <summary>
    /// Starting value for the countdown; Init copies it into m_curButtonDelayTime, and Update only
    /// reduces that copy while a button action is latched.
    /// </summary>
    protected const float m_buttonDelayTime = 30f;
    protected GUITexture m_backgroundImage;
    private GameObject m_background;

    private string m_backgroundName;
    protected MenuManager m_menuManager;
    protected InputInterface m_touchManager;
    /// <summary>
    /// Set when a button action is latched, so later actions are ignored; Init clears it.
    /// </summary>
    protected bool m_buttonUsed = false;
    /// <summary>
    /// The action latched by Update, which is handed to MenuManager.ChangeState once the countdown
    /// drops below zero.
    /// </summary>
    protected string m_actionToUse;
    protected float m_curButtonDelayTime;

    /// <summary>
    /// Buttons keyed by their action string; Dictionary.Add throws on a repeated key, so two
    /// buttons with the same action can't be registered.
    /// </summary>
    protected Dictionary <string, GameObject> m_buttons= new Dictionary<string, GameObject>();
    /// <summary>
    /// Decorative objects keyed by name; AddStripe and AddDecorativeElement throw if a name is
    /// reused.
    /// </summary>
    protected Dictionary<string, GameObject> m_decoratives = new Dictionary<string, GameObject>();

    public enum DecorativeElements
    {
        /// <summary>
        /// Numbering starts at 1, so the six kinds take the values 1 to 6; AddDecorativeElement
        /// falls back to Static when no type is given.
        /// </summary>
        Static=1,
        JumpingLoading,
        Shinning,
        ShinningFramed,
        Stripe,
        ShinningOnce
    };

    /// <summary>
    /// Reference resolution handed to every TextElement that AddTextParagraph creates.
    /// </summary>
    public static  Vector2 m_baseScreenRes = new Vector2(640, 960);
    #endregion

    #region INICIALIZACION

    /// <summary>
    /// Stores the collaborators and builds the background child, then resets the countdown and
    /// latch. This also readies a reused menu for new input.
    /// </summary>
    public void Init(string backgroundName, InputInterface touchManager, MenuManager menuManager)
    {
        this.m_backgroundName = backgroundName;
        this.m_menuManager = menuManager;
        this.m_touchManager = touchManager;

        m_background = new GameObject("Background");
        m_background.name = "background";
        m_background.AddComponent<GUITexture>();
        m_backgroundImage = m_background.GetComponent<GUITexture>();
        // Menu and background both sit at z -10; decorative textures are moved to -8 in
        // AddDecorativeElement.
        m_background.transform.position = new Vector3(0, 0, -10);

        m_background.transform.parent = gameObject.transform;
        m_curButtonDelayTime = m_buttonDelayTime;

        m_buttonUsed = false;
        transform.position = new Vector3(0, 0, -10);

        // The texture comes from TextureLibrary by name, and its pixel size seeds the inset before
        // FitScale replaces it.
        m_backgroundImage.texture = TextureLibrary.GetTexture(backgroundName);
        m_backgroundImage.pixelInset = new Rect(0, 0, m_backgroundImage.texture.width, m_backgroundImage.texture.height);
        FitScale();
    }

    private void Start()
    {
    }
    #endregion


    #region INPUT
    /// <summary>
    /// Asks every registered button to test the point and gesture. If more than one matches, the
    /// one enumerated last decides the result. Returns the sentinel "none" when no button matches,
    /// which Update compares against.
    /// </summary>
    protected string CheckInput(Vector2 touchPoint, InputInterface.GestureType gesture)
    {
        string action = "none";
        foreach (KeyValuePair<string, GameObject> entry in m_buttons)
        {
            if (entry.Value.GetComponent<Button>().CheckInput(touchPoint, gesture))
            {
                action = entry.Value.GetComponent<Button>().GetAction();
                Debug.Log("ACTION__: " + action);
            }
        }
        return action;
    }
    #endregion


    #region CREACION BOTONES
    /// <summary>
    /// Builds the button through CreateButton, choosing the component by type, and registers it
    /// under its action.
    /// </summary>
    public void AddButton(Vector2 pos, string action, string image, string frameImage, Button.ButtonType type)
    {
        GameObject bot = CreateButton(pos, action, image, frameImage, type);
        RegisterButton(action, bot);
    }

    public void AddButtonOneImage(Vector2 pos, string action, string image)
    {
        GameObject bot = new GameObject();
        bot.name = "BUTTON";
        // With a zero transform scale, a legacy GUITexture's size comes only from its pixel inset,
        // so the button components can place themselves in pixels.
        bot.transform.localScale = Vector3.zero;
        bot.AddComponent<OneImage>().InitOneImage(pos, action, image);
        RegisterButton(action, bot);
    }

    public void AddButtonOneImageShinning(Vector2 pos, string action, string image)
    {
        GameObject bot = new GameObject();
        bot.name = "BUTTON";
        bot.transform.localScale = Vector3.zero;
        bot.AddComponent<OneImageShinning>().InitOneImage(pos, action, image);
        RegisterButton(action, bot);
    }

    public void AddButtonOneImageText(Vector2 pos, string action, string image, int textId, Rect textPosition)
    {
        GameObject bot = new GameObject();
        bot.name = "BUTTON";
        bot.transform.localScale = Vector3.zero;
        bot.AddComponent<OneImageText>().Init(pos, action, image, textId, textPosition);
        RegisterButton(action, bot);
    }

    public void AddButtonOneImageTextAndIcon(Vector2 pos, string action, string image, int textId, Rect textPosition, string icon, Vector2 iconPos)
    {
        GameObject bot = new GameObject();
        bot.name = "BUTTON";
        bot.transform.localScale = Vector3.zero;
        bot.AddComponent<OneImageTextIcon>().Init(pos, action, image, textId, textPosition, icon, iconPos);
        RegisterButton(action, bot);
    }

    public void AddButtonImage(Vector2 pos, string action, string image, string frameImage, string extraImage, Button.ButtonType type)
    {
        GameObject bot = new GameObject();
        bot.name = "BUTTON";
        bot.transform.localScale = Vector3.zero;
        bot.AddComponent<FlattenedImage>().Init(pos, action, image, frameImage, extraImage, type);
        RegisterButton(action, bot);
    }

    public void AddButtonText(Vector2 pos, string text, string action, string image, string frameImage, Button.ButtonType type)
    {
        GameObject bot = CreateButtonText(pos, text, action, image, frameImage,type);
        RegisterButton(action, bot);
    }

    /// <summary>
    /// Same as the string overload, but the label is first looked up in LocalizationManager by id.
    /// </summary>
    public void AddButtonText(Vector2 pos, int textId, string action, string image, string frameImage, Button.ButtonType type)
    {
        GameObject bot = CreateButtonText(pos, LocalizationManager.GetTextById(textId), action, image, frameImage, type);
        RegisterButton(action, bot);
    }

    /// <summary>
    /// Creates the button, then overlays centred text sized like its texture but moved to pos. The
    /// button component must have created a child named "MainTexture" for the Find call to succeed.
    /// </summary>
    public GameObject CreateButtonText(Vector2 pos, string text, string action, string image, string frameImage,Button.ButtonType type)
    {
        GameObject bot = CreateButton(pos, action, image, frameImage, type);
        // The texture's inset keeps its width and height, but x and y are replaced with pos, so
        // the text box lines up with the requested position.
        Rect pixelInset = bot.transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset;
        pixelInset.x = pos.x;
        pixelInset.y = pos.y;
        AddTranslatedText(bot, text, pixelInset, TextAlignment.Center);
        return bot;
    }

    /// <summary>
    /// Picks one button component per ButtonType and lets it build its own textures from image and
    /// frameImage. The object is not registered here; callers either register it or use it
    /// directly.
    /// </summary>
    public GameObject CreateButton(Vector2 pos, string action, string image, string frameImage, Button.ButtonType type)
    {
        GameObject bot = new GameObject();
        bot.name = "BUTTON";
        bot.transform.localScale = Vector3.zero;

        switch (type)
        {
            case Button.ButtonType.PressedButton:
                {
                    bot.AddComponent<PressedButton>().Init(pos, action, image, frameImage, type);
                    break;
                }
            case Button.ButtonType.FloatingButton:
                {
                    bot.AddComponent<FloatingButton>().Init(pos, action, image, frameImage, type);
                    break;
                }
            case Button.ButtonType.TwoStatesImage:
                {
                    bot.AddComponent<TwoStatesImage>().Init(pos, action, image, frameImage, type);
                    break;
                }
            case Button.ButtonType.TwoStates:
                {
                    bot.AddComponent<TwoStates>().Init(pos, action, image, frameImage, type);
                    break;
                }
            case Button.ButtonType.Flattened:
                {
                    bot.AddComponent<Flattened>().Init(pos, action, image, frameImage, type);
                    break;
                }
            case Button.ButtonType.FlattenedTwoStates:
                {
                    bot.AddComponent<FlattenedTwoStates>().Init(pos, action, image, frameImage, type);
                    break;
                }
        }
        return bot;
    }
    #endregion


    #region CREACION TEXTOS
    /// <summary>
    /// Registers under the given key, which callers pass as the action, and reparents the button so
    /// it follows the menu's transform.
    /// </summary>
    public void RegisterButton(string name, GameObject newButton)
    {
        m_buttons.Add(name, newButton);
        newButton.gameObject.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// Plain text child with optional shadow, laid out against the 640x960 reference resolution.
    /// </summary>
    public void AddTextParagraph(Rect textPosition, string text, string name, TextAlignment alignment, bool shadow)
    {
        GameObject textTrans = new GameObject();
        textTrans.AddComponent<TextElement>().Init(text, textPosition, m_baseScreenRes, alignment, shadow);
        textTrans.name = name;
        textTrans.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// Text resolved by id inside TextElement, with no shadow or colour options.
    /// </summary>
    public void AddTextParagraph(Rect textPosition, int textId, string name, TextAlignment alignment)
    {
        GameObject textTrans = new GameObject();
        textTrans.AddComponent<TextElement>().InitTranslatedText(textId, textPosition, m_baseScreenRes, alignment);
        textTrans.name = name;
        textTrans.transform.parent = gameObject.transform;
    }

    public void AddTextParagraph(Rect textPosition, string textParagraph, string name, TextAlignment alignment, bool shadow, Color color, TextElement.FontSize size)
    {
        GameObject textTrans = new GameObject();
        textTrans.AddComponent<TextElement>().Init(textParagraph, textPosition, m_baseScreenRes, alignment, shadow, color, size);
        textTrans.name = name;
        textTrans.transform.parent = gameObject.transform;
    }
    #endregion


    /// <summary>
    /// Stripe objects go into m_decoratives rather than m_buttons, so CheckInput never tests them.
    /// </summary>
    public void AddStripe(Vector2 pos, string name, string image, float height)
    {
        GameObject stripe = new GameObject();
        stripe.transform.localScale = new Vector3(0, 0, 0);
        stripe.AddComponent<Stripe>().Init(pos, name, image,height);
        stripe.gameObject.transform.parent = gameObject.transform;
        m_decoratives.Add(name, stripe);
    }


    /// <summary>
    /// Creates one decorative element of the chosen kind and parents it to the menu. Only
    /// ShinningFramed uses secondaryImage. ShinningOnce is given fixed timing values of 0.5, 0.5
    /// and 0.2.
    /// </summary>
    public void AddDecorativeElement(Vector2 pos, string name, string image,string secondaryImage = "",DecorativeElements type = DecorativeElements.Static,int idMessage = 0)
    {
        GameObject stripe = new GameObject();
        stripe.transform.localScale = new Vector3(0, 0, -2);

        switch (type)
        {
            case DecorativeElements.Static:
                {
                    stripe.AddComponent<GuiElement>().Init(pos, name, image);
                    break;
                }
            case DecorativeElements.JumpingLoading:
                {
                    stripe.AddComponent<LoadingJumping>().Init(pos, name, image);
                    break;
                }
            case DecorativeElements.Shinning:
                {
                    stripe.AddComponent<Shinning>().Init(pos, name, image);
                    break;
                }
            case DecorativeElements.ShinningFramed:
                {
                    stripe.AddComponent<ShinningFramed>().Init(pos, name, image,secondaryImage);
                    break;
                }
            case DecorativeElements.Stripe:
                {
                    stripe.AddComponent<Stripe>().Init(pos, name, image);
                    break;
                }
            case DecorativeElements.ShinningOnce:
                {
                    stripe.AddComponent<ShinningOnce>().Init(pos, name, image,0.5f,0.5f,0.2F);
                    break;
                }
            default:
                break;
        }

        // An idMessage of 0 means no caption; any other id adds localized centred text sized to
        // the element's texture inset.
        if (idMessage != 0)
        {
            Rect pixelInset = stripe.GetComponent< GUIElement > ().guiTexture.pixelInset;
            AddTranslatedText(stripe, idMessage, pixelInset , TextAlignment.Center);
        }

        stripe.gameObject.transform.parent = gameObject.transform;
        // Depends on the element component having created a "MainTexture" child; that child is
        // moved to z -8, two units from the background's -10.
        stripe.transform.Find("MainTexture").transform.position = new Vector3(0, 0, -8);
        m_decoratives.Add(name, stripe);
    }


    /// <summary>
    /// Replaces the background inset with a zero-size rect at the screen centre; on a 640x960
    /// screen that is (320, 480, 0, 0).
    /// </summary>
    public void FitScale()
    {
        m_backgroundImage.pixelInset = new Rect(Screen.width / 2, Screen.height / 2, 0,0);
    }

    /// <summary>
    /// Adds a child named "text" whose reference size is the bounds' own width and height. The
    /// parent's GuiElement is told about it through SetText, so the parent must carry a GuiElement.
    /// </summary>
    public void AddTranslatedText(GameObject parentObject, string textMessage, Rect buttonBounds, TextAlignment alignment)
    {
        string finalMessage = textMessage;
        GameObject textTrans = new GameObject();
        textTrans.transform.parent = parentObject.transform;
        textTrans.AddComponent<TextElementButton>().Init(finalMessage, buttonBounds, new Vector2(buttonBounds.width, buttonBounds.height), alignment);
        textTrans.name = "text";

        parentObject.GetComponent<GuiElement>().SetText(textTrans);
    }

    public void AddTranslatedText(GameObject parentObject, int textId, Rect buttonBounds, TextAlignment alignment)
    {
        AddTranslatedText(parentObject, LocalizationManager.GetTextById(textId), buttonBounds, alignment);
    }

    /// <summary>
    /// Unlike AddTranslatedText, this uses the parent texture's inset size as the reference size
    /// and aligns the text left.
    /// </summary>
    public void AddText(GameObject parentObject, string text, Rect buttonBounds)
    {
        GameObject textTrans = new GameObject();
        textTrans.transform.parent = parentObject.transform;
        Rect parentBounds = parentObject.GetComponent<GUIElement>().guiTexture.pixelInset;
        textTrans.AddComponent<TextElementButton>().Init(text, buttonBounds, new Vector2(parentBounds.width, parentBounds.height), TextAlignment.Left);
        textTrans.name = "text";

        parentObject.GetComponent<GuiElement>().SetText(textTrans);
    }


    /// <summary>
    /// Fixed table: ids 1 to 4 return four hard-coded labels, and any other id returns the default
    /// label.
    /// </summary>
    public string GetTranslatedText(int idMessage)
    {
        string finalMessage;
        switch (idMessage)
        {
            case 1:
                {
                    finalMessage = "AYUDA";
                    break;
                }
            case 2:
                {
                    finalMessage = "IDIOMA";
                    break;
                }
            case 3:
                {
                    finalMessage = "SONIDO";
                    break;
                }
            case 4:
                {
                    finalMessage = "ATRAS" ;
                    break;
                }
             default:
                {
                    finalMessage = "BOTONSTANDAR";
                    break;
                }
        }

        return finalMessage;
    }

    #region UPDATE Y RENDER
    /// <summary>
    /// Runs every frame. It reads the current touch position and gesture, advances any latched
    /// countdown, and then latches a new action.
    /// </summary>
    protected virtual void Update()
    {
        // --- Input Actions Inside Button ---
        string actionOutput = CheckInput(m_touchManager.GetCurrentPosition(), m_touchManager.GetGestureType());

        // While an action is latched, the countdown keeps falling. Once it is below zero, the
        // stored action is sent to the MenuManager.
        if (m_buttonUsed)
        {
            m_curButtonDelayTime -= Time.time;

            if (m_curButtonDelayTime < 0)
            {
                Debug.Log("USED: " + m_actionToUse);
                this.m_menuManager.ChangeState(m_actionToUse);
            }
        }

        // Latching happens after the countdown step, so a newly pressed action is first counted
        // down on the next frame. Because of the !m_buttonUsed test, the first action wins.
        if (actionOutput != "none" && !m_buttonUsed)
        {
            m_buttonUsed = true;
            m_actionToUse = actionOutput;
        }
    }


    /// <summary>
    /// Skips the latch and countdown and changes state at once.
    /// </summary>
    public void SendMessageDirectToMenuManager(string message)
    {
        m_menuManager.ChangeState(message);
    }
    #endregion


    /// <summary>
    /// Adds a single-image banner at (0, 860). It then looks the banner up by child name to adapt
    /// its aspect ratio, so that name must match what the OneImage component assigns.
    /// </summary>
    protected void AddCustomBanner()
    {
        AddButtonOneImage(new Vector2(0, 860), "VALBEZA", "UI/Textures/Varios/banner_iphone_valbeza");
        transform.Find("GUI_VALBEZA").GetComponent<GuiElement>().AdaptImageRatio();
    }
    
}
