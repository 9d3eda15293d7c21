/*
 * Builds and drives a rack panel of HUD texts for rack number, player name, points title, points
 * and a countdown, under the parent HUD's object. Init must run before Show, Hide or Update, since
 * it creates the objects and looks up each text's GUIText and its shadow GUIText. Update counts
 * the time down each frame and writes time and points into the shadow texts. AddSeconds and
 * SetPoints only change stored values, which the next Update displays.
 */
using UnityEngine;

public class HUDRack
{
	/// <summary>
	/// Start of the countdown; Update truncates it to an int, so the display begins at 60.
	/// </summary>
	private const float m_initialTime = 60.8f;

	private GameObject m_HUDRack;
	private GameObject m_background;
	private GameObject m_rackNumber;
	private GameObject m_playerName;
	private GameObject m_pointsTitle;
	private GameObject m_points;
	private GameObject m_time;

	private GUIText m_rackNumberText;
	private GUIText m_rackNumberTextShadow;
	private GUIText m_playerNameText;
	private GUIText m_playerNameTextShadow;
	private GUIText m_pointsTitleText;
	private GUIText m_pointsTitleTextShadow;
	private GUIText m_pointsText;
	private GUIText m_pointsTextShadow;
	private GUIText m_timeText;
	private GUIText m_timeTextShadow;

	private float m_currentTime;
	private int m_pointNumber;
	private HUD   m_parentHUD;


	public void Init(HUD hud)
	{
		m_parentHUD = hud;

		m_HUDRack = new GameObject();
		m_HUDRack.name = "HUDRack";
		m_HUDRack.transform.parent = m_parentHUD.gameObject.transform;

		m_background = new GameObject();
		m_background.name = "background";

		m_rackNumber = m_parentHUD.AddHUDTextToParent("rackNumber", "Rack", new Rect(85, 10, 65, 30), TextAlignment.Left, m_HUDRack);
		m_playerName = m_parentHUD.AddHUDTextToParent("playerName", "Player One", new Rect(172, 16, 180, 35), TextAlignment.Left, m_HUDRack);
		m_pointsTitle = m_parentHUD.AddHUDTextToParent("pointsTitle", "Points", new Rect(380, 5, 100, 35), TextAlignment.Left, m_HUDRack);
		m_points = m_parentHUD.AddHUDTextToParent("points", "0", new Rect(415, 40, 810, 45), TextAlignment.Left, m_HUDRack);
		m_time = m_parentHUD.AddHUDTextToParent("time", "60", new Rect(87, 48, 53, 44), TextAlignment.Left, m_HUDRack);

		// Autodestroy Texts
		Object.Destroy(m_time.transform.Find("text").gameObject);
		Object.Destroy(m_points.transform.Find("text").gameObject);
		Object.Destroy(m_rackNumber.transform.Find("text").gameObject);

		// Object.Destroy above takes effect only after the current frame, so these lookups still
		// find the text children of rackNumber, points and time, including the ones being
		// destroyed.
		m_rackNumberText = m_rackNumber.transform.FindChild("text").gameObject.GetComponent<GUIText>();
		m_playerNameText = m_playerName.transform.FindChild("text").GetComponent<GUIText>();
		m_pointsTitleText = m_pointsTitle.transform.FindChild("text").GetComponent<GUIText>();
		m_pointsText = m_points.transform.FindChild("text").GetComponent<GUIText>();
		m_timeText = m_time.transform.FindChild("text").GetComponent<GUIText>();

		m_rackNumberTextShadow = m_rackNumber.transform.FindChild("Shadow_text").GetComponent<GUIText>();
		m_playerNameTextShadow = m_playerName.transform.FindChild("Shadow_text").GetComponent<GUIText>();
		m_pointsTitleTextShadow = m_pointsTitle.transform.FindChild("Shadow_text").GetComponent<GUIText>();
		m_pointsTextShadow = m_points.transform.FindChild("Shadow_text").GetComponent<GUIText>();
		m_timeTextShadow = m_time.transform.FindChild("Shadow_text").GetComponent<GUIText>();

		m_currentTime = m_initialTime;
		m_pointNumber = 0;
	}

	public void Show()
	{
		m_HUDRack.SetActiveRecursively(true);
		m_HUDRack.active = true;
	}

	public void Hide()
	{
		m_HUDRack.active = false;
		// Deactivates the root and all of its children.
		m_HUDRack.SetActiveRecursively(false);
		m_HUDRack.active = false;
	}

	public void Update()
	{
		// The time is not clamped, so it keeps falling below zero; the int cast truncates toward
		// zero, so 59.9 shows 59 and -0.5 shows 0.
		m_currentTime -= Time.deltaTime;
		m_timeTextShadow.text = ((int)m_currentTime).ToString();

		m_pointsTextShadow.text = m_pointNumber.ToString();
	}

	public void AddSeconds(float seconds)
	{
		// Negative seconds shorten the countdown.
		m_currentTime += seconds;
	}

	public void SetPoints(int points)
	{
		m_pointNumber = points;
	}
}
