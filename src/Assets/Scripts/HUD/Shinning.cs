/*
 * Pulses a HUD texture's transparency over time; Init must run before Update, which reads the
 * texture Init fetches.
 */
using UnityEngine;

public class Shinning : GuiElement {
	protected GUITexture m_mainTexture;
	protected bool m_bottomEfect;
	protected Vector2 m_initialSize;
	protected float totalTime;


	public Shinning() {
	}

	public void Init(Vector2 position, string objectName, string imageName) {
		base.Init(position, objectName, imageName);
		m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>();
		m_initialSize = new Vector2(m_mainTexture.pixelInset.width, m_mainTexture.pixelInset.height);
		totalTime = 0f;
	}
	public void Update() {
		totalTime += Time.deltaTime;

		Color color = m_mainTexture.color;

		// Alpha swings between 0.2 and 0.8, starting at 0.8, repeating every 2π/4 ≈ 1.57 seconds.
		color.a = 0.5f + Mathf.Cos(totalTime * 4) * 0.3f;

		m_mainTexture.color = color;
	}
}
