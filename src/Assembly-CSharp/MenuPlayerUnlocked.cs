/*
 * Sets up the legacy unlocked-player menu for one player, choosing the picture and name textures
 * by playerName. After the layout it moves the picture and centres the name image by scaling
 * between screen pixels and the base resolution. It then marks the player active in Court and runs
 * the achievement check.
 */
using UnityEngine;

public class MenuPlayerUnlocked : BaseMenu
{
	public void Init(string _name, InputInterface touchManager, MenuManager menuManager, string playerName)
	{
		//Free texture no longer necessary
		TextureLibrary.FreeTextures();

		Init("UI/Textures/BG/BGdesbloqueadoX", touchManager, menuManager);
		gameObject.name = "MenuJugadorDesbloqueado";

		AddButtonOneImage(new Vector2(25, 27), "ATRAS#" + playerName, "UI/Textures/Botones/btnVolver");


		AddTextParagraph(new Rect(131, 70, 377, 43), LocalizationManager.GetTextById(44), "Title", TextAlignment.Center, true);

		AddDecorativeElement(new Vector2(0, 243), "PlayerImage", "UI/Textures/Players/" + playerName, string.Empty,
    			BaseMenu.DecorativeElements.Static, 0);
		// Pins the picture's GUI_ object to x = 0 after it is added, keeping its y and z.
		Vector3 temp = transform.Find("GUI_PlayerImage").transform.position;
		temp.x = 0f;
		transform.Find("GUI_PlayerImage").transform.position = temp;

		AddTextParagraph(new Rect(218, 448, 422, 105), LocalizationManager.GetTextById(114), "IconoRecordsText", TextAlignment.Center, true, Color.white,
                                     TextElement.FontSize.Big);
		AddTextParagraph(new Rect(210, 498, 422, 105), LocalizationManager.GetTextById(113), "IconoRecordsText", TextAlignment.Center, true, Color.white,
                                     TextElement.FontSize.Big);

		AddDecorativeElement(new Vector2(260,545), "PlayerNameImage", "UI/Textures/Names/" + playerName + "Name", string.Empty,
    			DecorativeElements.Static, 0);
		transform.Find("GUI_PlayerImage").transform.Find("MainTexture").transform.position = new Vector3(0, 0, 1);

		GameObject PlayerNameImageMainTexture = transform.Find("GUI_PlayerNameImage").transform.Find("MainTexture").gameObject;
		GUITexture guiPlayerNameImageMainTexture = PlayerNameImageMainTexture.GetComponent<GUITexture>();
		// Converts the name image width from real pixels to base-resolution units, centres it in a
		// 336-unit span, then converts the left offset back to pixels. For example, with
		// Screen.width 1280, base width 640 and inset width 400, realWidth is 200, centerX is
		// (336-200)/2 = 68, and the result is 136 pixels.
		float realWidth = guiPlayerNameImageMainTexture.pixelInset.width/Screen.width*Blackboard.BaseScreenRes.x;
		float centerX = (336 - realWidth)/2;
		centerX = centerX / Blackboard.BaseScreenRes.x*Screen.width;
		Rect newInset = guiPlayerNameImageMainTexture.pixelInset;
		newInset.x = centerX;
        guiPlayerNameImageMainTexture.pixelInset = newInset;

		Court.SetActivePlayer(playerName);
        GameConfig.CheckIfAchievementsUnlocked();
		
	}
}
