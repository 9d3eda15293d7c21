/*
 * Builds a yes/no popup. Atras, No and m_backButtonScreen all return to MenuOpcionesInGameNew,
 * while Si hides Banner.instance, sets Time.timeScale back to 1 and ends the game through
 * Court.EndMenuGame.
 */
using UnityEngine;

public class MenuConfirmaSalirNew : BaseScreen
{
	private void Start()
	{
		m_backButtonScreen = "MenuOpcionesInGameNew";
		TextureLibrary.FreeTextures();
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, -10f), Anchor.center, null, true);
		addElement("Logo", "UI/Textures/Varios/logo", new Vector3(0.5f, 0.71f, -8f), Anchor.center);
		addElement("Popup", "UI/Textures/Varios/pop-up", new Vector3(0.5f, 0.35f, -9f), Anchor.center);
		addElement("Atras", "UI/Textures/Botones/btnCerrar", new Vector3(0.8f, 0.52f, -8f), Anchor.center).AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			RootControl.changeScreen("MenuOpcionesInGameNew");
		};

		// SI
		GameObject element = addElement("Si", "UI/Textures/Botones/Btn_peqX", new Vector3(0.5f, 0.41f, -8f), Anchor.center);
		element.AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			Banner.instance.Hide();
			// Time.timeScale is global and outlives scene changes, so it is restored to normal
			// speed before the game ends.
			Time.timeScale = 1.0f;
			Court.EndMenuGame();
		};
		addText("TextSi", LocalizationManager.GetTextById(129), new Rect(0f, 0.06f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, element.transform);

		// NO
		element = addElement("No", "UI/Textures/Botones/Btn_peqX", new Vector3(0.5f, 0.25f, -8f), Anchor.center);
		element.AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			RootControl.changeScreen("MenuOpcionesInGameNew");
		};
		addText("TextNo", LocalizationManager.GetTextById(130), new Rect(0f, 0.06f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, element.transform);

		addText("Title", LocalizationManager.GetTextById(128), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center, true);
	}
}
