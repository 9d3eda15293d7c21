/*
 * Builds the older language menu on BaseMenu and turns touch commands into a language change or a
 * menu state change. Init places the background, logo, title, popup, close button and two language
 * buttons, each named by the command string that CheckInput later returns. Each button's label is
 * placed after reading that button's ratio offset. Update polls the touch manager every frame and
 * uses the touch and menu managers that were passed to Init.
 */
using System;
using UnityEngine;

//////////////////////////////////////////////////////////////////////////////////////////////
//
// This menu contains all the necessary methods to customize the MenuIdiomas view behaviour.
// 
//////////////////////////////////////////////////////////////////////////////////////////////

public class MenuIdiomas : BaseMenu
{
	////////////////////////////
	// Unity Callbacks.
	////////////////////////////
    /// <summary>
    /// Inherited Init method.
    /// </summary>
	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuIdiomas";

		AddDecorativeElement(new Vector2(137,157), "Logo", "UI/Textures/Varios/logo");		
		AddTextParagraph(new Rect(131,70,377,43), 10, "Title", TextAlignment.Center);
		AddDecorativeElement(new Vector2(71,387), "POPUP", "UI/Textures/Varios/pop-up");				
		(transform.Find("GUI_POPUP").GetComponent<GuiElement>()).AdaptImageRatio();
		AddButtonOneImage(new Vector2(475,423), "ATRAS", "UI/Textures/Botones/btnCerrar");
		AddButtonOneImage(new Vector2(170,493), "INGLES", "UI/Textures/Botones/Btn_peqX");

		// Half of the button's vertical ratio offset is subtracted from the label's y. For
		// example, an offset y of 20 becomes 10 and moves the text from 556 to 546.
		Vector2 _englishOffSet = (transform.Find("GUI_INGLES").GetComponent<GuiElement>().GetRatioOffset());
		_englishOffSet.y /= 2;
        AddTextParagraph(new Rect(205, 556 - _englishOffSet.y , 202, 36), LocalizationManager.GetTextById(33), "TextoIngles", TextAlignment.Center, true, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
				
		AddButtonOneImage(new Vector2(170,649), "ESPAÑOL", "UI/Textures/Botones/Btn_peqX");
		// The Spanish button gets the same halving, applied to its label's base y of 712.
		Vector2 _spanishOffSet = (transform.Find("GUI_ESPAÑOL").GetComponent<GuiElement>().GetRatioOffset());
		_spanishOffSet.y /= 2;
		AddTextParagraph(new Rect(210, 712 - _spanishOffSet.y, 202, 36), LocalizationManager.GetTextById(34), "TextoSpa", TextAlignment.Center, true, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
		
		// Seteo el layer del menu despues de que se inicializan los elementos
        (gameObject.transform.Find("GUI_POPUP").gameObject.transform.Find("MainTexture").GetComponent<GUITexture>()).transform.position = new Vector3(0, 0, 1f);
        (gameObject.transform.Find("GUI_Logo").gameObject.transform.Find("MainTexture").GetComponent<GUITexture>()).transform.position = new Vector3(0, 0, 1f);
	}

    protected override void Update()
    {
        // The current touch position and gesture are turned into a command string, and "none"
        // means nothing is to be done this frame.
        String _comando = this.CheckInput(m_touchManager.GetCurrentPosition(), m_touchManager.GetGestureType());
        switch (_comando)
        {
            case "none":
                break;

            case "INGLES":
                // After the language is set, the manager is always asked for the ATRAS state, so
                // either language button also leaves the menu.
                LocalizationManager.SetLanguage(SystemLanguage.English);
                m_menuManager.ChangeState("ATRAS");
                break;

            case "ESPAÑOL":
                LocalizationManager.SetLanguage(SystemLanguage.Spanish);
                m_menuManager.ChangeState("ATRAS");
                break;

            default:
                // Any other command, including ATRAS from the close button, is passed to the menu
                // manager as the next state's name.
                m_menuManager.ChangeState(_comando);
                break;
        }
    }
}
