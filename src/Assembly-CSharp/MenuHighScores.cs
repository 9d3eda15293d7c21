/*
 * Shows saved statistics on a BaseMenu under a General, a Challenge and a Survival heading, each
 * followed by label/value rows read as floats from PlayerPrefs, where a key that was never saved
 * reads 0. A running y passed by ref to AddRow places the rows 38 units apart, with 20 extra
 * before each later heading.
 */
using UnityEngine;

public class MenuHighScores : BaseMenu
{
	/// <summary>
	/// Matched by index: m_modeTexts[i] labels the value under m_challengeKeys[i] and
	/// m_survivalKeys[i], so the three arrays must keep the same length and order.
	/// </summary>
	private static readonly string[] m_challengeKeys = { "CanastasChallenge", "CanastasFalladasChallenge", "CanastasTricolorChallenge", "EstelasChallenge", "RacksCompletosChallenge" };
	private static readonly string[] m_survivalKeys = { "CanastasSurvival", "CanastasFalladasSurvival", "CanastasTricolorSurvival", "EstelasSurvival", "RacksCompletosSurvival" };
	private static readonly int[] m_modeTexts = { 70, 73, 71, 72, 62 };

	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		//Free texture no longer necessary
		TextureLibrary.FreeTextures();

		base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
		gameObject.name = "MenuHighScores";

		AddButtonOneImage(new Vector2(25, 27), "ATRAS", "UI/Textures/Botones/btnVolver");
		AddTextParagraph(new Rect(131, 70, 377, 43), LocalizationManager.GetTextById(14), "Title", TextAlignment.Center, true);

		// Trace: the heading is at 150 and its rows at 188, 226 and 264, then the Challenge
		// heading is at 284 and its first row at 322.
		float y = 150;
		AddTextParagraph(new Rect(40, y, 560, 40), LocalizationManager.GetTextById(56), "General", TextAlignment.Left, true);
		AddRow(ref y, 59, PlayerPrefs.GetFloat("PartidasJugadas").ToString());
		AddRow(ref y, 61, PlayerPrefs.GetFloat("CanastasConsecutivas").ToString());
		// The format "0" rounds to a whole number, so 12.6 shows as 13.
		AddRow(ref y, 63, PlayerPrefs.GetFloat("TiempoDeJuego").ToString("0"));

		y += 20;
		AddTextParagraph(new Rect(40, y, 560, 40), LocalizationManager.GetTextById(57), "Challenge", TextAlignment.Left, true);
		AddRow(ref y, 25, PlayerPrefs.GetFloat("MejorPuntuacionChallenge").ToString());
		for (int i = 0; i < m_challengeKeys.Length; i++)
			AddRow(ref y, m_modeTexts[i], PlayerPrefs.GetFloat(m_challengeKeys[i]).ToString());

		y += 20;
		AddTextParagraph(new Rect(40, y, 560, 40), LocalizationManager.GetTextById(58), "Survival", TextAlignment.Left, true);
		AddRow(ref y, 25, PlayerPrefs.GetFloat("MejorPuntuacionSurvivalPoints").ToString());
		AddRow(ref y, 74, PlayerPrefs.GetFloat("MejorPuntuacionSurvivalTime").ToString("0"));
		for (int i = 0; i < m_survivalKeys.Length; i++)
			AddRow(ref y, m_modeTexts[i], PlayerPrefs.GetFloat(m_survivalKeys[i]).ToString());
	}

	/// <summary>
	/// y is advanced before drawing, so a row never overlaps the heading drawn at the incoming y.
	/// </summary>
	private void AddRow(ref float y, int textId, string value)
	{
		y += 38;
		AddTextParagraph(new Rect(60, y, 380, 36), LocalizationManager.GetTextById(textId), "Label" + textId, TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
		AddTextParagraph(new Rect(440, y, 160, 36), value, "Value" + textId, TextAlignment.Right, false, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
	}
}
