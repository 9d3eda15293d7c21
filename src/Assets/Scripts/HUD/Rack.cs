/*
 * Builds the HUD row for one rack: a background image inside the parent bounds, a label with the
 * rack number, and one ball icon for each non-negative entry in results. Negative entries leave
 * their slot empty. The pixel inset is converted back to base-resolution units so the label can be
 * placed in the same units the other elements use.
 */
using UnityEngine;

public class Rack : GuiElement {
	private GameObject m_background;
	private GameObject[] m_balls;
	private sbyte[] m_racksResult;


	private Vector2 m_ballBasePos;
	private Rect m_rackPos;
	private Rect m_parentBounds;

	public Rack() {
	}

	public void Init(Vector2 position, Rect parentBounds, sbyte[] results, string imageName, int rackNumber) {
		m_imageName = imageName;
		m_parentBounds = parentBounds;
		m_positionOriginal = position;

		base.InitInsideParent(position, "Rack_" + rackNumber.ToString(), m_imageName, new Vector2(parentBounds.width, parentBounds.height));

		m_racksResult = results;

		transform.Find("MainTexture").transform.localPosition = new Vector3(0f, 0f, 1f);

		m_rackPos = transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset;
		// Converts the rack's screen pixels to base-resolution units, dividing by the screen size
		// and multiplying by BaseScreenRes.
		m_rackPos.x = (m_rackPos.x / Screen.width) * Blackboard.BaseScreenRes.x;
		m_rackPos.y = (m_rackPos.y / Screen.height) * Blackboard.BaseScreenRes.y;

		m_rackPos.width = (m_rackPos.width / Screen.width) * Blackboard.BaseScreenRes.x;
		m_rackPos.height = (m_rackPos.height / Screen.height) * Blackboard.BaseScreenRes.y;

		// Converts the parent bounds to base units as well, and moves y to the top-left-origin
		// convention by subtracting from the base height and then the bounds' height.
		parentBounds.width = (parentBounds.width / Screen.width) * Blackboard.BaseScreenRes.x;
		parentBounds.height = (parentBounds.height / Screen.height) * Blackboard.BaseScreenRes.y;
		parentBounds.y = Blackboard.BaseScreenRes.y - parentBounds.y;
		parentBounds.y += -parentBounds.height;

		float auxPosY = position.y;

		m_ballBasePos.x = parentBounds.x + position.x;
		m_ballBasePos.y = parentBounds.y + auxPosY;

		AddRackTextNumber(rackNumber);

		m_balls = new GameObject[5];
		for (int i = 0; i < results.Length; i++) {
			if (m_balls[i] != null) {
				m_balls[i].name = "BALL" + i;
			}
			if (results[i] >= 0) {
				AddBall(i, results[i]);
			}
		}
	}

	private void AddBall(int ballNumber, sbyte scored) {
		GameObject newBall = new GameObject();
		m_balls[ballNumber] = newBall;
		m_balls[ballNumber].name = "BALL_" + ballNumber;
		newBall.transform.parent = transform;
		string image;

		// A value of 1 means scored, and the fifth ball (index 4) gets the colour icon instead.
		// Any other value shows the miss icon.
		if (scored == 1) {
			if (ballNumber == 4) {
				image = "Rack/balon_color";
			} else {
				image = "Rack/balon_ok";
			}
		} else {
			image = "Rack/balon_ko";
		}

		// Each ball is offset 85 + 40 n from the rack's position, so ball 0 sits 85 units right
		// and ball 4 sits 245 units right, all 8 units up.
		Vector2 newPosition = new Vector2(m_positionOriginal.x + (85 + 40 * ballNumber), m_positionOriginal.y + 8);

		GuiElement aux2 = newBall.AddComponent<GuiElement>();
		aux2.InitInsideParent(newPosition, "Ball_" + ballNumber, image, new Vector2(m_parentBounds.width, m_parentBounds.height));
		// A local z of 3, higher than the background's 1, draws the ball icons above the rack
		// image.
		newBall.transform.Find("MainTexture").transform.localPosition = new Vector3(0f, 0f, 3f);
		newBall.transform.parent = transform;
	}

	private void AddRackTextNumber(int rackNumber) {
		GameObject textElementTotalPoints = new GameObject();
		textElementTotalPoints.name = "racktextnumber";

		TextElement textElement = textElementTotalPoints.AddComponent<TextElement>();
		// Anchors the label at the rack's top-left corner in base units, at y + height.
		textElement.Init(rackNumber.ToString(), new Rect(35f, -4f, 56f, 60f), new Vector2(m_rackPos.x, m_rackPos.y + m_rackPos.height), TextAlignment.Center, true);

		textElementTotalPoints.transform.parent = transform;
		textElementTotalPoints.name = "RackNumber_" + rackNumber;
	}
}
