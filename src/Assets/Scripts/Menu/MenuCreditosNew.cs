/*
 * Builds a screen with background, logo and title images and one back button. Both the Atras
 * button and m_backButtonScreen name MenuOpcionesNew, so keep them in step.
 */
using UnityEngine;

public class MenuCreditosNew : BaseScreen
{
	private void Start()
	{
		m_backButtonScreen = "MenuOpcionesNew";

		TextureLibrary.FreeTextures();

		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f,0.5f, -10), Anchor.center);
		addElement("Logo", "UI/Textures/Varios/logo", new Vector3(0.5f,0.71f,-8), Anchor.center);
		addElement("Title", "UI/Textures/Botones/btnCreditos", new Vector3(0.5f,0.92f,-8), Anchor.center);

		addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f,0.92f,-8), Anchor.center).AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			RootControl.changeScreen("MenuOpcionesNew");
		};
	}
}
