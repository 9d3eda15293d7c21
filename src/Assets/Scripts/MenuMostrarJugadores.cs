/*
 * Builds the player-selection screen: a background, a back button and a title, then a coin counter
 * shown only while some player is still locked. After that comes a carousel with one slider per
 * player, in the order PlayersInfo lists them. The carousel opens on the player named by the
 * caller or, when none is given, on the active player. Messages that sliders send are passed
 * unchanged to the menu manager through MessageSentBySlider.
 */
using UnityEngine;


public class MenuMostrarJugadores : BaseMenu {

  //Variables
  private GameObject m_carousel;
  private CarouselMenu m_carouselScript;

  //Methods
  //****************************************************************************************************
  public void Init(string _name, InputInterface touchManager, MenuManager menuManager, string playerNumber = "")
  {
    base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
    gameObject.name = "MenuSeleccionJugador";

    AddButtonOneImage(new Vector2(25, 27), "ATRAS", "UI/Textures/Botones/btnVolver");
    AddTextParagraph(new Rect(131, 70, 377, 43), LocalizationManager.GetTextById(44), "Title", TextAlignment.Center, true);

    if (!GameConfig.AreAllPlayersUnlocked())
    {
      AddDecorativeElement(new Vector2(443, 35), "Coins", "UI/Textures/Varios/fdoMonedero");
      AddTextParagraph(new Rect(425, 70, 120, 43), Court.GetPlayerCoins().ToString(), "CoinsText", TextAlignment.Right, true, Blackboard.colorPinkPrineren, TextElement.FontSize.Big);
      // Moves the coin background texture to z 2, which changes the order in which it is drawn
      // against the other GUI textures.
      transform.Find("GUI_Coins").transform.Find("MainTexture").transform.position = new Vector3(0, 0, 2);
    }

    m_carousel = new GameObject();
    // The carousel lives on its own GameObject. This menu is passed in so the carousel can hook
    // into it, and the component is fetched again afterwards so later calls can use it.
    m_carousel.AddComponent<CarouselMenu>().InitNoSliderBackground(gameObject, m_touchManager, "PlayerCarousel");
    m_carouselScript = m_carousel.GetComponent<CarouselMenu>();

    for (int i = 0; i < PlayersInfo.GetPlayerNumber(); ++i)
    {
      // Slider index i equals the player index, so the locked flag only changes how that entry is
      // shown, not where it appears.
      if (GameConfig.IsPlayerLocked(PlayersInfo.GetPlayerName(i)))
      {
        m_carouselScript.AddPlayerSlider(this, 0, m_carousel, i, true);
      }
      else
      {
        m_carouselScript.AddPlayerSlider(this, 0, m_carousel, i);
      }
    }

    // An empty playerNumber, the default, means no player was requested. The code then falls back
    // to the active player's identifier.
    if (playerNumber != string.Empty)
    {
      int desiredPlayer = PlayersInfo.GetPlayerNumber(playerNumber);
      m_carouselScript.SetInitialPosition(desiredPlayer);
    }
    else
    {
      playerNumber = Court.GetActivePlayer();
      m_carouselScript.SetInitialPosition(PlayersInfo.GetPlayerNumber(playerNumber));
    }

    }
  //****************************************************************************************************
  public void MessageSentBySlider(string message)
  {
    SendMessageDirectToMenuManager(message);

  }
  //****************************************************************************************************

}
