/*
 * Builds a player selection carousel with one page per unlocked player, and starts a match with
 * the chosen one. Start places the pages one unit apart along x under a shared Carrusel object and
 * records the player names in m_actives in page order. The next and prev arrows move the target
 * offset m_offx in whole steps between 0 and -(unlocked - 1), hiding themselves at either end.
 * Update eases the carousel toward that target. Play turns the offset back into a page index, sets
 * the active player, logs analytics and a BI event, and starts the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuSeleccionJugadorNew : BaseScreen
{
    private GameObject next;

    private GameObject prev;

    private GameObject carrusel;

    /// <summary>
    /// Used for the page footers and to decide when the next arrow hides, so it must match the
    /// number of pages the loop builds.
    /// </summary>
    private int playersUnlocked;

    /// <summary>
    /// Target carousel x offset: 0 shows the first page and -n shows page n. It changes only in
    /// whole steps.
    /// </summary>
    private float m_offx;

    /// <summary>
    /// Current eased carousel position, moved toward m_offx each frame.
    /// </summary>
    private Vector3 m_act = Vector3.zero;

    /// <summary>
    /// Names of unlocked players in page order; Play indexes this list with -m_offx.
    /// </summary>
    private List<string> m_actives = new List<string>();

    private void Start()
    {
        TextureLibrary.FreeTextures();
        playersUnlocked = GameConfig.GetNumberOfPlayersUnlocked();
        m_backButtonScreen = "MenuEligeModoNew";
        carrusel = new GameObject("Carrusel");
        carrusel.transform.parent = gameObject.transform;
        addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, - 10f), Anchor.center, null, true);
        addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f, 0.92f, 0f), Anchor.center).AddComponent<ButtonControl>().OnEvent = new EventDelegate((object _param) =>
        {
            RootControl.changeScreen("MenuEligeModoNew");
        });
        next = addElement("Next", "UI/Textures/Botones/FlechaDer", new Vector3(0.9f, 0.45f, 20f), Anchor.center);
        next.AddComponent<ButtonControl>().OnEvent = new EventDelegate((object _param) =>
        {
            // Going forward shifts the carousel left; with 3 players the next arrow hides once the
            // offset reaches -2.
            m_offx--;
            if (m_offx == -(playersUnlocked - 1))
            {
                next.SetActive(false);
            }
            prev.SetActive(true);
        });
        prev = addElement("Prev", "UI/Textures/Botones/FlechaIzq", new Vector3(0.1f, 0.45f, 20f), Anchor.center);
        prev.AddComponent<ButtonControl>().OnEvent = new EventDelegate((object _param) =>
        {
            m_offx++;
            // Exact float equality is reliable here because the offset only ever changes by whole
            // units.
            if (m_offx == 0f)
            {
                prev.SetActive(false);
            }
            next.SetActive(true);
        });
        prev.SetActive(false);
        // With a single unlocked player, neither arrow is shown.
        next.SetActive(playersUnlocked > 1);
        // Counts only unlocked players, so pages stay contiguous when locked ones are skipped,
        // while i keeps the roster index.
        int pageIndex = 0;
        for (int i = 0; i < PlayersInfo.GetPlayerNumber(); i++)
        {
            if (!GameConfig.IsPlayerLocked(PlayersInfo.GetPlayerName(i)))
            {
                GameObject page = new GameObject("Page" + i);
                page.transform.parent = carrusel.transform;
                // Page n sits at x = n + 0.5, so when the carousel is at x = -n the page lands at
                // 0.5, the same x as the centred elements.
                page.transform.position = new Vector3(pageIndex + 0.5f, 0.5f, - 9f);
                addElement("Name", "UI/Textures/Names/" + PlayersInfo.GetPlayerName(i) + "Name", new Vector3(0.01f, 0.31f, 0f), Anchor.center, page.transform);
                addElement("Image", PlayersInfo.GetPlayerInfo(i).image, new Vector3(- 0.5f, - 0.02f, - 9f), Anchor.left, page.transform);
                m_actives.Add(PlayersInfo.GetPlayerName(i));
                addText("Footer", (pageIndex + 1).ToString() + "/" + playersUnlocked, new Rect(- 0.4f, 0.34f, 0.7f, 0.0447f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Big, page.transform);
                PlayersInfo.CharacterData playerInfo = PlayersInfo.GetPlayerInfo(i);
                // The description id is the player's text code with a 0 appended; for example,
                // code 4 gives id 40.
                addText("PlayerInfo", LocalizationManager.GetTextById(int.Parse(playerInfo.textCode.ToString() + "0")), new Rect(- 0.09f, 0.25f, 0.5f, 0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small, page.transform);
                int shoot = PlayersInfo.GetPlayerInfo(i).shoot;
                int speed = PlayersInfo.GetPlayerInfo(i).speed;
                int anotacion = PlayersInfo.GetPlayerInfo(i).anotacion;
                addText("LabelTres", LocalizationManager.GetTextById(18), new Rect(- 0.07f, 0.05f, 0.6f, 0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, page.transform);
                AddBar(shoot, 0.04f, page.transform);
                addText("ValueTres", shoot.ToString(), new Rect(- 0.07f, 0.01f, 0.7f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Big, page.transform);
                addText("LabelVelocity", LocalizationManager.GetTextById(19), new Rect(- 0.07f, - 0.04f, 0.7f, 0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, page.transform);
                AddBar(speed, - 0.05f, page.transform);
                addText("ValueVelocity", speed.ToString(), new Rect(- 0.07f, - 0.08f, 0.7f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Big, page.transform);
                addText("LabelScore", LocalizationManager.GetTextById(20), new Rect(- 0.07f, - 0.13f, 0.7f, 0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, page.transform);
                AddBar(anotacion, - 0.14f, page.transform);
                addText("ValueScore", anotacion.ToString(), new Rect(- 0.07f, - 0.17f, 0.7f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Big, page.transform);
                pageIndex++;
            }
        }
        if (Court.GetGameMode() == Game.GameMode.Challenge)
        {
            addElement("Title", "UI/Textures/Logos/3PShotDuelLogo", new Vector3(0.5f, 0.915f, - 9f), Anchor.center);
        }
        else
        {
            addElement("Title", "UI/Textures/Logos/SurvivalChallengeLogo", new Vector3(0.5f, 0.915f, - 9f), Anchor.center);
        }
        addElement("Play", "UI/Textures/Botones/Play", new Vector3(0.5f, 0.21f, 1f), Anchor.center).AddComponent<ButtonControl>().OnEvent = new EventDelegate((object _param) =>
        {
            // An offset of -2 selects m_actives[2], the third unlocked player. The cast is exact
            // because the offset is always whole.
            int selected = (int)(-m_offx);
            Court.SetActivePlayer(m_actives[selected]);
            AnalyticServicesManager.Instance.GameEvent("MenuSeleccionJugador_Selected " + m_actives[selected], null, null);
            RootControl.removeScreen();
            Root.instance.StartGame();
            Blackboard.AddNewMatch();
            // selected is the page index among unlocked players, not the roster index.
            BIInterface.AddBIEvent(BIInterface.EventType.InicioPartido, Blackboard.GetPlatform(), selected, Blackboard.GetMatchId(), Court.GetGameMode());
            Banner.instance.Hide();
        });
    }

    /// <summary>
    /// Picks one of four bar textures by value band: below 50, 50 up to 65, 65 up to 80, and 80 or
    /// more; for example, 72 uses Barrita_2.
    /// </summary>
    private void AddBar(float _val, float _posy, Transform _parent)
    {
        if (_val < 50f)
        {
            addElement("barra", "UI/Textures/Varios/Barrita", new Vector3(0.14f, _posy, - 1f), Anchor.center, _parent);
        }
        else if (_val >= 50f && _val < 65f)
        {
            addElement("barra", "UI/Textures/Varios/Barrita_1", new Vector3(0.14f, _posy, - 1f), Anchor.center, _parent);
        }
        else if (_val >= 65f && _val < 80f)
        {
            addElement("barra", "UI/Textures/Varios/Barrita_2", new Vector3(0.14f, _posy, - 1f), Anchor.center, _parent);
        }
        else if (_val >= 80f)
        {
            addElement("barra", "UI/Textures/Varios/Barrita_3", new Vector3(0.14f, _posy, - 1f), Anchor.center, _parent);
        }
    }

    private void Update()
    {
        ManualUpdate();
        // The carousel moves at 4 units per second and clamps on arrival so it never overshoots;
        // at 60 fps each frame moves about 0.067, so one page takes about a quarter second.
        if (m_act.x < m_offx)
        {
            m_act.x += 4f * Time.deltaTime;
            if (m_act.x > m_offx)
            {
                m_act.x = m_offx;
            }
        }
        else if (m_act.x > m_offx)
        {
            m_act.x -= 4f * Time.deltaTime;
            if (m_act.x < m_offx)
            {
                m_act.x = m_offx;
            }
        }
        carrusel.transform.position = m_act;
    }
}
