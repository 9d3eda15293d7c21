/*
 * Builds the exit-confirmation screen on BaseMenu and turns its button presses into menu-state
 * changes. Init must run before Update, and it passes the touch and menu managers to base.Init. It
 * then adds the logo, the popup, a close button, and two small buttons with localized yes and no
 * labels. Each frame, Update asks CheckInput for a command and ignores "none". It sends "NO" on as
 * "BACK" and passes any other command to the menu manager unchanged.
 */
using UnityEngine;

public class MenuConfirmarSalir : BaseMenu
{

	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuConfirmaSalir";

		AddDecorativeElement(new Vector2(137,157), "Logo", "UI/Textures/Varios/logo");
		AddTextParagraph(new Rect(131,70,377,43), 128, "Title", TextAlignment.Center);
		AddDecorativeElement(new Vector2(71,387), "POPUP", "UI/Textures/Varios/pop-up");
		(transform.Find("GUI_POPUP").GetComponent<GuiElement>()).AdaptImageRatio();
		AddButtonOneImage(new Vector2(475,423), "BACK", "UI/Textures/Botones/btnCerrar");

		AddButtonOneImage(new Vector2(170,493), "EXIT", "UI/Textures/Botones/Btn_peqX");
		// The label is raised by half the button's ratio offset so it stays on the resized button.
		// For example, an offset y of 20 puts it at 546 instead of 556.
		Vector2 _yesOffSet = (transform.Find("GUI_EXIT").GetComponent<GuiElement>().GetRatioOffset());
		_yesOffSet.y /= 2;
		AddTextParagraph(new Rect(205, 556 - _yesOffSet.y, 202, 36), LocalizationManager.GetTextById(129), "TextoSi", TextAlignment.Center, true, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);

		AddButtonOneImage(new Vector2(170,649), "NO", "UI/Textures/Botones/Btn_peqX");
		Vector2 _noOffSet = (transform.Find("GUI_NO").GetComponent<GuiElement>().GetRatioOffset());
		_noOffSet.y /= 2;
		AddTextParagraph(new Rect(210, 712 - _noOffSet.y, 202, 36), LocalizationManager.GetTextById(130), "TextoNo", TextAlignment.Center, true, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);

		// Seteo el layer del menu despues de que se inicializan los elementos
		(gameObject.transform.Find("GUI_POPUP").gameObject.transform.Find("MainTexture").GetComponent<GUITexture>()).transform.position = new Vector3(0, 0, 1f);
		(gameObject.transform.Find("GUI_Logo").gameObject.transform.Find("MainTexture").GetComponent<GUITexture>()).transform.position = new Vector3(0, 0, 1f);
	}

	protected override void Update()
	{
		string _comando = this.CheckInput(m_touchManager.GetCurrentPosition(), m_touchManager.GetGestureType());
		switch (_comando)
		{
			case "none":
				break;

			case "NO":
				m_menuManager.ChangeState("BACK");
				break;

			default:
				m_menuManager.ChangeState(_comando);
				break;
		}
	}
}
