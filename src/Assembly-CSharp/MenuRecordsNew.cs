/*
 * Builds the newer records screen at start: a background, logo and title, a back button to
 * MenuInicioNew, and one highscores button that logs an analytics event and opens
 * MenuHighScoresNew.
 */
using UnityEngine;

public class MenuRecordsNew : BaseScreen
{
	private void Start()
	{
		// Kept equal to the screen the Atras handler opens.
		m_backButtonScreen = "MenuInicioNew";

		//Free texture no longer necessary
		TextureLibrary.FreeTextures();

		//BG
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f,0.5f, -10), Anchor.center);

		//////////////GUI///////////////

		//LOGO
		addElement("Logo", "UI/Textures/Varios/logo", new Vector3(0.5f,0.71f,-8), Anchor.center);

		// ATRAS
		GameObject go = addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f,0.92f,-8), Anchor.center);
		ButtonControl bc = go.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			RootControl.changeScreen("MenuInicioNew");
		};

		// HIGHSCORES
		GameObject element = addElement("Records", "UI/Textures/Botones/BtnX", new Vector3(0.5f,0.507f,-8), Anchor.center);
		bc = element.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuRecords_HighScoresBtn");
			RootControl.changeScreen("MenuHighScoresNew");
		};
		// The icon and label are passed the button's transform, laid out with the same offsets and
		// Rect as the option screen's buttons.
		addElement("IconoRecords", "UI/Textures/Iconos/IcoRecords", new Vector3(-0.36f,0.02f,-1), Anchor.center, element.transform);
		addText("TextRecords", LocalizationManager.GetTextById(68), new Rect(0,0.12f,0.406f,0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, element.transform);

		//Title
		addText("Title", LocalizationManager.GetTextById(115), new Rect(0.5f,0.935f,0.52f,0.0447f), TextAlignment.Center, true);
	}
}
