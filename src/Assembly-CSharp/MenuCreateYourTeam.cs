/*
 * Builds a BaseMenu screen after freeing library textures: a background, a banner whose texture
 * depends on the language, a localized centred paragraph and one button with the action SIGUIENTE.
 */
using UnityEngine;

public class MenuCreateYourTeam : BaseMenu
{

	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		//Free texture no longer necessary
		TextureLibrary.FreeTextures();

		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuCreateYourTeam";

		// Language 1 takes the Eng banner, and any other value, including unknown ones, gets Spa.
		if(GameConfig.GetLanguage() == 1)
			AddDecorativeElement(new Vector2(58, 192), "Banner", "UI/Textures/Varios/InfoPlayersEng");
		else
			AddDecorativeElement(new Vector2(58, 192), "Banner", "UI/Textures/Varios/InfoPlayersSpa");

		AddTextParagraph(new Rect(60, 620, 520, 150), LocalizationManager.GetTextById(132), "CreateYourTeamText", TextAlignment.Center, true);
		AddButtonOneImage(new Vector2(503, 25), "SIGUIENTE", "UI/Textures/Botones/btnSiguiente");
	}
}
