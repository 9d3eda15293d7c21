/*
 * Builds the options screen when it starts. It frees cached textures, then lays out a background,
 * logo, back button, title and three labelled buttons. Each button gets a handler that switches
 * screens through RootControl. The help, language and sound handlers log an analytics event before
 * they change screen.
 */
using UnityEngine;

public class MenuOpcionesNew : BaseScreen
{
	private void Start()
	{
		// Names the same screen the Atras handler opens, so the stored back target and the button
		// agree; change both together.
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
		// The handler ignores its parameter, and unlike the other buttons this one changes screen
		// without sending an analytics event.
		ButtonControl bc = go.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			RootControl.changeScreen("MenuInicioNew");
		};

		// CREDITOS
		go = addElement("Creditos", "UI/Textures/Botones/btnCreditos", new Vector3(0.9f,0.92f,-8), Anchor.center);
		bc = go.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuOpciones_CreditsBtn");
			RootControl.changeScreen("MenuCreditosNew");
		};

		// AYUDA
		GameObject element = addElement("Ayuda", "UI/Textures/Botones/BtnX", new Vector3(0.5f,0.5f,-8), Anchor.center);
		bc = element.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			// The analytics event is sent first and the screen change second; the language and
			// sound handlers keep the same order.
			AnalyticServicesManager.Instance.GameEvent("MenuOpciones_HelpBtn");
			RootControl.changeScreen("MenuAyudaNew");
		};
		addElement("IconoAyuda", "UI/Textures/Iconos/IcoAyuda", new Vector3(-0.36f,0.02f,-1), Anchor.center, element.transform);
		addText("TextAyuda", LocalizationManager.GetTextById(9), new Rect(0,0.12f,0.406f,0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, element.transform);

		// IDIOMA
		element = addElement("Idioma", "UI/Textures/Botones/BtnX", new Vector3(0.5f,0.34f,-8), Anchor.center);
		bc = element.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuOpciones_ChangeLanguageBtn");
			RootControl.changeScreen("MenuIdiomasNew");
		};
		addElement("IconoIdioma", "UI/Textures/Iconos/IcoIdioma", new Vector3(-0.36f,0.02f,-1), Anchor.center, element.transform);
		addText("TextIdioma", LocalizationManager.GetTextById(10), new Rect(0,0.12f,0.406f,0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, element.transform);

		// SONIDO
		element = addElement("Sonido", "UI/Textures/Botones/BtnX", new Vector3(0.5f,0.18f,-8), Anchor.center);
		bc = element.AddComponent<ButtonControl>();
		bc.OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuOpciones_ChangeSoundBtn");
			RootControl.changeScreen("MenuSonidoNew");
		};
		addElement("IconoSonido", "UI/Textures/Iconos/IcoSonido", new Vector3(-0.36f,0.02f,-1), Anchor.center, element.transform);
		addText("TextSonido", LocalizationManager.GetTextById(32), new Rect(0,0.12f,0.406f,0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, element.transform);

		//Title
		addText("Title", LocalizationManager.GetTextById(43), new Rect(0.5f,0.935f,0.52f,0.0447f), TextAlignment.Center, true);
	}
}
