/*
 * Builds the newer main screen from BaseScreen elements placed at screen fractions. Each button
 * gets a handler that logs an analytics event and then opens a web page, changes screen or toggles
 * sound. Start also sets up the app-review prompt, prepares an interstitial ad and refreshes the
 * banner. Update only quits the app on Android while the Escape key is down.
 */
using UnityEngine;

public class MenuInicioNew : BaseScreen
{
    void Start()
    {
        // The firstTimeRate preference is 0 only until this block sets it to 1, so the review
        // reset runs once while that stored flag is unset.
        if (PlayerPrefs.GetInt("firstTimeRate", 0) == 0)
        {
            PlayerPrefs.SetInt("firstTimeRate", 1);
            EtceteraAndroid.resetAskForReview();
        }

        Debug.Log("===========> ID " + SystemInfo.deviceUniqueIdentifier);

		TextureLibrary.FreeTextures(); //hacemos esto para no consumir memoria cuando estamos en el menú (las texturas ya estan en RAM)

        // POSITIONS: These are given in procentuals form were the X:0.5 and Y:0.5 are the center of the screen.
        addElement("Background", "UI/Textures/BG/bg_mainMenuX", new Vector3(0.5f, 0.5f, -10f), Anchor.center, null, true);
        addElement("Atras", "UI/Textures/Varios/playerIntro", new Vector3(0.5f, 0.57f, -8f), Anchor.center, null, true);
        addElement("Web", "UI/Textures/Botones/btnWeb", new Vector3(0.1f, 0.89f, -6f), Anchor.center, null, false).AddComponent<ButtonControl>().OnEvent = delegate(object _param)
        {
			AnalyticServicesManager.Instance.GameEvent("MenuInicio_PrinerenBtn");
            Application.OpenURL("http://www.prineren.example/?utm_source=mobile&utm_medium=android&utm_campaign=bd3p");
		};
		addElement("Opciones", "UI/Textures/Botones/btnOpciones", new Vector3(0.88f, 0.91f, -6f), Anchor.center, null, false).AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuInicio_OptionsBtn");
			RootControl.changeScreen("MenuOpcionesNew");
		};

        // The button starts with the volume-off image and has volume-on as its second state.
        // setState gets true when either fx or sound is on.
        addElement("Silencio", "UI/Textures/Botones/btnVolumenOff", new Vector3(0.88f, 0.81f, -6f), Anchor.center, null, false).AddComponent<TwoStatesButtonControl>().setStateTwo("UI/Textures/Botones/btnVolumenOn").setState(SoundManager.GetFxState() || SoundManager.GetSoundState()).OnEvent = delegate(object _param)
		{
            // The parameter is cast to bool. True turns fx, sound and the melody on and logs 1,
            // and false turns all three off and logs 0.
            if ((bool)_param)
            {
                SoundManager.SetFX(true);
                SoundManager.SetSound(true);
                SoundManager.PlayMelody();
				AnalyticServicesManager.Instance.GameEvent("MenuInicio_SoundToggle", 1f);
            }
            else
            {
                SoundManager.SetFX(false);
                SoundManager.SetSound(false);
                SoundManager.StopMelody();
				AnalyticServicesManager.Instance.GameEvent("MenuInicio_SoundToggle", 0f);
            }
        };
        
		// The review prompt is requested on every Start, after the one-time reset above.
		EtceteraAndroid.askForReview(2, 0, 72, "Please rate my app!", "It will really make me happy if you do...", false);

        // Play uses ShinniButtonControl rather than ButtonControl, but like the others it logs an
        // event before changing screen.
        addElement("Jugar", "UI/Textures/Botones/btnPlay", new Vector3(0.19f, 0.23f, -6f), Anchor.center, null, false).AddComponent<ShinniButtonControl>().OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuInicio_PlayBtn");
			RootControl.changeScreen("MenuEligeModoNew");
		};
        addElement("Dudes", "UI/Textures/Botones/btnDudes", new Vector3(0.5f, 0.225f, -6f), Anchor.center, null, false).AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuInicio_DudesBtn");
			RootControl.changeScreen("MenuMostrarJugadoresNew");
		};
		addElement("Ranking", "UI/Textures/Botones/btnRanking", new Vector3(0.81f, 0.23f, -6f), Anchor.center, null, false).AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			AnalyticServicesManager.Instance.GameEvent("MenuInicio_RankingBtn");
			RootControl.changeScreen("MenuRecordsNew");
		};

		AdServicesManager.Instance.ShowInterstitial(false); //Preparo el interstitial
		Banner.instance.Refresh();
	}

	void Update()
	{
		// GetKey is true on every frame the key is held, so holding Escape on Android quits the
		// app, and other platforms ignore it here.
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
