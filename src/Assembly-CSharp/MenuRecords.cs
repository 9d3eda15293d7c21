/*
 * Initialises the legacy records menu: it frees textures, sets up the base menu with the bgX
 * background, and adds only a back button and the title.
 */
using UnityEngine;

public class MenuRecords : BaseMenu
{

	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		//Free texture no longer necessary
		TextureLibrary.FreeTextures();

		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuRecords";

		AddButtonOneImage(new Vector2(25, 27), "ATRAS", "UI/Textures/Botones/btnVolver");
		AddTextParagraph(new Rect(131, 70, 377, 43), LocalizationManager.GetTextById(115), "Title", TextAlignment.Center, true);
	}
}
