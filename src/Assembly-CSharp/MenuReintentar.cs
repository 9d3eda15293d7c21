/*
 * Builds the legacy retry menu. After freeing textures and initialising the base menu, it adds a
 * MENU button, a logo, a title and three BtnX buttons (retry, players, ranking), each with an icon
 * and a text over it. Icon and text positions are corrected by the button's ratio offset, which is
 * read back from its GuiElement, so each button must be created before its decorations.
 */
using UnityEngine;

public class MenuReintentar : BaseMenu
{

	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		//Free texture no longer necessary
		TextureLibrary.FreeTextures();

		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuReintentar";



		AddButtonOneImage(new Vector2(502, 27), "MENU", "UI/Textures/Botones/btnSalir");

		ShowLogoOrBanner();
		
		AddTextParagraph(new Rect(131, 70, 377, 43), LocalizationManager.GetTextById(124), "Title", TextAlignment.Center, false, Color.white, TextElement.FontSize.Big);

		//Reintentar
		AddButtonOneImage(new Vector2(75, 396), "REINTENTAR", "UI/Textures/Botones/BtnX");
		// Reads the offset of the button just created and halves its y. The icon moves by the full
		// x and half the y, and the text by half the y only. For an offset of (10, 40), y becomes
		// 20, the icon lands at (135, 417) and the text top at 443.
		Vector2 ratioOffset = transform.Find("GUI_REINTENTAR").GetComponent<GuiElement>().GetRatioOffset();
		ratioOffset.y /= 2;
		AddDecorativeElement(new Vector2(125+ratioOffset.x,437-ratioOffset.y), "IconoReintentar", "UI/Textures/Iconos/IcoReplay", string.Empty,
				DecorativeElements.Static, 0);
		AddTextParagraph(new Rect(200, 463-ratioOffset.y, 260, 45), LocalizationManager.GetTextById(6), "IconoReintentarText", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);

		//Jugadores
		AddButtonOneImage(new Vector2(75, 551), "JUGADORES", "UI/Textures/Botones/BtnX");
		ratioOffset = transform.Find("GUI_JUGADORES").GetComponent<GuiElement>().GetRatioOffset();
		ratioOffset.y /= 2;
		AddDecorativeElement(new Vector2(118+ratioOffset.x,587-ratioOffset.y), "IconoCambiarJugador", "UI/Textures/Iconos/IcoChangePlayer", string.Empty,
				DecorativeElements.Static, 0);
		AddTextParagraph(new Rect(148, 617-ratioOffset.y, 400, 45), LocalizationManager.GetTextById(90), "CambiarJugadorText", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);

		//Ranking
		AddButtonOneImage(new Vector2(75, 705), "RANKING", "UI/Textures/Botones/BtnX");
		ratioOffset = transform.Find("GUI_RANKING").GetComponent<GuiElement>().GetRatioOffset();
		ratioOffset.y /= 2;
		AddDecorativeElement(new Vector2(124+ratioOffset.x, 750-ratioOffset.y), "IconoPuntuaciones", "UI/Textures/Iconos/IcoScores", string.Empty,
				DecorativeElements.Static, 0);
		AddTextParagraph(new Rect(200, 773-ratioOffset.y, 260, 75), LocalizationManager.GetTextById(3), "IconoPuntuacionesText", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
		
		// Moves the logo's MainTexture to (0,0,1) only when a GUI_Logo child exists.
		if(gameObject.transform.Find("GUI_Logo"))
			gameObject.transform.Find("GUI_Logo").gameObject.transform.Find("MainTexture").GetComponent<GUITexture>().transform.position = new Vector3(0, 0, 1);
	}

	/// <summary>
	/// Adds the logo through ShowLogo; the GUI_Logo lookup at the end of Init depends on that
	/// element.
	/// </summary>
	void ShowLogoOrBanner()
	{
		int random = Random.Range(1, 2);
		ShowLogo();
	}

	void ShowLogo()
	{
		AddDecorativeElement(new Vector2(137, 157), "Logo", "UI/Textures/Varios/logo", string.Empty,
    			BaseMenu.DecorativeElements.Static, 0);
	}

	void ShowBanner()
	{
		// Language value 1 selects the InfoPlayersEng texture; any other value selects
		// InfoPlayersSpa at the same position.
		if(GameConfig.GetLanguage() == 1)
			AddDecorativeElement(new Vector2(58, 192), "Banner", "UI/Textures/Varios/InfoPlayersEng", string.Empty,
				DecorativeElements.Static, 0);
		else
			AddDecorativeElement(new Vector2(58, 192), "Banner", "UI/Textures/Varios/InfoPlayersSpa", string.Empty,
				DecorativeElements.Static, 0);
	}
}
