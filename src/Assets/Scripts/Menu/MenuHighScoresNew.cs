/*
 * Lists play statistics from PlayerPrefs under General, Challenge and Survival headings. Every
 * text is placed at the shared m_rowY, which starts at 0.86 and only falls as AddSection and
 * AddRow run, so the call order is the layout order. Keys that were never saved read as 0, and
 * times go through Utils.GetTimeToStringSeconds.
 */
using UnityEngine;

public class MenuHighScoresNew : BaseScreen
{
	private float m_rowY;

	private void Start()
	{
		m_backButtonScreen = "MenuRecordsNew";

		TextureLibrary.FreeTextures();

		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f,0.5f,-10), Anchor.center, null, true);

		addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f,0.92f,-8), Anchor.center).AddComponent<ButtonControl>().OnEvent = delegate(object _param)
		{
			RootControl.changeScreen("MenuRecordsNew");
		};

		addText("Title", LocalizationManager.GetTextById(14), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center, true);

		// Trace: the first heading is at 0.84, its rows at 0.795, 0.76 and 0.725, and the
		// Challenge heading at 0.67.
		m_rowY = 0.86f;

		// GENERAL
		AddSection(56);
		AddRow(59, PlayerPrefs.GetFloat("PartidasJugadas").ToString());
		AddRow(61, PlayerPrefs.GetFloat("CanastasConsecutivas").ToString());
		AddRow(63, Utils.GetTimeToStringSeconds(PlayerPrefs.GetFloat("TotalTime")));

		// CHALLENGE
		AddSection(57);
		AddRow(67, PlayerPrefs.GetFloat("MejorPuntuacionChallenge") + " " + LocalizationManager.GetTextById(87));
		AddModeRows("Challenge");

		// SURVIVAL
		AddSection(58);
		AddRow(67, PlayerPrefs.GetFloat("MejorPuntuacionSurvivalPoints") + " " + LocalizationManager.GetTextById(87));
		AddRow(74, Utils.GetTimeToStringSeconds(PlayerPrefs.GetFloat("MejorPuntuacionSurvivalTime")));
		AddModeRows("Survival");
	}

	private void AddModeRows(string mode)
	{
		// Keys are the prefix plus the mode, so the mode must match the saved suffix exactly; for
		// example, Canastas plus Challenge reads CanastasChallenge.
		AddRow(70, PlayerPrefs.GetFloat("Canastas" + mode).ToString());
		AddRow(73, PlayerPrefs.GetFloat("CanastasFalladas" + mode).ToString());
		AddRow(71, PlayerPrefs.GetFloat("CanastasTricolor" + mode).ToString());
		AddRow(72, PlayerPrefs.GetFloat("Estelas" + mode).ToString());
		AddRow(62, PlayerPrefs.GetFloat("RacksCompletos" + mode).ToString());
	}

	private void AddSection(int textId)
	{
		m_rowY -= 0.02f;
		addText("Section" + textId, LocalizationManager.GetTextById(textId), new Rect(0.1f, m_rowY, 0.8f, 0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Medium);
		m_rowY -= 0.045f;
	}

	private void AddRow(int textId, string value)
	{
		addText("Label" + textId, LocalizationManager.GetTextById(textId), new Rect(0.12f, m_rowY, 0.52f, 0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
		// Label and value share one y. Names come from the text id, so names such as Label67 and
		// Label70 occur in both sections.
		addText("Value" + textId, value, new Rect(0.89f, m_rowY, 0.52f, 0.0447f), TextAlignment.Right, false, Blackboard.colorOrangeInGame, TextElement.FontSize.Small);
		m_rowY -= 0.035f;
	}
}
