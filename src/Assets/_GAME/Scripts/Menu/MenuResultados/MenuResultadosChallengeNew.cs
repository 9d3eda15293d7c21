/*
 * Shows the end-of-game results screen for the Challenge and Valbeza modes and, in Valbeza mode,
 * sends the score to a web service. Start reads the finished game from Court and draws the global
 * and per-player bests, bonus seconds, last score, coin rewards and a five-by-five grid of shot
 * outcomes, then branches on mode. Challenge shows the share and exit buttons at once. Valbeza
 * runs SendScorePetition, which moves m_screenState from Sending to Error or ReceivedOK.
 * ClosePopUp reads that state to decide whether a retry button or the share buttons follow when
 * the popup is dismissed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuResultadosChallengeNew : BaseScreen
{
	private float m_totalResult;
	
	private GameObject m_tryAgainButton;
	private GameObject m_exitButton;

	/// <summary>
	/// Upload progress. ClosePopUp acts only on Error or ReceivedOK, so while Sending, or at the
	/// default value 0 that Challenge mode never changes, closing the popup does nothing.
	/// </summary>
	private SendDataState m_screenState;
	private enum SendDataState
	{
		Sending = 1,
		Error = 2,
		ReceivedOK = 3
	}
	
	private float m_userId;
	/// <summary>
	/// Score and player id are captured in Start so the upload coroutine and the share handlers use
	/// this game's values.
	/// </summary>
	private float m_score;
	private string m_player;
	
    void Start()
    {
		// Back navigation leads to the same screen as the exit button.
		m_backButtonScreen = "MenuReintentarNew";

		m_player = Court.GetActivePlayer();

		// Game results
		GameScoresResult gameResult;
		// Any mode other than Challenge reads the Valbeza scores.
		if(Court.GetGameMode() == Game.GameMode.Challenge){
			gameResult = Court.GetGameScoresChallenge();
		}else{
			gameResult = Court.GetGameScoresValbeza();
		}
		
		// A missing result is replaced by a default GameScoresResult, so the fields below are read
		// from an object and not from a null reference.
		if(gameResult == null) gameResult = new GameScoresResult();

		m_totalResult = gameResult.m_finalScore;
		m_userId = PlayerPrefs.GetInt("ValbezaUserServer");
		m_score = gameResult.m_finalScore;
		
		// Freemem loaded textures like CAREER's menu
		TextureLibrary.FreeTextures();
		
		// Background and title
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, -10f), Anchor.center, null, true);
		addText ("Title", LocalizationManager.GetTextById(89), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center, true);

		// EXIT button
		m_exitButton = addElement("Salir", "UI/Textures/Botones/btnSiguiente", new Vector3(0.9f, 0.92f, -8f), Anchor.center);
		// The exit handler ignores taps while m_errorDisplayed is set. The retry button sets it
		// when a new upload starts, and ClosePopUp clears it after an error.
		m_exitButton.AddComponent<ButtonControl>().OnEvent = (param) =>
		{
			if (m_errorDisplayed) return;
			RootControl.changeScreen("MenuReintentarNew");
		};

		// Name and picture
		addElement("Name", "UI/Textures/Names/" + Court.GetActivePlayer() + "Name", new Vector3(0.35f, 0.82f, -8f), Anchor.left);
		addElement("Image", "UI/Textures/Players/" + Court.GetActivePlayer() + "_low", new Vector3(0f, 0.71f, -8f), Anchor.left);

		// HI SCORE
		float maxScore = 0f;
		// The global best comes from a PlayerPrefs key chosen by mode. Any other mode leaves it at
		// 0, which also suppresses the record icon below.
		if(Court.GetGameMode() == Game.GameMode.Challenge){
			maxScore = PlayerPrefs.GetFloat("MejorPuntuacionChallenge");
		}else if(Court.GetGameMode() == Game.GameMode.Valbeza){
			maxScore = PlayerPrefs.GetFloat("MejorPuntuacionRecordValbeza");
		}
			
		addText ("TotalHighScore", LocalizationManager.GetTextById(67), new Rect(0.35f, 0.78f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		addText ("TotalHighScoreValue", maxScore.ToString() + " " + LocalizationManager.GetTextById(87), new Rect(0.89f, 0.78f, 0.52f, 0.0447f), TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);

		// Add "NewScore" icon
		if(gameResult != null && gameResult.m_finalScore == maxScore){
			// The icon needs the last score to equal the stored best exactly and that best to be
			// non-zero. For example, a best of 120 with a score of 120 shows it, while a best of 0
			// with a score of 0 does not.
			if(maxScore != 0){
				addElement ("NewRecordTotalPoints", "UI/Textures/Iconos/NewRecord", new Vector3(0.94f, 0.772f, -8f));
			}
		}

		// Rankings
		float playerScore;
		// The per-player best comes from GameConfig and is also chosen by mode, with every
		// non-Challenge mode using the Valbeza score.
		if(Court.GetGameMode() == Game.GameMode.Challenge){
			playerScore = GameConfig.GetBestChallengeScore(Court.GetActivePlayer());
		}else{
			playerScore = GameConfig.GetBestValbezaScore(Court.GetActivePlayer());
		}

		// Player HI SCORE
		addText ("PlayerHiScore", LocalizationManager.GetTextById(105), new Rect(0.35f, 0.75f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		addText ("PlayerHiScoreValue", playerScore + " " + LocalizationManager.GetTextById(87), new Rect(0.89f, 0.75f, 0.52f, 0.0447f), TextAlignment.Right, true,Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
		if(gameResult != null && gameResult.m_finalScore == playerScore){
			// This applies the same rule as the global record: exact equality with a non-zero best
			// places the second icon, one row lower at y 0.735.
			if(playerScore != 0){
				addElement ("NewRecordTotalTime", "UI/Textures/Iconos/NewRecord", new Vector3(0.94f, 0.735f, -8f));
			}
		}
		
		// Line separator
		addElement ("LineaSeparadora", "UI/Textures/Varios/LineaPuntos", new Vector3(0.63f, 0.7f, -8f));
		float maxTime = GameConfig.GetBestSurvivalTimePlayer(Court.GetActivePlayer());
			
		// Seconds rewarded
		addText ("BonusTime", LocalizationManager.GetTextById(101), new Rect(0.35f, 0.68f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		addText ("BonusTimeValue", "+ " + gameResult.m_remainingSeconds + "  " + LocalizationManager.GetTextById(87), new Rect(0.89f, 0.68f, 0.52f, 0.0447f), TextAlignment.Right, true,Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
		
		// Last game score
		addText ("LastGameScore", LocalizationManager.GetTextById(100), new Rect(0.35f, 0.65f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		addText ("LastGameScoreValue", gameResult.m_finalScore + " " + LocalizationManager.GetTextById(87), new Rect(0.89f, 0.65f, 0.52f, 0.0447f), TextAlignment.Right, true,Blackboard.colorOrangeInGame, TextElement.FontSize.Small);


		// Reward coins
		if(!GameConfig.AreAllPlayersUnlocked() && Court.GetGameMode() != Game.GameMode.Valbeza){
			// Coins are granted here, inside Start, and only while some player is still locked and
			// the mode is not Valbeza. AddReward returns the coins earned for this score. A return
			// of 0 shows localized text 121 in place of a number and no coin icon.
			int bitoons = Court.AddReward(gameResult.m_finalScore);
			addText ("Bitoons", LocalizationManager.GetTextById(104), new Rect(0.35f, 0.62f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
			if(bitoons == 0)
				addText("BitoonsValue", LocalizationManager.GetTextById(121), new Rect(0.89f, 0.62f, 0.52f, 0.0447f), TextAlignment.Right, true,Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
			else{
				addText("BitoonsValue", bitoons + "", new Rect(0.89f, 0.62f, 0.52f, 0.0447f), TextAlignment.Right, true,Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
				addElement ("BitoonsIcon", "UI/Textures/Iconos/Coin_2", new Vector3(0.92f, 0.61f, -8f));
			}

			// Total coins
			int totalBitoons = Court.GetPlayerCoins();
			// The total is read after AddReward has run for this game.
			addText ("Bitoons2", LocalizationManager.GetTextById(123), new Rect(0.35f, 0.59f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
			addText("Bitoons2Value", totalBitoons + "", new Rect(0.89f, 0.59f, 0.52f, 0.0447f), TextAlignment.Right, true,Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
			addElement ("Bitoons2Icon", "UI/Textures/Iconos/Coin_2", new Vector3(0.92f, 0.58f, -8f));

		}
				

		// BASE, RACKS AND BALLS
		GameObject numberedBase = addElement ("Base", "UI/Textures/Varios/baseResultados", new Vector3(0.5f, 0.34f, -8f), Anchor.center, null, true);
		
		// Fill the rack sequentially
		FillRack(0.51f, gameResult.m_shotsResult[0], gameResult.m_shotsResult[1], gameResult.m_shotsResult[2], gameResult.m_shotsResult[3], gameResult.m_shotsResult[4], numberedBase.transform);
		// m_shotsResult is read as 25 entries, five per row. Row one takes indices 0–4 at y 0.51,
		// and each following row takes the next five at a lower y, ending with indices 20–24 at y
		// 0.18.
		FillRack(0.425f, gameResult.m_shotsResult[5], gameResult.m_shotsResult[6], gameResult.m_shotsResult[7], gameResult.m_shotsResult[8], gameResult.m_shotsResult[9], numberedBase.transform);
		FillRack(0.345f, gameResult.m_shotsResult[10], gameResult.m_shotsResult[11], gameResult.m_shotsResult[12], gameResult.m_shotsResult[13], gameResult.m_shotsResult[14], numberedBase.transform);
		FillRack(0.26f, gameResult.m_shotsResult[15], gameResult.m_shotsResult[16], gameResult.m_shotsResult[17], gameResult.m_shotsResult[18], gameResult.m_shotsResult[19], numberedBase.transform);
		FillRack(0.18f, gameResult.m_shotsResult[20], gameResult.m_shotsResult[21], gameResult.m_shotsResult[22], gameResult.m_shotsResult[23], gameResult.m_shotsResult[24], numberedBase.transform);
		
		// m_racksScore holds one score per row, indices 0–4. Each score is parented to
		// numberedBase, with y stepping from 0.41 down to -0.37, about 0.19 per row.
		addText("RackResult1", "+" + gameResult.m_racksScore[0], new Rect(0.42f, 0.41f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium,numberedBase.transform);
		addText("RackResult2", "+" + gameResult.m_racksScore[1], new Rect(0.42f, 0.21f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium,numberedBase.transform);
		addText("RackResult3", "+" + gameResult.m_racksScore[2], new Rect(0.42f, 0.02f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium,numberedBase.transform);
		addText("RackResult4", "+" + gameResult.m_racksScore[3], new Rect(0.42f, -0.17f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium,numberedBase.transform);
		addText("RackResult5", "+" + gameResult.m_racksScore[4], new Rect(0.42f, -0.37f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium,numberedBase.transform);

		// Challenge shows sharing and exit immediately. Valbeza starts the upload, which
		// deactivates the exit button until ClosePopUp shows it again. Any other mode gets
		// neither.
		if(Court.GetGameMode() == Game.GameMode.Challenge){
			SocialButtons();
			ShowExitButton();
		}else if(Court.GetGameMode() == Game.GameMode.Valbeza){
			ShowSendScoreToValbeza();
		}

		Interstitial.instance.Show();
    }

	/// <summary>
	/// Draws five ball images in one row at x 0.26, 0.36, 0.46, 0.56 and 0.66, all at the given
	/// yPos and z -7.
	/// </summary>
	void FillRack(float yPos, GameScoresResult.BallType b1, GameScoresResult.BallType b2, GameScoresResult.BallType b3, GameScoresResult.BallType b4, GameScoresResult.BallType b5, Transform _parent)
	{
		addElement ("b1", GetBallImage(b1), new Vector3(0.26f, yPos, -7f));
		addElement ("b2", GetBallImage(b2), new Vector3(0.36f, yPos, -7f));
		addElement ("b3", GetBallImage(b3), new Vector3(0.46f, yPos, -7f));
		addElement ("b4", GetBallImage(b4), new Vector3(0.56f, yPos, -7f));
		addElement ("b5", GetBallImage(b5), new Vector3(0.66f, yPos, -7f));
	}

	/// <summary>
	/// Maps each shot outcome to its ball texture path. A value the switch does not cover falls
	/// back to the failed image.
	/// </summary>
	string GetBallImage(GameScoresResult.BallType val)
	{
		switch(val){
		case(GameScoresResult.BallType.Failed): 		return "UI/Textures/Balones/fallo";
		case(GameScoresResult.BallType.NotShot):		return "UI/Textures/Balones/BalonNoTirado";
		case(GameScoresResult.BallType.Scored):			return "UI/Textures/Balones/Balon";
		case(GameScoresResult.BallType.TrailScored):	return "UI/Textures/Balones/BalonEstela";
		case(GameScoresResult.BallType.TrailTricolor):	return "UI/Textures/Balones/TricolorEstela";
		case(GameScoresResult.BallType.Tricolor):		return "UI/Textures/Balones/Tricolor";
		}
		return "UI/Textures/Balones/fallo";
	}

	void ShowSendScoreToValbeza()
	{
		StartCoroutine(SendScorePetition());
	}

	void ShowExitButton()
	{
		m_exitButton.SetActive(true);
	}

	/// <summary>
	/// Posts the score form and shows a wait popup. It then polls the request each frame with a
	/// six-second limit and turns the outcome into one of three popup messages. It sets
	/// m_screenState so ClosePopUp knows what to show next. The retry button can start it again.
	/// </summary>
	IEnumerator SendScorePetition()
	{
		const string urlBack = "https://scores.example/ws/send_data.php";
		string url = System.Uri.EscapeUriString(urlBack);
		
		// Form
		WWWForm form = new WWWForm();
		// The posted fields are the user id and token from PlayerPrefs, the player id and score
		// captured in Start, and Blackboard.TramaVersion.
		form.AddField("idusuario", PlayerPrefs.GetInt("ValbezaUserServer"));
		form.AddField("idjugador", m_player);
		form.AddField("puntuacion", m_score.ToString());
		form.AddField("trama", Blackboard.TramaVersion);
		form.AddField("token", PlayerPrefs.GetString("ValbezaToken"));

		// Connect
		WWW www = new WWW(url, form);
		
		// Display result
		ShowPopUp(LocalizationManager.GetTextById(154), LocalizationManager.GetTextById(147));
		HideOKButton();
		HideOkButton();

		// State
		m_screenState = SendDataState.Sending;
		float elapsedTime = 0;

		m_exitButton.SetActive(false);
		// elapsedTime adds up frame durations. After 3 s the wait text changes, and at 6 s the
		// loop stops with the request still pending and the state set to Error. At 60 fps that is
		// about 360 frames.
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			if(elapsedTime >= 3f){
				m_errorMessage.text = "Wait a second";
			}
			if(elapsedTime >= 6f){
				// Miramos si es timeout
				m_screenState = SendDataState.Error;
				Debug.Log("ERROR DE ESPERA");
				break;
			}
			Debug.Log("ERROR DE ESPERA2");
			yield return null;
		}
		
		// A timeout, where the request is not done, and a transport error both end here with text
		// 155 and the OK button.
		if(!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(string.Format("Server not found\n{0}", www.error));
			m_errorMessageTop.text = "Error";
			m_errorMessage.text = GetFormattedTextExtern(LocalizationManager.GetTextById(155), m_errorMessage);
			
			m_screenState = SendDataState.Error;

			ShowOKButton();
			ShowOkButton();
		}else{
			// OK
			string response = www.text;
			try{
				// The reply is expected to be a JSON object whose "send_data" object carries
				// "resultado". "-1" means the server refused the score, and any other value counts
				// as success. A reply of any other shape throws and is handled by the catch with
				// text 155.
				var dict = MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
				
				var data = (Dictionary<string, object>)dict["send_data"];
				
				string result	 = data["resultado"].ToString();
				
				if(result == "-1"){
					m_errorMessage.text = GetFormattedTextExtern(LocalizationManager.GetTextById(150), m_errorMessage);
					m_errorMessageTop.text = "Error";
					m_screenState = SendDataState.Error;
					ShowOKButton();
					ShowOkButton();
					
					yield break;
				}else{
					
					m_screenState = SendDataState.ReceivedOK;

					m_errorMessageTop.text = LocalizationManager.GetTextById(157);
					m_errorMessage.text = GetFormattedTextExtern(LocalizationManager.GetTextById(156), m_errorMessage);

					ShowOKButton();
					ShowOkButton();
				}
			}catch{
				Debug.Log("ERROR LOGIN EN VALBEZA");
				m_errorMessageTop.text = "Error";
				m_errorMessage.text = GetFormattedTextExtern(LocalizationManager.GetTextById(155), m_errorMessage);
				m_screenState = SendDataState.Error;
				ShowOKButton();
				ShowOkButton();
			}
		}

	}
	
	/// <summary>
	/// Adds a retry button at z 21 with its caption as a child. Tapping it restarts the upload,
	/// sets m_errorDisplayed so the exit handler ignores taps, shows the exit button and destroys
	/// the retry button itself.
	/// </summary>
	void ShowTryAgainButton()
	{
		m_tryAgainButton = addElement("TryAgain", "UI/Textures/Botones/btnLogin", new Vector3(0.5f, 0.06f, 21f), Anchor.center);
		m_tryAgainButton.AddComponent<ButtonControl>().OnEvent = (param) =>
		{
			StartCoroutine(SendScorePetition());
			m_errorDisplayed = true;
			ShowExitButton();
			Destroy(m_tryAgainButton);
		};
		
		// Add text error
		GameObject lastGame = addText ("LastGameScore", LocalizationManager.GetTextById(149), new Rect(0f, 0.22f, 0.6f, 0.2f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium,m_tryAgainButton.transform);
		// The caption is moved to local z 22, a different depth from its parent button.
		Vector3 posClose = lastGame.transform.localPosition; posClose.z = 22f;
		lastGame.transform.localPosition = posClose;
	}
	
	/// <summary>
	/// On Error this clears m_errorDisplayed and offers exit plus retry. On ReceivedOK it adds the
	/// share buttons and exit. In the Sending state neither branch runs, so base.ClosePopUp is not
	/// called.
	/// </summary>
	protected override void ClosePopUp()
	{
		if(m_screenState == SendDataState.Error){
			
			// Oculta el error
			m_errorDisplayed = false;
			ShowExitButton();
			
			ShowTryAgainButton();

			base.ClosePopUp();
		}else if(m_screenState == SendDataState.ReceivedOK){

			// OK. Oculta el error
			SocialButtons();
			ShowExitButton();
			
			base.ClosePopUp();
		}
	}

	/// <summary>
	/// Each share button logs an analytics event, then publishes the final score cast to int, which
	/// truncates 87.6 to 87, together with the active player id.
	/// </summary>
	void SocialButtons()
	{
		addText ("Compartir", LocalizationManager.GetTextById(151), new Rect(0.07f, 0.077f, 0.52f, 0.2f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Medium, null);
		
		// TWITTER and FACEBOOK buttons
		addElement("Twitter", "UI/Textures/Botones/twitterButton",new Vector3(0.79f, 0.065f, -8f), Anchor.center, null, true).AddComponent<ButtonControl>().OnEvent = (param) =>
		{
			AnalyticServicesManager.Instance.GameEvent("MenuResultados_ShareOnTwitter");
			SocialNetworkTools.TwitterPublishScore((int)m_totalResult, m_player);
		};
		
		addElement("Facebook", "UI/Textures/Botones/facebookButton", new Vector3(0.48f, 0.065f, -8f), Anchor.center, null, true).AddComponent<ButtonControl>().OnEvent = (param) =>
		{
			AnalyticServicesManager.Instance.GameEvent("MenuResultados_ShareOnFacebook");
			SocialNetworkTools.FacebookPublishScore((int)m_totalResult, m_player);
		};
	}
}
