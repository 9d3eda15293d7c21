/*
 * Builds a mode menu with a background, logo, title, back button and three BtnX buttons. Each mode
 * button first records its Game.GameMode with Court.SetGameMode and then changes screen: Challenge
 * and Survival go to MenuSeleccionJugadorNew, and Valbeza goes to MenuLoginValbeza. Icons and
 * labels receive their button's transform as the last argument, so they belong to it.
 */
using UnityEngine;

public class MenuEligeModoNew : BaseScreen
{
	private void Start()
	{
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

		// CHALLENGE
		GameObject element = addElement("Challenge", "UI/Textures/Botones/BtnX", new Vector3(0.5f,0.5f,-8), Anchor.center);
		bc = element.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			// The mode is stored before changeScreen is called, so it is already set whatever the
			// next screen reads on start.
			Court.SetGameMode(Game.GameMode.Challenge);
			RootControl.changeScreen("MenuSeleccionJugadorNew");
		};
		// With the button passed as parent, x -0.36 sets the icon left of the button's centre.
		addElement("IconoChallenge", "UI/Textures/Logos/3PShotDuelLogo", new Vector3(-0.36f,0.02f,-1), Anchor.center, element.transform);
		addText("TextChallenge", LocalizationManager.GetTextById(52), new Rect(0,0.12f,0.406f,0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, element.transform);

		// SURVIVAL
		element = addElement("Survival", "UI/Textures/Botones/BtnX", new Vector3(0.5f,0.34f,-8), Anchor.center);
		bc = element.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			Court.SetGameMode(Game.GameMode.Survival);
			RootControl.changeScreen("MenuSeleccionJugadorNew");
		};
		addElement("IconoSurvival", "UI/Textures/Logos/SurvivalChallengeLogo", new Vector3(-0.36f,0.02f,-1), Anchor.center, element.transform);
		addText("TextSurvival", LocalizationManager.GetTextById(54), new Rect(0,0.12f,0.406f,0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, element.transform);

		// VALBEZA
		element = addElement("Valbeza", "UI/Textures/Botones/BtnX", new Vector3(0.5f,0.18f,-8), Anchor.center);
		bc = element.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			Court.SetGameMode(Game.GameMode.Valbeza);
			RootControl.changeScreen("MenuLoginValbeza");
		};
		// Valbeza gets a centred icon and no label, unlike Challenge and Survival.
		addElement("IconoValbeza", "UI/Textures/Logos/EspacioValbezaLogo", new Vector3(0,0.02f,-1), Anchor.center, element.transform);

		//Title
		addText("Title", LocalizationManager.GetTextById(24), new Rect(0.5f,0.935f,0.52f,0.0447f), TextAlignment.Center, true);
	}
}
