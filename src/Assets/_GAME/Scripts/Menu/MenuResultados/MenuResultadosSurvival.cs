/*
 * Builds the results screen shown after a Survival game, all inside Init, with BaseMenu helpers
 * that take pixel-style rectangles and positions. It reads the finished game as a SurvivalResults
 * value from Court and compares its points and time with the stored global bests and the player's
 * best time to place record icons. It grants coins and lists rack, ball and time figures beside
 * their icons. Several steps look up children created by the helpers through their "GUI_" names.
 */
using UnityEngine;

public class MenuResultadosSurvival : BaseMenu {

    private GameObject m_carousel;
    private CarouselMenu m_carouselScript;

    /// <summary>
    /// Per-game totals returned by Court.GetGameScoresSurvival. Being a struct, the value is copied
    /// into lastGame and cannot be null, so Init reads its fields without a check.
    /// </summary>
    public struct SurvivalResults
    {
        public int racks, scored, tricolor, trails, failed;
        public float gameTime, points;
    }

    /// <summary>
    /// Runs the setup in a fixed order: free textures, base init, header, record rows, last-game
    /// rows, reward, then the rack table. Later lookups depend on the elements added earlier.
    /// </summary>
    public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
    {
        // Freemem loaded textures like CAREER's menu
        TextureLibrary.FreeTextures();
        
        // base.Init runs before any element is added, so the background and the touch and menu
        // managers are in place for the helpers below.
        base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
        name = "MenuResultadosSurvival";
        
        //after finish survival mode game
        SurvivalResults lastGame = Court.GetGameScoresSurvival();
        
        // Add Next button
        AddButtonOneImage(new Vector2(503, 25), "SIGUIENTE", "UI/Textures/Botones/btnSiguiente");

        // Add title
        AddTextParagraph(new Rect(150,72,355,43),
                         LocalizationManager.GetTextById(89),
                         "Title", TextAlignment.Center, false, Color.white, TextElement.FontSize.Big);

        // PlayerImage and player name
        AddDecorativeElement(new Vector2(242,154),"NameImageText",
            "UI/Textures/Names/" + Court.GetActivePlayer() + "Name",
            "", DecorativeElements.Static);

        AddDecorativeElement(new Vector2(0,147),"PlayerImage",
            "UI/Textures/Players/" + Court.GetActivePlayer() + "_low",
            "", DecorativeElements.Static);
        
        // Add player image
        GameObject playerImage = gameObject.transform.Find("GUI_PlayerImage").gameObject;
        // This relies on the "PlayerImage" element existing as child "GUI_PlayerImage" with a
        // "MainTexture" child. If either is absent, Find returns null and the next access throws.
        GUITexture mainTextureComp = (GUITexture)playerImage.transform.Find("MainTexture").GetComponent<GUITexture>();
        mainTextureComp.transform.localPosition = new Vector3(0, 0, -10);

        // HI SCORE ................................................................
        float maxScore = PlayerPrefs.GetFloat("MejorPuntuacionSurvivalPoints");
        
        // The label sits at x 246 and the value is right-aligned from x 360 on the same y. The
        // rows below repeat this pattern at y 242, 275, 335 and 365.
        AddTextParagraph(new Rect(246,210,215,100),
                         LocalizationManager.GetTextById(67),
                         "TotalHighScore", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
        
        AddTextParagraph(new Rect(360,210,215,200),
                         maxScore + " " + LocalizationManager.GetTextById(87),
                         "TotalHighScoreValue", TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);

        // Add "NewScore" icon
        if(lastGame.points == maxScore && maxScore > 0){ 
            // The icon needs the game's points to equal the stored best exactly and the best to be
            // above zero. A stored best of 0 shows nothing even after a zero-point game.
            AddDecorativeElement(new Vector2(585,195), "NewRecordTotalPoints",
                "UI/Textures/Iconos/NewRecord","",DecorativeElements.Static);
        }

        // TIME ..................................................................
        float maxTime = PlayerPrefs.GetFloat("MejorPuntuacionSurvivalTime");
        
        // Every time on this screen is formatted with Utils.GetTimeToStringSeconds, starting with
        // the global best time read from PlayerPrefs.
        AddTextParagraph(new Rect(246,242,215,100),
                         LocalizationManager.GetTextById(108),
                         "TotalHighScoreTime", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
        
        AddTextParagraph(new Rect(360,242,215,200),
                         Utils.GetTimeToStringSeconds(maxTime),
                         "TotalHighScoreTimeValue", TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);

        // Add "NewTime" icon
        if(lastGame.gameTime == maxTime && maxTime > 0){ 
            // This follows the same rule as the points record, using gameTime against the stored
            // best time, one row lower at y 228.
            AddDecorativeElement(new Vector2(585,228), "NewRecordTotalTime",
                "UI/Textures/Iconos/NewRecord", "", DecorativeElements.Static);
        }

        // Player Max Time..............................................................
        float playerMaxTime = GameConfig.GetBestSurvivalTimePlayer(Court.GetActivePlayer());
        
        AddTextParagraph(new Rect(246,275,300,100),
                         LocalizationManager.GetTextById(107),
                         "MejorTiempoJugador", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
        
        AddTextParagraph(new Rect(360,275,215,200),
                         Utils.GetTimeToStringSeconds(playerMaxTime),
                         "MejorTiempoJugadorValue", TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
        
        // Add "NewTime" icon
        if(lastGame.gameTime == playerMaxTime && playerMaxTime > 0){ 
            // This compares gameTime with the active player's best survival time from GameConfig.
            // Exact equality and a positive best are both required.
            AddDecorativeElement(new Vector2(585,260), "NewRecordTotalPlayerTime",
                "UI/Textures/Iconos/NewRecord", "", DecorativeElements.Static);
        }
        
        // Add Line separator
        AddDecorativeElement(new Vector2(268,311), "LineaSeparadora",
            "UI/Textures/Varios/LineaPuntos", "", DecorativeElements.Static);
        

        // Gametime ..................................................................
        AddTextParagraph(new Rect(246,335,215,100),
                         LocalizationManager.GetTextById(112),
                         "TiempoJuego", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
        
        AddTextParagraph(new Rect(360,335,215,200),
                         Utils.GetTimeToStringSeconds(lastGame.gameTime),
                         "TiempoJuegoValue", TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);

        // Player score...............................................................
        AddTextParagraph(new Rect(246,365,300,100),
                         LocalizationManager.GetTextById(106),
                         "PuntuacionJugador", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
        
        // Last-game points carry the same localized unit text 87 as the high-score row.
        AddTextParagraph(new Rect(360,365,215,200),
                         lastGame.points + " " + LocalizationManager.GetTextById(87),
                         "PuntuacionJugadorValue", TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);

        // Vector position
        GameObject GUIPlayerImage = GameObject.Find("GUI_PlayerImage");
        // GameObject.Find searches the whole scene. If it finds this menu's player image, this z
        // of -5 replaces the -10 set earlier on the same MainTexture.
        Transform t = GUIPlayerImage.transform.Find("MainTexture");
        t.localPosition = new Vector3(0,0,-5);

        // Reward coins
        Court.AddReward(lastGame.points);

        // BASE & RACK RESULT
        AddDecorativeElement(new Vector2(65,418), "base","UI/Textures/Varios/BaseSurvival","", DecorativeElements.Static);
        // This is the same "GUI_" lookup, now for the base element added just above.
        GameObject numberedBase = gameObject.transform.Find("GUI_base").gameObject;
        GUITexture mainTextureCompBase = (GUITexture)numberedBase.transform.Find("MainTexture").GetComponent<GUITexture>();

        // This sets the world position, not localPosition, of the base texture to z 2, and then
        // AdaptImageRatio is applied to the base's GuiElement.
        mainTextureCompBase.transform.position = new Vector3(0,0,2);
        transform.Find("GUI_base").GetComponent<GuiElement>().AdaptImageRatio();

        // Row icons and text
        AddDecorativeElement(new Vector2(92,447), "rack",
            "UI/Textures/Varios/rack","", DecorativeElements.Static);

        // The icons sit in a column at x 79–92. Each one marks the row whose label and value
        // follow.
        AddDecorativeElement(new Vector2(83,516), "balon",
            "UI/Textures/Balones/Balon","", DecorativeElements.Static);

        AddDecorativeElement(new Vector2(83,595), "Tricolor",
            "UI/Textures/Balones/Tricolor","", DecorativeElements.Static);

        AddDecorativeElement(new Vector2(83,675), "BalonEstela",
            "UI/Textures/Balones/BalonEstela","", DecorativeElements.Static);

        AddDecorativeElement(new Vector2(79,747), "Reloj",
            "UI/Textures/Varios/ChronoBig","", DecorativeElements.Static);

        // Labels at x 180 and values at x 348 share one y per row: 462, 541, 621, 700 and 777.
        // Each value therefore lines up with its label and the icon to its left.
        AddTextParagraph(new Rect(180,462,280,43),
                         LocalizationManager.GetTextById(69),
                         "RacksCompletos", TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium);

        AddTextParagraph(new Rect(180,541,280,43),
                         LocalizationManager.GetTextById(70),
                         "Balones", TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium);

        AddTextParagraph(new Rect(180,621,280,43),
                         LocalizationManager.GetTextById(71),
                         "BalonesMulticolor", TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium);

        AddTextParagraph(new Rect(180,700,280,43),
                         LocalizationManager.GetTextById(72),
                         "Estelas", TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium);
        
        AddTextParagraph(new Rect(180,777,280,43),
                         LocalizationManager.GetTextById(109),
                         "Canastas falladas", TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium);
        
        // Add game result
        AddTextParagraph(new Rect(348,462,215,43),
                         lastGame.racks.ToString(),
                         "RacksJugados", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);
        
        // Counts are shown with plain ToString, with no unit text.
        AddTextParagraph(new Rect(348,541,215,43),
                         lastGame.scored.ToString(),
                         "Balones", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);

        AddTextParagraph(new Rect(348,621,215,43),
                         lastGame.tricolor.ToString(),
                         "BalonesMulticolor", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);

        AddTextParagraph(new Rect(348,700,215,43),
                         lastGame.trails.ToString(),
                         "Estelas", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);

        // The fifth row shows game time beyond Blackboard.survivalGameTime, prefixed with a plus
        // sign. For example, a 95-second game with survivalGameTime 60 shows "+" followed by 35
        // seconds as formatted by Utils.GetTimeToStringSeconds.
        AddTextParagraph(new Rect(348,777,215,43),
                         "+" + Utils.GetTimeToStringSeconds(lastGame.gameTime - Blackboard.survivalGameTime),
                         "Segundos ganados", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);
    }
}
