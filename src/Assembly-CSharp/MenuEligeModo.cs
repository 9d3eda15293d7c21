/*
 * Builds a BaseMenu screen with a back button, logo, title and two BtnX buttons with the actions
 * CHALLENGE and SURVIVAL. Each button gets a localized label placed just below its top, and each
 * label's y is pulled up by half the vertical ratio offset that its button's GuiElement reports.
 */
using UnityEngine;

public class MenuEligeModo : BaseMenu
{

	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		//Free texture no longer necessary
		TextureLibrary.FreeTextures();

		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuEligeModo";

		AddButtonOneImage(new Vector2(25, 27), "ATRAS", "UI/Textures/Botones/btnVolver");
		AddDecorativeElement(new Vector2(137, 157), "Logo", "UI/Textures/Varios/logo");
		AddTextParagraph(new Rect(131, 70, 377, 43), LocalizationManager.GetTextById(24), "Title", TextAlignment.Center, true);

		//Challenge
		AddButtonOneImage(new Vector2(75, 396), "CHALLENGE", "UI/Textures/Botones/BtnX");
		// Finds the button just added through its child name GUI_CHALLENGE. If no such child
		// exists, Find returns null and the GetComponent call throws.
		Vector2 ratioOffset = transform.Find("GUI_CHALLENGE").GetComponent<GuiElement>().GetRatioOffset();
		ratioOffset.y /= 2;
		// Example: an offset y of 20 is halved to 10, which moves the label from 463 to 453.
		AddTextParagraph(new Rect(146, 463 - ratioOffset.y, 360, 45), LocalizationManager.GetTextById(57), "ChallengeText", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);

		//Survival
		AddButtonOneImage(new Vector2(75, 551), "SURVIVAL", "UI/Textures/Botones/BtnX");
		ratioOffset = transform.Find("GUI_SURVIVAL").GetComponent<GuiElement>().GetRatioOffset();
		ratioOffset.y /= 2;
		AddTextParagraph(new Rect(146, 617 - ratioOffset.y, 360, 45), LocalizationManager.GetTextById(58), "SurvivalText", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);

		gameObject.transform.Find("GUI_Logo").gameObject.transform.Find("MainTexture").GetComponent<GUITexture>().transform.position = new Vector3(0, 0, 1);
	}
}
