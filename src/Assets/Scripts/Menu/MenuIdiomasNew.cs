/*
 * Builds the newer language screen from BaseScreen elements placed at screen fractions and
 * attaches a click handler to each button. The close button and both language buttons all move to
 * an options screen chosen from Root.instance.appState. Before moving, the language buttons log an
 * analytics event and set the language. Each label is created with its button's transform as the
 * last argument.
 */
using UnityEngine;

public class MenuIdiomasNew : BaseScreen
{
	void Start()
	{
		m_backButtonScreen = "MenuOpcionesNew";

		TextureLibrary.FreeTextures();

		// POSITIONS: These are given in procentuals form were the X:0.5 and Y:0.5 are the center of the screen.
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, -10f), Anchor.center, null, true);
		// The z values group the layers: -10 for the background, -9 for the popup, and -8 for the
		// logo and buttons.
		addElement("Logo", "UI/Textures/Varios/logo", new Vector3(0.5f, 0.71f, -8f), Anchor.center, null, false);
		addElement("Popup", "UI/Textures/Varios/pop-up", new Vector3(0.5f, 0.35f, -9f), Anchor.center, null, false);
		addElement("Atras", "UI/Textures/Botones/btnCerrar", new Vector3(0.8f, 0.52f, -8f), Anchor.center, null, false).AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			Debug.Log("----------------------> GAMESTATE: " + Root.instance.appState);
			// Close tests for MenusInGame while the language buttons test for Menus. Any third
			// state therefore sends close to MenuOpcionesNew but a language choice to
			// MenuOpcionesInGameNew.
			if(Root.instance.appState==Root.ApplicationState.MenusInGame)
			{
				RootControl.changeScreen("MenuOpcionesInGameNew");
			}
			else
			{
				RootControl.changeScreen("MenuOpcionesNew");
			}
		};  

		GameObject _englishButton = addElement("Ingles", "UI/Textures/Botones/Btn_peqX", new Vector3(0.5f, 0.41f, -8f), Anchor.center, null, false);
		_englishButton.AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuIdioma_English");

			LocalizationManager.SetLanguage(SystemLanguage.English);
			// Only the Menus state returns to MenuOpcionesNew. Every other state goes to
			// MenuOpcionesInGameNew.
			if(Root.instance.appState == Root.ApplicationState.Menus)
			{
				RootControl.changeScreen("MenuOpcionesNew");
			}
			else
			{
				RootControl.changeScreen("MenuOpcionesInGameNew");
			}
		};  
		// This label's rectangle is given with the English button's transform as its parent
		// argument, not in whole-screen fractions.
		addText("TextIngles", LocalizationManager.GetTextById(33), new Rect(0f, 0.06f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, _englishButton.transform);

		GameObject _spanishButton = addElement("Espanol", "UI/Textures/Botones/Btn_peqX", new Vector3(0.5f, 0.25f, -8f), Anchor.center, null, false);
		_spanishButton.AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuIdioma_Spanish");

			LocalizationManager.SetLanguage(SystemLanguage.Spanish);
			if(Root.instance.appState == Root.ApplicationState.Menus)
			{
				RootControl.changeScreen("MenuOpcionesNew");
			}
			else
			{
				RootControl.changeScreen("MenuOpcionesInGameNew");
			}
		};  
		// This rectangle is identical to the English label's and is given the Spanish button's
		// transform instead.
		addText("TextEspanol", LocalizationManager.GetTextById(34), new Rect(0f, 0.06f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, _spanishButton.transform);

		// The title gets no parent transform, so its rectangle is in whole-screen fractions like
		// the elements above.
		addText("Title", LocalizationManager.GetTextById(10), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center);
	}
}
