/*
 * Builds the results screen shown after a survival game. It reads the finished game's results once
 * from Court and compares them with stored best scores and times to decide which new-record icons
 * to show. It then lays out the player's summary and a stats panel, wires the share buttons and
 * shows an interstitial. All of this happens in Start, and the only state the screen keeps is the
 * elements it adds and the share delegates that capture the result.
 */
using UnityEngine;

public class MenuResultadosSurvivalNew : BaseScreen
{
	void Start()
	{
		// The result is read once here and captured by the Twitter and Facebook delegates, so
		// those buttons send the score as it was when the screen opened.
		MenuResultadosSurvival.SurvivalResults result = Court.GetGameScoresSurvival();
		// The back target is the same screen the Salir button opens, so both ways out lead to the
		// retry menu.
		m_backButtonScreen = "MenuReintentarNew"; 
		
		// This is called before any element is added, so the texture freeing happens ahead of this
		// screen's own texture loads.
		TextureLibrary.FreeTextures();
		
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f,0.5f,-10), Anchor.center, null, true);
		addElement("Salir" , "UI/Textures/Botones/btnSiguiente", new Vector3(0.9f,0.92f, -8), Anchor.center).AddComponent<ButtonControl>().OnEvent = delegate(object _param){	RootControl.changeScreen("MenuReintentarNew"); };
		
		addText("Title", LocalizationManager.GetTextById(89), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center, true);
		
		// Both paths are built from the active player's identifier, which is why the name and
		// portrait always match the player whose results are shown.
		addElement("Name", "UI/Textures/Names/" + Court.GetActivePlayer() + "Name", new Vector3(0.35f,0.82f,-8), Anchor.left);
		addElement("Image", "UI/Textures/Players/" + Court.GetActivePlayer() + "_low", new Vector3(0,0.71f,-9), Anchor.left);
		
		// TOP RECORD
		float bestPointGameMode = PlayerPrefs.GetFloat("MejorPuntuacionSurvivalPoints");
		
		// PlayerPrefs.GetFloat returns 0 when the key has never been saved, so on a first run the
		// best shown here is 0.
		addText("TotalHighScore", LocalizationManager.GetTextById(67), new Rect(0.35f, 0.78f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		addText("TotalHighScoreValue", bestPointGameMode + " " + LocalizationManager.GetTextById(87), new Rect(0.89f, 0.78f, 0.52f, 0.0447f), TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
		
		// Exact equality is the only test, so the icon appears when the stored best equals this
		// game's points, including a tie with an earlier game. The check that the best is above 0
		// keeps the icon hidden when there is no record, where both values would be 0.
		if(result.points == bestPointGameMode && bestPointGameMode>0){
			addElement("NewRecordTotalPoints", "UI/Textures/Iconos/NewRecord", new Vector3(0.94f,0.77f,-8), Anchor.center);
		}
		
		// This reads the all-time survival time record, which is compared with this game's time a
		// few lines below.
		float bestGameTimeSurvival = PlayerPrefs.GetFloat("MejorPuntuacionSurvivalTime");
		
		addText("TotalHighScoreTime", LocalizationManager.GetTextById(108), new Rect(0.35f, 0.75f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		addText("TotalHighScoreTimeValue", Utils.GetTimeToStringSeconds(bestGameTimeSurvival), new Rect(0.89f, 0.75f, 0.52f, 0.0447f), TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
		
		// This follows the same rule as the points record: the times must be equal and the stored
		// best must be above 0.
		if(result.gameTime == bestGameTimeSurvival && bestGameTimeSurvival>0){
			addElement("NewRecordTotalTime", "UI/Textures/Iconos/NewRecord", new Vector3(0.94f,0.74f,-8), Anchor.center);
		}
		
		// This record is per player, so it can differ from the overall time record above and gets
		// its own icon row.
		float bestGameTimeSurvivalPlayer = GameConfig.GetBestSurvivalTimePlayer(Court.GetActivePlayer());
		
		addText("MejorTiempoJugador", LocalizationManager.GetTextById(107), new Rect(0.35f, 0.72f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		addText("MejorTiempoJugadorValue", Utils.GetTimeToStringSeconds(bestGameTimeSurvivalPlayer), new Rect(0.89f, 0.72f, 0.52f, 0.0447f), TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
		
		// The icon row sits 0.03 below the previous one, matching the spacing of the text rows at
		// 0.78, 0.75 and 0.72.
		if(result.gameTime == bestGameTimeSurvivalPlayer && bestGameTimeSurvivalPlayer>0){
			addElement("NewRecordTotalPlayerTime", "UI/Textures/Iconos/NewRecord", new Vector3(0.94f,0.71f,-8), Anchor.center);
		}
		
		// RESUMEN
		
		addElement("LineaSeparadora", "UI/Textures/Varios/LineaPuntos", new Vector3(0.63f,0.67f,-8), Anchor.center);
		
		addText("TiempoJuego", LocalizationManager.GetTextById(112), new Rect(0.35f, 0.65f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		// Utils.GetTimeToStringSeconds is the single formatter for every time on this screen, so
		// all times share one format.
		addText("TiempoJuegoValue", Utils.GetTimeToStringSeconds(result.gameTime), new Rect(0.89f, 0.65f, 0.52f, 0.0447f), TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
		
		
		addText("PuntuacionJugador", LocalizationManager.GetTextById(106), new Rect(0.35f, 0.62f, 0.52f, 0.0447f), TextAlignment.Left, true, Color.white, TextElement.FontSize.Small);
		addText("PuntuacionJugadorValue", result.points + " " + LocalizationManager.GetTextById(87), new Rect(0.89f, 0.62f, 0.52f, 0.0447f), TextAlignment.Right, true, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
		
		
		//LINEA BANDA/RESULTADOS
		
		GameObject container = addElement("Base", "UI/Textures/Varios/BaseSurvival", new Vector3(0.5f,0.34f,-8), Anchor.center, null, true);
		
		
		// Children of the container are positioned in its local space. Icons sit at x -0.38 and
		// step down about 0.19 to 0.2 per row, and the labels and values below reuse the same y
		// values so each row lines up.
		addElement("Rack", "UI/Textures/Varios/rack", new Vector3(-0.38f,0.39f,-7), Anchor.center, container.transform);
		addElement("Balon", "UI/Textures/Balones/Balon", new Vector3(-0.38f,0.20f,-7), Anchor.center, container.transform);
		addElement("Tricolor", "UI/Textures/Balones/Tricolor", new Vector3(-0.38f,0.01f,-7), Anchor.center, container.transform);
		addElement("BalonEstela", "UI/Textures/Balones/BalonEstela", new Vector3(-0.38f,-0.19f,-7), Anchor.center, container.transform);
		addElement("ChronoBig", "UI/Textures/Varios/ChronoBig", new Vector3(-0.38f,-0.39f,-7), Anchor.center, container.transform);
		
		addText("RacksCompletos", LocalizationManager.GetTextById(69), new Rect(0f, 0.41f, 0.52f, 0.0447f), TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium, container.transform);
		addText("Balones", LocalizationManager.GetTextById(70), new Rect(0f, 0.21f, 0.52f, 0.0447f), TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium, container.transform);
		addText("BalonesMulticolor", LocalizationManager.GetTextById(71), new Rect(0f, 0.02f, 0.52f, 0.0447f), TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium, container.transform);
		addText("Estelas", LocalizationManager.GetTextById(72), new Rect(0f, -0.17f, 0.52f, 0.0447f), TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium, container.transform);
		addText("Fallos", LocalizationManager.GetTextById(109), new Rect(0f, -0.37f, 0.52f, 0.0447f), TextAlignment.Center, true, Color.white, TextElement.FontSize.Medium, container.transform);
		
		
		addText("RacksCompletosValue", result.racks.ToString(), new Rect(0.42f, 0.41f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium, container.transform);
		addText("BalonesValue", result.scored.ToString(), new Rect(0.42f, 0.21f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium, container.transform);
		addText("BalonesMulticolorValue", result.tricolor.ToString(), new Rect(0.42f, 0.02f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium, container.transform);
		addText("EstelasValue", result.trails.ToString(), new Rect(0.42f, -0.17f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium, container.transform);
		// The extra time is the game time minus Blackboard.survivalGameTime. For example, 95 minus
		// 60 gives 35 seconds, which is shown with a leading "+".
		addText("FallosValue", "+" + Utils.GetTimeToStringSeconds(result.gameTime - Blackboard.survivalGameTime) , new Rect(0.42f, -0.37f, 0.52f, 0.0447f), TextAlignment.Right, true, Color.white, TextElement.FontSize.Medium, container.transform);
		
		//BOTONES RRSS
		
		addText("Compartir", LocalizationManager.GetTextById(151), new Rect(0.07f, 0.077f, 0.52f, 0.2f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Medium);
		//RRSS
		addElement("Twitter", "UI/Textures/Botones/twitterButton", new Vector3(0.79f,0.065f,-8), Anchor.center).AddComponent<ButtonControl>().OnEvent = delegate{
			AnalyticServicesManager.Instance.GameEvent("MenuResultados_ShareOnTwitter");	
			// The (int) cast truncates toward zero, so a points value of 1234.9 would be published
			// as 1234.
			SocialNetworkTools.TwitterPublishScore((int)result.points,Court.GetActivePlayer());
		};
		addElement("Facebook", "UI/Textures/Botones/facebookButton", new Vector3(0.48f,0.065f,-8), Anchor.center).AddComponent<ButtonControl>().OnEvent = delegate{
			// An analytics event is logged before publishing, mirroring the Twitter button.
			AnalyticServicesManager.Instance.GameEvent("MenuResultados_ShareOnFacebook");
			SocialNetworkTools.FacebookPublishScore((int)result.points,Court.GetActivePlayer());
		};
		
		// The interstitial is requested only after every element has been added, as the last step
		// of Start.
		Interstitial.instance.Show();
		
		
	}
	
}
