/*
 * Builds a Valbeza player-selection screen with one page for each player found in Court's unlocked
 * dictionary. Pages sit side by side, one world unit apart, inside a "Carrusel" object. Each page
 * shows a name, an image, a counter, a description, three stat bars, and either a play button or a
 * lock stripe. The arrow buttons change the integer target offset m_offx, and Update eases the
 * carousel toward it, so page k is centred when m_offx equals -k. The play button turns that
 * offset back into a page index into m_actives, which grows in step with the pages.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuSeleccionJugadorValbezaNew : BaseScreen
{
	GameObject next;
	GameObject prev;
	GameObject carrusel;
	/// <summary>
	/// Holds the full Valbeza player count from PlayersInfo; the arrow limits and the footer
	/// denominator both use it.
	/// </summary>
	int playersUnlocked;
	/// <summary>
	/// Current carousel position; only x is animated, and y and z stay zero.
	/// </summary>
	Vector3 m_act = Vector3.zero;
	/// <summary>
	/// Target x offset: 0 shows the first page and -(n-1) shows the last.
	/// </summary>
	float m_offx = 0;
	
	/// <summary>
	/// Names of the players that got a page, in page order, so a page number indexes straight into
	/// it.
	/// </summary>
	List<string> m_actives = new List<string>();
	
	void Start()
	{
		TextureLibrary.FreeTextures();
		playersUnlocked = PlayersInfo.GetPlayerNumberValbeza();
		m_backButtonScreen = "MenuEligeModoNew";
		
		carrusel = new GameObject("Carrusel");
		carrusel.transform.parent = gameObject.transform;
		
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f,0.5f,-10), Anchor.center, null, true);
		
		addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f,0.92f), Anchor.center).AddComponent<ButtonControl>().OnEvent = delegate {
			RootControl.changeScreen("MenuEligeModoNew");
		};
		
		next = addElement("Next", "UI/Textures/Botones/FlechaDer", new Vector3(0.9f,0.45f,20), Anchor.center);
		next.AddComponent<ButtonControl>().OnEvent = delegate {
			// With 3 players, Next hides itself once the offset reaches -2.
			m_offx--;
			if(m_offx == -(playersUnlocked-1))
				next.SetActive(false);
			prev.SetActive(true);
		};
		prev = addElement("Prev", "UI/Textures/Botones/FlechaIzq", new Vector3(0.1f,0.45f,20), Anchor.center);
		prev.AddComponent<ButtonControl>().OnEvent = delegate {
			// Prev moves back toward 0 and hides itself on the first page.
			m_offx++;
			if(m_offx == 0)
				prev.SetActive(false);
			next.SetActive(true);
		};
		// The carousel starts on the first page, so there is nothing to go back to.
		prev.SetActive(false);
		
		int activeCount = 0;
		
		Dictionary<string,string> dict = Court.GetUnlockedValbezaPlayers();
		
		for(int i=0; i < PlayersInfo.GetPlayerNumberValbeza(); i++)
		{
			if(!dict.ContainsKey(PlayersInfo.GetPlayerNameValbeza(i))) continue;
			
			GameObject pageContainer = new GameObject("Page"+i);
			pageContainer.transform.parent = carrusel.transform;
			// activeCount counts only the pages added, so skipped players leave no gaps between
			// pages.
			pageContainer.transform.position = new Vector3(activeCount+0.5f,0.5f,-9);
			
			addElement("Name", "UI/Textures/Names/" + PlayersInfo.GetPlayerNameValbeza(i) + "Name", new Vector3(0.01f,0.31f,0), Anchor.center, pageContainer.transform);
			addElement("Image", PlayersInfo.GetPlayerInfoValbeza(i).image, new Vector3(-0.5f,0.04f,-9), Anchor.left, pageContainer.transform);
			m_actives.Add(PlayersInfo.GetPlayerNameValbeza(i));	
			
			addText("Footer", (activeCount+1) + "/" + playersUnlocked, new Rect(-0.4f,0.34f,0.7f,0.0447f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Big, pageContainer.transform);
			
			// The text id is textCode with a 0 digit appended; for example, textCode 12 gives id
			// 120.
			addText("PlayerInfo", LocalizationManager.GetTextById( int.Parse(PlayersInfo.GetPlayerInfoValbeza(i).textCode.ToString()+"0") ), new Rect(-0.09f,0.25f,0.5f,0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small, pageContainer.transform);
			
			int shoot = PlayersInfo.GetPlayerInfoValbeza(i).shoot;
			int speed = PlayersInfo.GetPlayerInfoValbeza(i).speed;
			int anotacion = PlayersInfo.GetPlayerInfoValbeza(i).anotacion;
			
			addText("LabelTres", LocalizationManager.GetTextById(18), new Rect(-0.07f,0.05f,0.6f,0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, pageContainer.transform);
			AddBar(shoot, 0.04f,pageContainer.transform);
			addText("ValueTres", shoot.ToString(), new Rect(-0.07f,0.01f,0.7f,0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Big, pageContainer.transform);
			
			
			addText("LabelVelocity", LocalizationManager.GetTextById(19), new Rect(-0.07f,-0.04f,0.7f,0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, pageContainer.transform);
			AddBar(speed, -0.05f,pageContainer.transform);
			addText("ValueVelocity", speed.ToString(), new Rect(-0.07f,-0.08f,0.7f,0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Big, pageContainer.transform);
			
			addText("LabelScore", LocalizationManager.GetTextById(20), new Rect(-0.07f,-0.13f,0.7f,0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, pageContainer.transform);
			AddBar(anotacion, -0.14f,pageContainer.transform);
			addText("ValueScore", anotacion.ToString(), new Rect(-0.07f,-0.17f,0.7f,0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Big, pageContainer.transform);
			
			// "ok" means playable; any other value is a lock message, optionally followed by '#'
			// and a link.
			string playersState = dict[PlayersInfo.GetPlayerNameValbeza(i)];
			
			if(playersState=="ok"){
				
				GameObject play = addElement("Play", "UI/Textures/Botones/Play", new Vector3(0,-0.295f,2), Anchor.center, pageContainer.transform);
				play.AddComponent<ButtonControl>().OnEvent = delegate {
					// The page index is derived from the target offset; for example, an offset of
					// -2 gives j = 2, the third page.
					int j = (int)(-m_offx);
					Court.SetActivePlayer(m_actives[j]);
					GameConfig.CheckPlayerValbezaUnlockAchievement(m_actives[j]);
					// The screen is removed and the game started before the match is registered,
					// and the event sends the page index j rather than the PlayersInfo index.
					RootControl.removeScreen();
					Root.instance.StartGame();
					Blackboard.AddNewMatch();
					BIInterface.AddBIEvent(BIInterface.EventType.InicioPartidoValbeza,Blackboard.GetPlatform(), j,Blackboard.GetMatchId(), Court.GetGameMode());
				};
				
				
			}else{
				GameObject stripeBack = addElement("BlackStripe", "UI/Textures/Varios/bandaNegra", new Vector3(0,-0.35f,-1), Anchor.center, pageContainer.transform);
				stripeBack.transform.localScale = new Vector3(1, stripeBack.transform.localScale.y*2, 1);
				
				// For example, "msg#link" shows "msg" and adds a link button, while a value
				// without '#' shows only the message.
				string[] playerStateInfo = playersState.ToString().Split( '#');
				
				addText("LockText", playerStateInfo[0], new Rect(-0.44f, -0.315f, 0.7f, 0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Big, pageContainer.transform);
				
				if(playerStateInfo.Length > 1)
				{
					addElement("ButtonLink", "UI/Textures/Botones/go", new Vector3(0.38f,0.02f,-1), Anchor.center, stripeBack.transform).AddComponent<ButtonControl>().OnEvent = delegate {
						// The link is escaped before being opened in the browser.
						Application.OpenURL(System.Uri.EscapeUriString(playerStateInfo[1]));
					};
				}
				
			}
			
			activeCount++;
		}
		if(Court.GetGameMode() == Game.GameMode.Challenge)
			addElement("Title", "UI/Textures/Logos/3PShotDuelLogo", new Vector3(0.5f,0.915f,-9), Anchor.center);
		else
			addElement("Title", "UI/Textures/Logos/EspacioValbezaLogo", new Vector3(0.56f,0.915f,-9), Anchor.center);
	}
	
	/// <summary>
	/// Picks one of four bar textures by threshold: below 50 gives Barrita, 50 to under 65 gives
	/// Barrita_1, 65 to under 80 gives Barrita_2, and 80 or more gives Barrita_3; for example, 72
	/// gives Barrita_2.
	/// </summary>
	void AddBar(float _val, float _posy, Transform _parent)
	{
		if(_val < 50){
			addElement("barra", "UI/Textures/Varios/Barrita", new Vector3(0.14f, _posy, -1), Anchor.center, _parent);
		}
		else if(_val >= 50  &&  _val < 65){
			addElement("barra", "UI/Textures/Varios/Barrita_1", new Vector3(0.14f, _posy, -1), Anchor.center, _parent);
		}
		else if(_val >= 65  &&  _val < 80){
			addElement("barra", "UI/Textures/Varios/Barrita_2", new Vector3(0.14f, _posy, -1), Anchor.center, _parent);
		}
		else if(_val >= 80){
			addElement("barra", "UI/Textures/Varios/Barrita_3", new Vector3(0.14f, _posy, -1), Anchor.center, _parent);
		}
	}
	
	void Update()
	{
		// BaseScreen's ManualUpdate runs first each frame, before the carousel moves.
		ManualUpdate();
		
		// Moves 4 units per second toward the target and clamps so it never overshoots; moving one
		// page takes about 0.25 seconds.
		if(m_act.x < m_offx){
			m_act.x += 4 * Time.deltaTime;
			if(m_act.x > m_offx) m_act.x = m_offx;
		}else if(m_act.x > m_offx){
			m_act.x -= 4 * Time.deltaTime;
			if(m_act.x < m_offx) m_act.x = m_offx;
		}
		
		// The whole carousel moves, while the pages keep their local one-unit spacing.
		carrusel.transform.position = m_act;
	}
}
