/*
 * Builds a horizontally scrolling character-selection screen. Start creates one page per player
 * under a shared carousel object. Each page shows a name, a portrait, a page counter, a
 * description and three stat bars, plus either an unlock requirement or an unlock button. The
 * arrow buttons only change the target offset m_offx, and Update eases the carousel toward it each
 * frame. The static m_lastName sets which player's page opens on the next visit: the back button
 * resets it and an unlock sets it. The coins button opens the store through IrACompras once the
 * inventory query succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuMostrarJugadoresNew : BaseScreen
{
    /// <summary>
    /// Static, so it survives leaving and re-entering the screen; Start opens on the page whose
    /// player name matches it, and a successful unlock sets it to the unlocked player.
    /// </summary>
    public static string m_lastName = "Scope";
    public static string m_defaultName = "Scope";
    private GameObject next, prev;
    private GameObject carrusel;

    /// <summary>
    /// Holds the total from PlayersInfo.GetPlayerNumber(), which is used as the page count for the
    /// arrows and the footer; the unlocked count reaches CheckPlayerLockedByPlayers through a
    /// parameter of the same name instead.
    /// </summary>
    private int playersUnlocked;

    /// <summary>
    /// Current animated carousel position; only x changes, and Update moves it toward m_offx.
    /// </summary>
    private Vector3 m_act = Vector3.zero;
    /// <summary>
    /// Target carousel x, kept as the negative of the page index: page 3 gives -3.
    /// </summary>
    private float m_offx;
    List<string> m_actives = new List<string>();

    // Use this for initialization
    void Start()
    {
        TextureLibrary.FreeTextures();

        m_backButtonScreen = "MenuInicioNew";

        playersUnlocked = PlayersInfo.GetPlayerNumber();

        carrusel = new GameObject("Carrusel");
        carrusel.transform.parent = this.gameObject.transform;
        // Sets both the target and the current position, so the remembered player's page shows at
        // once with no slide; if no name matches, both stay at 0 and the first page shows.
        for (int i = 0; i < PlayersInfo.GetPlayerNumber(); ++i)
        {
            if (PlayersInfo.GetPlayerName(i) == m_lastName)
            {
                m_offx = -i;
                m_act.x = m_offx;
                carrusel.transform.position = m_act;
                break;
            }
        }

        //Main
        addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, -10f));
        addText("Title", LocalizationManager.GetTextById(44), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center, true);
        GameObject Coins = addElement("Coins", "UI/Textures/Varios/fdoMonederoBtn", new Vector3(0.83f, 0.92f, -9f), Anchor.center, null, false);

        // The store screen opens only when the inventory query succeeds, in IrACompras; the
        // handler removes itself when it runs.
        Coins.AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
            MenuCompraMonedas.InitStore();
            GoogleIABManager.queryInventorySucceededEvent += IrACompras;
        };


        addText("CoinsText", Court.GetPlayerCoins().ToString(), new Rect(0.927f, 0.933f, 0.52f, 0.0447f), TextAlignment.Right, true, Blackboard.colorPinkPrineren, TextElement.FontSize.Big);

        //Botones

        addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f, 0.92f, 0f)).AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
            // Resets the remembered player so the next visit opens on the default one.
            m_lastName = m_defaultName;
            RootControl.changeScreen("MenuInicioNew");
        };

        next = addElement("Next", "UI/Textures/Botones/FlechaDer", new Vector3(0.9f, 0.45f, 20f));
        next.AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
            // Only the target moves here; Update does the sliding. Hiding the arrow on the last
            // page stops m_offx from going past -(playersUnlocked - 1). The exact float comparison
            // works because m_offx only takes whole values.
            m_offx -= 1;
            if (m_offx == -(playersUnlocked - 1))
            {
                next.SetActive(false);
            }
            prev.SetActive(true);
        };

        prev = addElement("Prev", "UI/Textures/Botones/FlechaIzq", new Vector3(0.1f, 0.45f, 20f));
        prev.AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
            // Mirror of Next: stepping back to page 0 hides this arrow.
            m_offx += 1;
            if (m_offx == 0)
            {
                prev.SetActive(false);
            }
            next.SetActive(true);
        };

        // Sets the arrows' starting visibility for the opening page; with a single player both
        // arrows end up hidden.
        if (m_offx == 0)
        {
            prev.SetActive(false);
        }

        if (m_offx == -(playersUnlocked - 1))
        {
            next.SetActive(false);
        }

        for (int i = 0; i < PlayersInfo.GetPlayerNumber(); ++i)
        {
            GameObject page = new GameObject("Page" + i);
            page.transform.parent = carrusel.transform;
            // Pages sit one unit apart, so with the carousel at x = -i, page i lands at x 0.5. For
            // example, page 2 sits at 2.5 + (-2) = 0.5.
            page.transform.localPosition = new Vector3(i + 0.5f, 0.5f, -9f);

            addElement("Name", "UI/Textures/Names/" + PlayersInfo.GetPlayerName(i) + "Name", new Vector3(-0.1f, 0.31f, 0), Anchor.left, page.transform);
            addElement("Image", PlayersInfo.GetPlayerInfo(i).image, new Vector3(-0.5f, -0.02f, -9f), Anchor.left, page.transform);

            m_actives.Add(PlayersInfo.GetPlayerName(i));

            addText("Footer", (i + 1) + "/" + playersUnlocked, new Rect(-0.4f, 0.34f, 0.7f, 0.0447f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Big, page.transform);


            PlayersInfo.CharacterData data = PlayersInfo.GetPlayerInfo(i);

            // Appending "0" to the text code forms the description id, so a code of 7 reads text
            // id 70.
            addText("PlayerInfo", LocalizationManager.GetTextById(int.Parse(data.textCode.ToString() + "0")), new Rect(-0.09f, 0.25f, 0.5f, 0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small, page.transform);

            int shoot = PlayersInfo.GetPlayerInfo(i).shoot;
            int speed = PlayersInfo.GetPlayerInfo(i).speed;
            int anot = PlayersInfo.GetPlayerInfo(i).anotacion;

            addText("LabelTres", LocalizationManager.GetTextById(18), new Rect(-0.07f, 0.05f, 0.6f, 0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, page.transform);
            AddBar(shoot, 0.04f, page.transform);
            addText("ValueTres", shoot.ToString(), new Rect(-0.07f, 0.01f, 0.7f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Big, page.transform);

            addText("LabelVelocity", LocalizationManager.GetTextById(19), new Rect(-0.07f, -0.04f, 0.7f, 0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, page.transform);
            AddBar(speed, -0.05f, page.transform);
            addText("ValueVelocity", speed.ToString(), new Rect(-0.07f, -0.08f, 0.7f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Big, page.transform);

            addText("LabelScore", LocalizationManager.GetTextById(20), new Rect(-0.07f, -0.13f, 0.7f, 0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, page.transform);
            AddBar(anot, -0.14f, page.transform);
            addText("ValueScore", anot.ToString(), new Rect(-0.07f, -0.17f, 0.7f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Big, page.transform);


            // A locked player gets a requirement message, or a coin-priced unlock button if no
            // requirement blocks it.
            if (GameConfig.IsPlayerLocked(PlayersInfo.GetPlayerName(i)))
            {
                if (!CheckPlayerLockedByPlayers(GameConfig.GetNumberOfPlayersUnlocked(), PlayersInfo.GetPlayerInfo(i).playerRequirement, page.transform) )
                {
                    ShowButton(PlayersInfo.GetPlayerInfo(i).coinsToUnlock, page.transform);
                }
            }
        }



    }

    /// <summary>
    /// Switches to the coin store and unsubscribes itself, so later inventory queries don't trigger
    /// it again. It also hands the SKU list to the store screen.
    /// </summary>
    void IrACompras(List<GooglePurchase> arg1, List<GoogleSkuInfo> arg2)
    {

        RootControl.changeScreen("MenuCompraMonedas");

        GoogleIABManager.queryInventorySucceededEvent -= IrACompras;
        MenuCompraMonedas.InventarioTienda = arg2;

    }

    /// <summary>
    /// Picks one of four bar textures by value: below 50, 50–64, 65–79, and 80 or more; for
    /// example, 70 selects Barrita_2. Every bar uses the same x, and only the height changes.
    /// </summary>
    void AddBar(float _val, float _posy, Transform _parent)
    {
        if (_val < 50)
        {
            addElement("barra", "UI/Textures/Varios/Barrita", new Vector3(0.14f, _posy, -1), Anchor.center, _parent);
        }


        else if (_val >= 50 && _val < 65)
        {
            addElement("barra", "UI/Textures/Varios/Barrita_1", new Vector3(0.14f, _posy, -1), Anchor.center, _parent);


        }

        else if (_val >= 65 && _val < 80)
        {
            addElement("barra", "UI/Textures/Varios/Barrita_2", new Vector3(0.14f, _posy, -1), Anchor.center, _parent);

        }

        else if (_val >= 80)
        {
            addElement("barra", "UI/Textures/Varios/Barrita_3", new Vector3(0.14f, _posy, -1), Anchor.center, _parent);

        }
    }

    /// <summary>
    /// Returns true and draws the requirement text over a black band when the player can't be
    /// bought yet. A playerReq of 100 or more names another player by index plus 100: 103 requires
    /// player 3 to be unlocked. A value of 1 to 99 is a minimum count of unlocked players, and 0 or
    /// less means no requirement.
    /// </summary>
    bool CheckPlayerLockedByPlayers(int playersUnlocked, int playerReq, Transform _parent)
    {
        bool ret = false;

        if (playerReq >= 100)
        {
            playerReq -= 100;
            if (GameConfig.IsPlayerLocked(PlayersInfo.GetPlayerName(playerReq)))
            {

                string _text = LocalizationManager.GetTextById(125) + " " + PlayersInfo.GetPlayerName(playerReq) + " \n" + LocalizationManager.GetTextById(126);

                addText("UnlockText", _text, new Rect(0, -0.31f, 0.7f, 0.0447f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium, _parent);
                ret = true;

            }
        }
        else if (playerReq < 100 && playerReq > 0 && playersUnlocked < playerReq)
        {

            string _text = LocalizationManager.GetTextById(125) + " " + playerReq + " " + LocalizationManager.GetTextById(127) + " \n" + LocalizationManager.GetTextById(126);

            addText("UnlockText", _text, new Rect(0, -0.31f, 0.7f, 0.0447f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium, _parent);
            ret = true;
        }


        if (ret)
        {
            GameObject band = addElement("string", "UI/Textures/Varios/bandaNegra", new Vector3(0, 0 - 0.35f, -1), Anchor.center, _parent, false);
            // Doubles the band's height and sets its x and z scale to 1.
            band.transform.localScale = new Vector3(1, band.transform.localScale.y * 2, 1);
        }

        return ret;
    }

    /// <summary>
    /// Without enough coins, shows a greyed button with no handler; otherwise shows an active
    /// button that buys the player.
    /// </summary>
    void ShowButton(int coinsReq, Transform _parent)
    {
        if (coinsReq > Court.GetPlayerCoins())
        {
            GameObject button = addElement("boton", "UI/Textures/Botones/BtnDesbloqOFF", new Vector3(0, 0 - 0.31f, -1), Anchor.center, _parent);
            addText("CoinsReq", LocalizationManager.GetTextById(110) + coinsReq, new Rect(0.18f, 0.09f, 0.7f, 0.0447f), TextAlignment.Right, true, new Color(142f / 255f, 152f / 255f, 161f / 255f), TextElement.FontSize.Medium, button.transform);
        }
        else
        {
            GameObject button = addElement("boton", "UI/Textures/Botones/BtnDesbloq", new Vector3(0, 0 - 0.31f, -1), Anchor.center, _parent);
            button.AddComponent<ButtonControl>().OnEvent = delegate (object _param)
            {
                // The index comes from the carousel's target page at tap time, not from the page
                // the button was built on. Coins are checked again against that player's price.
                int act_pos = (int)(-m_offx);
                int coins = Court.GetPlayerCoins();
                int price = PlayersInfo.GetPlayerInfo(act_pos).coinsToUnlock;

                if (coins >= price)
                {
                    AnalyticServicesManager.Instance.BusinessEvent("UnlockedPlayer", "Prineren Coins", coins);//Parametros Analytic
                    // Remembering the name makes this screen reopen on the newly unlocked player.
                    m_lastName = PlayersInfo.GetPlayerName(act_pos);
                    Court.UsePlayerCoins(price);
                    GameConfig.UnlockPlayer(m_lastName);

                    RootControl.changeScreen("MenuPlayerUnlockedNew");
                }
            };
            addText("CoinsReq", LocalizationManager.GetTextById(110) + coinsReq, new Rect(0.18f, 0.09f, 0.7f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium, button.transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
        ManualUpdate();

        // Moves toward the target at 4 units per second and clamps so it can't overshoot. At 60
        // fps a step is about 0.067, so one page takes roughly a quarter second.
        if (m_act.x < m_offx)
        {
            m_act.x += 4 * Time.deltaTime;
            if (m_act.x > m_offx) { m_act.x = m_offx; }
        }
        else if (m_act.x > m_offx)
        {
            m_act.x -= 4 * Time.deltaTime;
            if (m_act.x < m_offx) { m_act.x = m_offx; }
        }

        carrusel.transform.position = m_act;
    }
}
