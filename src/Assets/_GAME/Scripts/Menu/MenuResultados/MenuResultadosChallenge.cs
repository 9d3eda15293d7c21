/*
 * Builds the end-of-challenge results screen in a single Init call from the scores that
 * Court.GetGameScoresChallenge returns. It shows the stored global best and the per-player best,
 * the bonus seconds and the last score. It marks a new record when the last score equals a nonzero
 * best. While not all players are unlocked, it grants and displays a coin reward. It then draws
 * five racks of five ball icons through FillRack and GetBallImage, with each rack's score beside
 * it.
 */
using UnityEngine;

public class MenuResultadosChallenge : BaseMenu
{
    private GameObject m_carousel;
    private CarouselMenu m_carouselScript;


    /// <summary>
    /// Lays out the whole screen in one pass. The _name argument is not read; the object is always
    /// named MenuResultadosChallenge.
    /// </summary>
    public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
    {

        // Textures are released before base.Init loads the background, so the background is loaded
        // after the release.
        TextureLibrary.FreeTextures();

       base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
        
       gameObject.name = "MenuResultadosChallenge";

       // Later steps index m_shotsResult from 0 to 24 and m_racksScore from 0 to 4, so these
       // arrays must hold at least 25 and 5 entries.
       GameScoresResult scores = Court.GetGameScoresChallenge();
      
       AddButtonOneImage(new Vector2(503, 25), "SIGUIENTE", "UI/Textures/Botones/btnSiguiente");
       
       AddTextParagraph(new Rect(150, 72, 355, 43), LocalizationManager.GetTextById(89), "Title", TextAlignment.Center,false, Color.white, TextElement.FontSize.Big);

       AddDecorativeElement(new Vector2(246, 154), "NameImageText", "UI/Textures/Names/" + Court.GetActivePlayer() + "Name", string.Empty);
       AddDecorativeElement(new Vector2(0, 150), "PlayerImage", "UI/Textures/Players/" + Court.GetActivePlayer() + "_low", string.Empty);
       // AddDecorativeElement yields a child named GUI_ plus the element name, found here to move
       // its MainTexture to local z -8 after creation.
       gameObject.transform.Find("GUI_PlayerImage").gameObject.transform.Find("MainTexture").GetComponent<GUITexture>().transform.localPosition = new Vector3(0, 0, -8);

        // PlayerPrefs.GetFloat returns 0 when the key is missing, which the record check below
        // treats as no record.
        float score = PlayerPrefs.GetFloat("MejorPuntuacionChallenge");
      
       AddTextParagraph(new Rect(246, 210, 215, 100), LocalizationManager.GetTextById(67), "TotalHiScore", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
       AddTextParagraph(new Rect(380, 210, 215, 200), score.ToString() +" "+LocalizationManager.GetTextById(87), "TotalHiScoreValue", TextAlignment.Right,true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);

       float playerScore = GameConfig.GetBestChallengeScore(Court.GetActivePlayer());

       AddTextParagraph(new Rect(246, 245, 215, 100), LocalizationManager.GetTextById(105), "PlayerHiScore", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
       AddTextParagraph(new Rect(380, 245, 215, 200), playerScore + " "+LocalizationManager.GetTextById(87), "PlayerHiScoreValue", TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);

       AddDecorativeElement(new Vector2(268, 280), "LineaSeparadora", "UI/Textures/Varios/LineaPuntos", string.Empty);

      
      AddTextParagraph(new Rect(246, 305, 215, 100), LocalizationManager.GetTextById(101), "BonusTimeTitle", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
      AddTextParagraph(new Rect(380, 305, 215, 200), "+ " + scores.m_remainingSeconds.ToString() + "  "+LocalizationManager.GetTextById(87), "BonusTime", TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);

      AddTextParagraph(new Rect(246, 335, 215, 100), LocalizationManager.GetTextById(100), "LastGameScore", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
      AddTextParagraph(new Rect(380, 335, 215, 200), scores.m_finalScore.ToString() +" "+LocalizationManager.GetTextById(87), "LastGameScoreValue", TextAlignment.Right, false, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);

      // The record icon shows only when the last score equals the stored best and that best is
      // nonzero. For example, a best of 0 with a final score of 0 shows nothing, while a best of
      // 120 with a final score of 120 shows the icon.
      if (scores.m_finalScore == score && score != 0)
      {
      	AddDecorativeElement(new Vector2(595, 195), "NewRecordTotal", "UI/Textures/Iconos/NewRecord", string.Empty);
      }

      if (scores.m_finalScore == playerScore && playerScore != 0)
      {
      	AddDecorativeElement(new Vector2(595, 230), "NewRecordPlayer", "UI/Textures/Iconos/NewRecord", string.Empty);
      }

      // AddReward runs while the screen is being built, so each Init call grants the reward again.
      // It returns the extra coins, which choose the display below.
      if (!GameConfig.AreAllPlayersUnlocked())
      {

      	int extraCoins = Court.AddReward(scores.m_finalScore);

      	AddTextParagraph(new Rect(246, 365, 215, 100), LocalizationManager.GetTextById(104), "BitoonsTittle", TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);

      	// With zero coins earned, a localized text is shown instead of the number. Otherwise the
      	// number moves left to x 360 to leave room for the coin icon at x 578.
      	if (extraCoins == 0)
     	{
     		AddTextParagraph(new Rect(380, 365, 215, 200),  LocalizationManager.GetTextById(121), "Bitoonsganados", TextAlignment.Right,false, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
      	}
      	else
      	{
      		AddTextParagraph(new Rect(360, 365, 215, 200), extraCoins.ToString(), "Bitoonsganados",TextAlignment.Right ,false, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
      		AddDecorativeElement(new Vector2(578, 362), "BITOONICON", "UI/Textures/Iconos/Coin_2", string.Empty);
		}

		// Read after AddReward has run, so the total shown is taken after this game's reward is
		// applied.
		int finalCoins = Court.GetPlayerCoins();

		AddDecorativeElement(new Vector2(578, 392), "BITOONICON2", "UI/Textures/Iconos/Coin_2", string.Empty);
		AddTextParagraph(new Rect(246, 395, 215, 100), LocalizationManager.GetTextById(123), "TimeLeft", TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		AddTextParagraph(new Rect(360, 395, 215, 200), finalCoins.ToString(), "TimeLeft",TextAlignment.Right ,true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);


	  }
       
      
     
      AddDecorativeElement(new Vector2(59, 428), "CajaBase", "UI/Textures/Varios/baseResultados", string.Empty);
      // This sets the world position, unlike the local position set for the player image, before
      // AdaptImageRatio adjusts the box.
      gameObject.transform.Find("GUI_CajaBase").gameObject.transform.Find("MainTexture").GetComponent<GUITexture>().transform.position = new Vector3(0, 0, 2);
     
      transform.Find("GUI_CajaBase").GetComponent<GuiElement>().AdaptImageRatio();

       //Fill ball racks
       FillRack(444,1, scores.m_shotsResult[0], scores.m_shotsResult[1], scores.m_shotsResult[2], scores.m_shotsResult[3], scores.m_shotsResult[4]);
       FillRack(528, 2, scores.m_shotsResult[5], scores.m_shotsResult[6], scores.m_shotsResult[7], scores.m_shotsResult[8], scores.m_shotsResult[9]);
       FillRack(607, 3, scores.m_shotsResult[10], scores.m_shotsResult[11], scores.m_shotsResult[12], scores.m_shotsResult[13], scores.m_shotsResult[14]);
       FillRack(687, 4, scores.m_shotsResult[15], scores.m_shotsResult[16], scores.m_shotsResult[17], scores.m_shotsResult[18], scores.m_shotsResult[19]);
       FillRack(765, 5, scores.m_shotsResult[20], scores.m_shotsResult[21], scores.m_shotsResult[22], scores.m_shotsResult[23], scores.m_shotsResult[24]);


       //Fill scores
       AddTextParagraph(new Rect(472, 468, 120, 43), "+" + scores.m_racksScore[0], "RackResult1", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);
       AddTextParagraph(new Rect(472, 549, 120, 43), "+" + scores.m_racksScore[1], "RackResult2", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);
       AddTextParagraph(new Rect(472, 629, 120, 43), "+" + scores.m_racksScore[2], "RackResult3", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);
       AddTextParagraph(new Rect(472, 708, 120, 43), "+" + scores.m_racksScore[3], "RackResult4", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);
       AddTextParagraph(new Rect(472, 787, 120, 43), "+" + scores.m_racksScore[4], "RackResult5", TextAlignment.Right, false, Color.white, TextElement.FontSize.Medium);
    }

    /// <summary>
    /// Draws five ball icons in one row at fixed x positions from 134 to 384. Each icon is named by
    /// the rack number followed by its slot, so rack 2, ball 3 becomes "23".
    /// </summary>
    private void FillRack(float yPos,int rack, GameScoresResult.BallType b1, GameScoresResult.BallType b2, GameScoresResult.BallType b3, GameScoresResult.BallType b4, GameScoresResult.BallType b5)
    {
        AddDecorativeElement(new Vector2(134, yPos), rack.ToString()+"1", GetBallImage(b1), string.Empty);
        AddDecorativeElement(new Vector2(196, yPos), rack.ToString()+"2", GetBallImage(b2), string.Empty);
        AddDecorativeElement(new Vector2(259, yPos), rack.ToString()+"3", GetBallImage(b3), string.Empty);
        AddDecorativeElement(new Vector2(321, yPos), rack.ToString()+"4", GetBallImage(b4), string.Empty);
        AddDecorativeElement(new Vector2(384, yPos), rack.ToString()+"5", GetBallImage(b5), string.Empty);
    }

    /// <summary>
    /// Maps each listed BallType to its texture path. Any value not listed returns the empty string
    /// set first.
    /// </summary>
    private string GetBallImage(GameScoresResult.BallType val)
    {
        string imagePath= string.Empty;

        switch (val)
        {
            case GameScoresResult.BallType.Failed:
                imagePath="UI/Textures/Balones/fallo";
                break;
            case GameScoresResult.BallType.NotShot:
                imagePath = "UI/Textures/Balones/BalonNoTirado";
                break;
            case GameScoresResult.BallType.Scored:
                imagePath = "UI/Textures/Balones/Balon";
                break;
            case GameScoresResult.BallType.TrailScored:
                imagePath = "UI/Textures/Balones/BalonEstela";
                break;
            case GameScoresResult.BallType.TrailTricolor:
                imagePath = "UI/Textures/Balones/TricolorEstela";
                break;

            case GameScoresResult.BallType.Tricolor:
                imagePath = "UI/Textures/Balones/Tricolor";
                break;
        }

        return imagePath;
    }
    
}
