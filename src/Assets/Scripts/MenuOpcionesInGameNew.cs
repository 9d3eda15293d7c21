/*
 * Builds the pause menu on BaseScreen. It has a back button that resumes play, plus three buttons
 * that each log an analytics event and then switch to the quit-confirmation, language or sound
 * screen. Icons and labels are parented to their button, so their positions are relative to it.
 * Start ends by refreshing the banner and logging a GamePaused event.
 */
using UnityEngine;


public class MenuOpcionesInGameNew : BaseScreen
{

	//Methods
	//****************************************************************************************************
	// Use this for initialization
	void Start()
	{
		TextureLibrary.FreeTextures();
		
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, -10f));
		addElement("Logo", "UI/Textures/Varios/logo", new Vector3(0.5f, 0.71f, -8f));

		// The element named "Salir" resumes play: it hides the banner, removes this screen and
		// hands control back to the game.
		addElement("Salir", "UI/Textures/Botones/btnVolver", new Vector3(0.1f, 0.92f, -8f)).AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
            Banner.instance.Hide();
            RootControl.removeScreen();
			Root.instance.setGame();
            
		};

		// The variable Salir holds the element named "Atras", which opens the quit confirmation
		// rather than returning to the game.
		GameObject Salir = addElement("Atras", "UI/Textures/Botones/BtnX", new Vector3(0.5f, 0.5f, -8f));
		Salir.AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
            AnalyticServicesManager.Instance.GameEvent("MenuPausa_QuitGameBtn");
            RootControl.changeScreen("MenuConfirmaSalirNew");
		};

		// Offsets are relative to the parent button: the icon sits left of centre and the label
		// sits slightly above it.
		addElement("IconoSalir", "UI/Textures/Iconos/volverjuego", new Vector3(-0.36f, 0.02f, -1f), Anchor.center, Salir.transform);
		addText("TextSalir", LocalizationManager.GetTextById(133), new Rect(0f, 0.12f, 0.506f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, Salir.transform);

		GameObject Idioma = addElement("Idioma", "UI/Textures/Botones/BtnX", new Vector3(0.5f, 0.34f, -8f));
		Idioma.AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
            AnalyticServicesManager.Instance.GameEvent("MenuPausa_ChangeLanguageBtn");
			RootControl.changeScreen("MenuIdiomasNew");
		};

		addElement("IconoIdioma", "UI/Textures/Iconos/IcoIdioma", new Vector3(-0.36f, 0.02f, -1f), Anchor.center, Idioma.transform);
		addText("TextIdioma", LocalizationManager.GetTextById(10), new Rect(0f, 0.12f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, Idioma.transform);

		GameObject Sonido = addElement("Sonido", "UI/Textures/Botones/BtnX", new Vector3(0.5f, 0.18f, -8f));
		Sonido.AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
            AnalyticServicesManager.Instance.GameEvent("MenuPausa_ChangeSoundBtn");
			RootControl.changeScreen("MenuSonidoNew");
		};

		addElement("IconoSonido", "UI/Textures/Iconos/IcoSonido", new Vector3(-0.36f, 0.02f, -1f), Anchor.center, Sonido.transform);
		addText("TextSonido", LocalizationManager.GetTextById(32), new Rect(0f, 0.12f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, Sonido.transform);
		
		addText("Title", LocalizationManager.GetTextById(118), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center, true);

        // Refreshes the banner that the back button hides when play resumes.
        Banner.instance.Refresh();
        AnalyticServicesManager.Instance.GameEvent("GamePaused");
    }
}
