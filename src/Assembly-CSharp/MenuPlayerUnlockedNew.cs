/*
 * Shows the newer unlocked-player screen. It builds the picture and name texture paths from the
 * static MenuMostrarJugadoresNew.m_lastName, so that field must hold the player's name before this
 * screen starts. It lays out texts and a back button to the player list, logs an analytics event
 * with the name, then runs the achievement check.
 */
using UnityEngine;

public class MenuPlayerUnlockedNew : BaseScreen
{
	private void Start()
	{
		m_backButtonScreen = "MenuMostrarJugadoresNew";

		//Free texture no longer necessary
		TextureLibrary.FreeTextures();

		//BG
		addElement("Background", "UI/Textures/BG/BGdesbloqueadoX", new Vector3(0.5f, 0.5f, -10), Anchor.center);

		//////////////GUI///////////////

		// ATRAS
		GameObject go = addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f,0.92f,-8), Anchor.center);
		ButtonControl bc = go.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			RootControl.changeScreen("MenuMostrarJugadoresNew");
		};

		// TEXTO
		addText("Text1", LocalizationManager.GetTextById(114), new Rect(0.66f,0.53f,0.52f,0.0447f), TextAlignment.Center, true, Color.white, TextElement.FontSize.Big);
		// Placed 0.04 below Text1 (0.53 to 0.49) in the same column at x 0.66.
		addText("Text2", LocalizationManager.GetTextById(113), new Rect(0.66f,0.49f,0.52f,0.0447f), TextAlignment.Center, true, Color.white, TextElement.FontSize.Big);

		// NAME
		addElement("PlayerName", "UI/Textures/Names/"+MenuMostrarJugadoresNew.m_lastName+"Name", new Vector3(0.65f,0.42f,-8), Anchor.center);

		// JUGADOR
		addElement("PlayerImage", "UI/Textures/Players/"+MenuMostrarJugadoresNew.m_lastName, new Vector3(0,0.48f,-8), Anchor.left);

		//Title
		addText("Title", LocalizationManager.GetTextById(44), new Rect(0.5f,0.935f,0.52f,0.0447f), TextAlignment.Center, true);

		AnalyticServicesManager.Instance.GameEvent("MenuPlayerUnlocked " + MenuMostrarJugadoresNew.m_lastName);

        GameConfig.CheckIfAchievementsUnlocked();
	}
}
