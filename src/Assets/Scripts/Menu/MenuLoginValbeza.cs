/*
 * Runs the league login screen. Start builds the back, text-box, login, remember-me and sign-up
 * controls. Update copies the on-screen keyboard's text into the user or password field every
 * frame. The full typed values live in m_realUser and m_realPassword, while the GUIText fields
 * show only their last 21 characters, masked with asterisks for the password. The login button
 * validates the input, optionally stores the credentials and starts SendLoginPetition, which posts
 * them, stores the returned id and token, unlocks players and moves on to player selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Every button handler except the remember-me tick returns early while m_errorDisplayed is set, so
/// these controls do not react behind an open pop-up.
/// </summary>
public class MenuLoginValbeza : BaseScreen
{		
	/// <summary>
	/// Full text typed or loaded for each field. These, not the truncated GUIText contents, are
	/// what gets saved and sent to the server.
	/// </summary>
	private string m_realPassword = string.Empty;
	private string m_realUser = string.Empty;
	
	/// <summary>
	/// PlayerPrefs keys for the remembered user, the remembered password and the remember-me flag,
	/// which is stored as 1 or 0.
	/// </summary>
	private const string m_userKey = "ValbezaUser";
	private const string m_passKey = "ValbezaPassword";
	private const string m_savedDataTickKey = "ValbezaSaveData";
	/// <summary>
	/// Display limit for both fields: longer text shows only its last 21 characters, so a
	/// 25-character name shows characters 5 to 25.
	/// </summary>
	private const int m_maxTextLength = 21;
	
	/// <summary>
	/// These tell Update which field the open keyboard is feeding. The two text-box handlers set
	/// them so that at most one is true.
	/// </summary>
	private bool m_editingUser = false;
	private bool m_editingPassword = false;
	
	private GameObject m_userText;
	private GameObject m_passwordText;
	
	/// <summary>
	/// Null until a text box is tapped. Update only reads it once an editing flag is set, and that
	/// happens right after the keyboard is opened.
	/// </summary>
	private TouchScreenKeyboard m_keyboard = null;

	private GUIText m_userField;
	private GUIText m_passField;

	private GameObject m_playButton;
	
	/// <summary>
	/// Mirrors the stored remember-me flag. The tick button flips both together, and the login
	/// button re-reads the flag from PlayerPrefs before deciding whether to save.
	/// </summary>
	private bool m_isTickActive = false;
	private Texture m_tickOnTexture;
	private Texture m_tickOffTexture;
	private GameObject m_tickGUITexture;

	/// <summary>
	/// Builds every control in one pass. The text fields must exist before the remember-me branch
	/// near the end fills them from saved data.
	/// </summary>
	private void Start ()
	{
		//Textures
		m_tickOffTexture = TextureLibrary.GetTexture("UI/Textures/Botones/check_off");
		m_tickOnTexture = TextureLibrary.GetTexture("UI/Textures/Botones/check_on");
		m_backButtonScreen = "MenuEligeModoNew";
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, - 10),
						Anchor.center, null, true);
		//TITULO
		addText("Title", "ESPACIO LIGA VALBEZA", new Rect(0.53f,0.935f,0.7f,0.0447f),TextAlignment.Center, true);
		
		GameObject backButton = addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f, 0.92f, -8),
		                                    Anchor.center);
		backButton.AddComponent<ButtonControl>().OnEvent = new EventDelegate(delegate(object _param) {
			if(m_errorDisplayed)
				return;	
			
			// Leaving the screen with remember-me on stores whatever is currently typed, even
			// without logging in.
			if(m_isTickActive)
				SaveUserAndPass();
			RootControl.changeScreen("MenuEligeModoNew");
		});
		
		
		//CABECERA
		string headerText;
		// The stored header texts are used only when both language versions exist; otherwise the
		// localized default text is shown.
		if(PlayerPrefs.HasKey("loginscreen_message_en")&& PlayerPrefs.HasKey("loginscreen_message_es"))
		{
			if(LocalizationManager.GetCurrentLanguage()==SystemLanguage.Spanish)
			{
				headerText = PlayerPrefs.GetString("loginscreen_message_es");	
			}
			else
			{
				headerText = PlayerPrefs.GetString("loginscreen_message_en");
			}
		}
		else
		{
			headerText = LocalizationManager.GetTextById(142);
		}
		addText("Cabecera",headerText, new Rect(0.13f, 0.832f, 0.75f, 0.2f),TextAlignment.Left, false, Color.white, TextElement.FontSize.Medium);
		
		//BOX USER
		GameObject buttonLoginTextBox = addElement("textBoxLogin", "UI/Textures/Botones/textBox", new Vector3(0.5f, 0.665f, 1),Anchor.center);
		buttonLoginTextBox.AddComponent<ButtonControl>().OnEvent = new EventDelegate(delegate(object _param)
		{
			if(m_errorDisplayed)
				return;			
			// Each tap opens a keyboard that starts empty, so on the next Update the field is
			// overwritten with empty text and the previous keyboard is replaced.
			m_keyboard = TouchScreenKeyboard.Open("");
			m_editingUser = true;
			m_editingPassword = false;
		});
		
		//BOX PASSWORD
		GameObject buttonPasswordTextBox = addElement("textBoxPassword", "UI/Textures/Botones/textBox", new Vector3(0.5f, 0.55f, 1),Anchor.center);
		buttonPasswordTextBox.AddComponent<ButtonControl>().OnEvent = new EventDelegate(delegate(object _param)
		{
			if(m_errorDisplayed)
				return;			
			// The arguments turn off autocorrection and multiline and request secure text entry
			// for the password.
			m_keyboard = TouchScreenKeyboard.Open("",TouchScreenKeyboardType.Default,false,false,true);
			m_editingUser = false;
			m_editingPassword = true;
		});

		//TEXT USER		
		addText("LabelUser",String.Empty, new Rect(0.45f,0.7f,0.6f,0.0447f),TextAlignment.Left,false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Big);

		//TEXT USER	(REAL USER)
		m_userText = addText("textUser",String.Empty, new Rect(0.18f,0.678f,0.6f,3f),TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Medium);
		// Sets the text's local z to 3, higher than the 1 given to the text boxes it overlays.
		Vector3 tempPos1 = m_userText.transform.localPosition;
		tempPos1.z = 3f;
		m_userText.transform.localPosition = tempPos1;
		m_userField = m_userText.GetComponent<GUIText>();
		
	
		//TEXT PASSWORD
		addText("LabelPassword",String.Empty, new Rect(0.18f,0.677f,0.6f,0.0447f),TextAlignment.Left,false,Blackboard.colorBlueTimeInGame, TextElement.FontSize.Medium);
		
		//TEXT PASSWORD (REAL PASSWORD)
		m_passwordText = addText("textPassword",String.Empty, new Rect(0.18f,0.561f,0.6f,3f),TextAlignment.Left,false,Blackboard.colorBlueTimeInGame, TextElement.FontSize.Medium);
		m_passField = m_passwordText.GetComponent<GUIText>();
		Vector3 tempPos = m_passwordText.transform.localPosition;
		tempPos.z = 3f;
		m_passwordText.transform.localPosition = tempPos;
		//BOTON DE ENVIAR [LOGIN]
		m_playButton = addElement("SENDBUTTON", "UI/Textures/Botones/btnOKLogin", new Vector3(0.7f, 0.434f,2),Anchor.center);
		m_playButton.AddComponent<ButtonControl>().OnEvent = new EventDelegate(delegate(object _param)
		{		
			if(m_errorDisplayed)
				return;
			
			// The displayed fields are empty exactly when the real values are, because they hold a
			// tail or a mask of the real values.
			if(m_userField.text == string.Empty || m_passField.text == string.Empty)
			{
				ShowPopUp(LocalizationManager.GetTextById(159),"Error");
				return;
			}
			
			// A name or password containing a space gets the same message as an empty one.
			if(m_realUser.Contains(" ") || m_realPassword.Contains(" "))
			{
				ShowPopUp(LocalizationManager.GetTextById(159),"Error");
				return;
			}
			
			//SI EL TICK DE RECORDAR ESTA ACTIVADO [GUARDA CONTRASEÑA Y PASSWORD]
			m_isTickActive = IsTickActive();
			if(m_isTickActive)
				SaveUserAndPass();

			StartCoroutine(SendLoginPetition());
		});
		
		GameObject sendButtonText = addText("SendButtonText",LocalizationManager.GetTextById(143),new Rect(0f,0f,0.4f,0.3f), TextAlignment.Left,
		         				false,Blackboard.colorBrownMenu, TextElement.FontSize.Big, m_playButton.transform);
		Vector3 tempPos2 = sendButtonText.transform.localPosition;
		// The position just read is discarded. The label gets a fixed local offset inside the play
		// button, which is its parent.
		tempPos2 = new Vector3(-0.21f, 0.16f, 4f); //Parche
		sendButtonText.transform.localPosition = tempPos2;
		
		// With remember-me on, both fields are refilled from PlayerPrefs. Missing keys give empty
		// strings, so the fields stay blank.
		m_isTickActive = IsTickActive();
		string fileImageName;
		if(m_isTickActive)
		{
			fileImageName = "check_on";
			//Load User and Pass
			string realUser = LoadSavedUser();
			
			m_realUser = realUser;
			// Same tail truncation as Update: a 30-character saved name shows its last 21
			// characters.
			if(realUser.Length > m_maxTextLength)
				realUser = realUser.Substring(realUser.Length-m_maxTextLength, m_maxTextLength);
			
			m_userField.text = realUser;
			
			m_realPassword = LoadSavedPassword();
			string astericos = string.Empty;
			int index = 0;
			// Mask length is the password length capped at 21: 8 characters give 8 asterisks, and
			// 30 give 21.
			if(m_realPassword.Length > m_maxTextLength)
				index = m_maxTextLength;
			else
				index = m_realPassword.Length;
			
			for(int i=0; i<index; ++i)
			{
				astericos+="*";
			}
			m_passField.text = astericos;
		}
		else
			fileImageName = "check_off";

		// The tick image starts in the stored state; ChangeTickImage swaps the texture later.
		m_tickGUITexture = addElement("TickTextBox", "UI/Textures/Botones/" + fileImageName, new Vector3(0.19f, 0.44f,1),Anchor.center, null, true);
		m_tickGUITexture.AddComponent<ButtonControl>().OnEvent = new EventDelegate(delegate(object _param)
		{
			// Toggling writes the new flag at once but stores no credentials. Those are saved on
			// login or on back.
			m_isTickActive = !m_isTickActive;			
			ChangeTickImage();
			SaveTickState(m_isTickActive);
		});
		
		//TEXTO RECORDARME
		addText("Recordarme",LocalizationManager.GetTextById(144),new Rect(0.26f,0.45f,0.4f,3f),TextAlignment.Left,
		        false, Color.white, TextElement.FontSize.Small);

		//BOTON REGISTRATE
		//Este inicializamos para crear el boton al lado de la imagen de ok login.
		GameObject registateCaja = addElement("RegistrateCaja", "UI/Textures/Botones/btnLogin", new Vector3(0.494f, 0.31f,2),Anchor.center);
		registateCaja.AddComponent<ButtonControl>().OnEvent = new EventDelegate(delegate(object _param)
		{
			if(m_errorDisplayed)
				return;
			
			// Open the Registration URL with the system default Browser
			Application.OpenURL(Uri.EscapeUriString("http://www.sports-portal.example/registro"));
		});
		GameObject registateCajaText =  addText("RegistrateCajaText",LocalizationManager.GetTextById(146),new Rect(-0.15f,0.19f,0.6f,0.3f), TextAlignment.Left,
		         				false,Color.white, 
		         				TextElement.FontSize.Medium,
		         				registateCaja.transform);

		// Local z is set to 4, higher than the 2 used for the button it is parented to.
		Vector3 tempPos4 = registateCajaText.transform.localPosition;
		tempPos4.z = 4f;
		registateCajaText.transform.localPosition = tempPos4;
	}
	
	/// <summary>
	/// ManualUpdate runs first each frame. Then the active field is rewritten from the keyboard, so
	/// the display follows every keystroke.
	/// </summary>
	private void Update()
	{
		ManualUpdate();
		
		if(m_editingUser)
		{
			//USER FIELD
			if(m_keyboard.text.Length > m_maxTextLength)
				m_userField.text = m_keyboard.text.Substring(m_keyboard.text.Length-m_maxTextLength, m_maxTextLength);
			else
				m_userField.text = m_keyboard.text;
			
			// Keeps the untruncated text for saving and sending.
			m_realUser = m_keyboard.text;
		}
		
		if(m_editingPassword)
		{
			//PASSWORD FIELD
			string truncatedText = string.Empty;
			
			if(m_keyboard.text.Length > m_maxTextLength)
				truncatedText = m_keyboard.text.Substring(m_keyboard.text.Length-m_maxTextLength, m_maxTextLength);
			else
				truncatedText = m_keyboard.text;
			
			string astericos = string.Empty;
			// One asterisk per shown character, so the mask never exceeds 21.
			for(int i=0; i < truncatedText.Length;++i)
			{
				astericos+="*";
			}
			
			m_passField.text = astericos;
			
			m_realPassword = m_keyboard.text;
		}
	}

	/// <summary>
	/// Posts the credentials, the protocol version and the language as a form, waits about 10
	/// seconds at most, then parses the JSON reply. Every failure path shows a pop-up titled
	/// "Error", which keeps the user on this screen.
	/// </summary>
	IEnumerator SendLoginPetition()
	{
		string baseUrl = "https://app.login-service.example/ws/login.php";
		string url = Uri.EscapeUriString(baseUrl);
		
		WWWForm form = new WWWForm();
		form.AddField("usuario", m_realUser);
		form.AddField("password", m_realPassword);
		form.AddField("trama", Blackboard.TramaVersion);
		string lang;
		// Only Spanish maps to "es"; every other language is sent as "en".
		if(LocalizationManager.GetCurrentLanguage() == SystemLanguage.Spanish)
			lang = "es";
		else
			lang = "en";
		
		form.AddField("lang", lang);
		
		WWW webService = new WWW(url, form);
		
		float elapsedTime = 0.0f;
		// On timeout the loop exits with isDone still false, and the check below treats that as a
		// failure.
		while (!webService.isDone)
		{
			// Since we are in a coroutine we have to keep track of the time manually to 
			// avoid an infinite loop if the server is inactive
			elapsedTime += Time.deltaTime;
			
			// Breaks out of the loop if after 10 seconds the connection is not ready
			if(elapsedTime >= 10.0f)
				break;
			
			yield return null;
		}
		
		if(!webService.isDone || !String.IsNullOrEmpty(webService.error))
		{
			Debug.Log("ERROR: " + webService.error);
			Debug.LogError(string.Format("Server not found\n{0}", webService.error));
			ShowPopUp(LocalizationManager.GetTextById(153),"Error");
			webService.Dispose();
			yield break;
			
		}
		// The text is read before Dispose releases the request.
		string response = webService.text;		
		webService.Dispose();
	
		try
		{
			// Any malformed reply throws here or below and lands in the catch, which shows the
			// format error. This covers a null result, a missing key, a wrong type or a
			// non-numeric id.
			Dictionary<string, object> dict = Json.Deserialize(response) as Dictionary<string, object>;
			Dictionary<string, object> login = (Dictionary<string, object>)dict["login"];
			
			//Miramos si el login es corecto
			string userId = login["id_usuario"].ToString();
			// The server signals bad credentials with id -1 and sends its own message under
			// "error", which is shown as it is.
			int usId = int.Parse(userId);
			//Si da -1 el user id es incorrecto
			if(usId == -1)
			{
				string errorMessage = (string)login["error"];
				ShowPopUp(errorMessage,"Error");
				yield break;
			}
			
			//Guardamos el token y el user id para fucuras peticiones
			string token = (string)login["token"];
			
			//Guardamos el user id y el token se usara mas adelante
			PlayerPrefs.SetInt("ValbezaUserServer",usId);
			// The id and token are kept for later requests and flushed at once.
			PlayerPrefs.SetString("ValbezaToken", token);
			PlayerPrefs.Save();
			
			//Desactivamos el boton de envio
			m_playButton.SetActive(false);
			
			//Miramos lista de jugadores
			List<object> players = (List<object>)login["jugadores"];
			List<object> states = (List<object>)login["estado_jugadores"];
			
			Dictionary<string,string> playerInfo = new Dictionary<string,string>();
			
			// The lists are parallel: state i belongs to player i, so lists of different lengths
			// reject the reply.
			if(players.Count != states.Count)
			{
				Debug.LogError("ERROR AL PROCESAR JSON");
				ShowPopUp(LocalizationManager.GetTextById(152),"Error");
				yield break;
			}
			
			for(int i=0;i<players.Count;i++)
			{
				string newPlayer = (string)(players[i]);
				
				//Nos aseguramos que las letras sean correctas
				newPlayer = newPlayer[0].ToString().ToUpper() + newPlayer.Substring(1,newPlayer.Length-1).ToLower();
				
				//Añadimos el jugador junto con su estado
				playerInfo.Add(newPlayer,(string)states[i]);
			}
			//Ponemos a los jugadorers que estan disponibles para jugar
			Court.SetUnlockedValbezaPlayers(playerInfo);
			//Asignamos ese valor
			string campaña = login["texto_campana"] != null ? login["texto_campana"].ToString() : null;
			
			//Miramos si hay algun mensaje que tengamos que presentar por pantalla
			if(campaña != null)
			{
				// The campaign pop-up uses localized text 158 as its title instead of "Error", so
				// closing it lets ClosePopUp continue to player selection.
				ShowPopUp(campaña,LocalizationManager.GetTextById(158));
			}
			else
			{
				//No hay ninguna campaña asique lo pasamos a la siguiente pantalla
				GameConfig.CheckIfFirstLoginValbeza();
				RootControl.changeScreen("MenuSeleccionJugadorValbezaNew");
				BIInterface.AddBIEvent(BIInterface.EventType.LoginValbeza, Blackboard.GetPlatform(), 0,0f,Game.GameMode.Survival);
			}
		}
		catch
		{
			Debug.Log("ERROR LOGIN IN VALBEZA");
			//error de formato
			ShowPopUp(LocalizationManager.GetTextById(152),"Error");
		}
	}

	/// <summary>
	/// Every pop-up also hides the login button until ClosePopUp shows it again.
	/// </summary>
	protected override void ShowPopUp(string message, string topMessage)
	{
		base.ShowPopUp(message, topMessage);
		
		m_playButton.SetActive(false);
	}


	/// <summary>
	/// Re-enables input. Only pop-ups whose title is not "Error", such as the campaign text, then
	/// continue to player selection.
	/// </summary>
	protected override void ClosePopUp()
	{
		base.ClosePopUp();
		m_errorDisplayed = false;
		
		//Activamos el boton
		m_playButton.SetActive(true);
		
		if(m_errorMessageTop.text=="Error")
		{
			//Ahsi no avanzamos de pantalla y se queda en esta
			return;
		}

		GameConfig.CheckIfFirstLoginValbeza();
		RootControl.changeScreen("MenuSeleccionJugadorValbezaNew");
	}

	/// <summary>
	/// Stores the full values, not the truncated display, and flushes PlayerPrefs.
	/// </summary>
	private void SaveUserAndPass()
	{
		PlayerPrefs.SetString(m_userKey,m_realUser);
		PlayerPrefs.SetString(m_passKey,m_realPassword);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Returns an empty string when nothing has been stored.
	/// </summary>
	private string LoadSavedUser()
	{
		if(PlayerPrefs.HasKey(m_userKey))
			return PlayerPrefs.GetString(m_userKey);
		else
			return string.Empty;
	}
	
	private string LoadSavedPassword()
	{
		if(PlayerPrefs.HasKey(m_passKey))
			return PlayerPrefs.GetString(m_passKey);
		else
			return string.Empty;
	}
	
	private void SaveTickState(bool active)
	{
		int result = 0;
	
		if(active)
			result = 1;
	
		PlayerPrefs.SetInt(m_savedDataTickKey,result);
	}
	
	/// <summary>
	/// A missing key, or any stored value other than 1, counts as off.
	/// </summary>
	private bool IsTickActive()
	{
		if(!PlayerPrefs.HasKey(m_savedDataTickKey))
			return false;	
		int active = PlayerPrefs.GetInt(m_savedDataTickKey);
	
		if(active == 1)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Shows the on or off texture to match m_isTickActive, using the textures loaded in Start.
	/// </summary>
	private void ChangeTickImage()
	{
		if(m_isTickActive)
		{
			m_tickGUITexture.GetComponent<GUITexture>().texture = m_tickOnTexture;
		}
		else
		{
			m_tickGUITexture.GetComponent<GUITexture>().texture = m_tickOffTexture;
		}
	}
}
