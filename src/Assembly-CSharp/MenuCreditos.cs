/*
 * Builds the credits screen: cached textures are freed before base.Init loads its background, then
 * a back button, the logo and a title image are added; no Update is overridden here.
 */
using UnityEngine;

public class MenuCreditos : BaseMenu
{

	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		//Free texture no longer necessary
		TextureLibrary.FreeTextures();

		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuCreditos";

		AddButtonOneImage(new Vector2(25, 27), "ATRAS", "UI/Textures/Botones/btnVolver");
		AddDecorativeElement(new Vector2(137, 157), "Logo", "UI/Textures/Varios/logo");
		AddDecorativeElement(new Vector2(288, 60), "Title", "UI/Textures/Botones/btnCreditos");
	}
}
