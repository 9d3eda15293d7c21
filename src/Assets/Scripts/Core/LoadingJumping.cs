/*
 * Makes a GUI texture bounce. Its height follows h = v t + g t² / 2 with v = 800 and g = -1350, so
 * it peaks near 237 pixels at about 0.59 s and lands at about 1.19 s.
 */
using UnityEngine;

public class LoadingJumping : GuiElement {
	private GUITexture m_mainTexture;

	private float m_initVel = 800f;
	private float m_gravity = -1350f;
	private bool m_bottomEfect;
	private Vector2 m_initialSize;
	private float totalTime;

	public LoadingJumping() {
	}

	public void Init(Vector2 position, string objectName, string imageName) {
		base.Init(position, objectName, imageName);
		m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>();
		m_bottomEfect = false;
		m_initialSize = new Vector2(m_mainTexture.pixelInset.width, m_mainTexture.pixelInset.height);
		totalTime = 0f;

	}

	void Update() {
		totalTime += Time.deltaTime;

		float height = m_initVel * totalTime + m_gravity * totalTime * totalTime / 2f;

		Rect rect = m_mainTexture.pixelInset;

		// On landing, time restarts and the texture is squashed for one frame, 10% wider and 10%
		// shorter, and shifted left by half the extra width so it stays centred. The next update
		// after 0.015 s restores it.
		if (height < 0f) {
			totalTime = 0f;
			if (!m_bottomEfect) {
				rect.width = m_initialSize.x * 1.1f;
				rect.height = m_initialSize.y * 0.9f;
				rect.x -= (m_initialSize.x * 0.1f) / 2f;
				m_bottomEfect = true;
			}
		} else if (m_bottomEfect && totalTime > 0.015f) {
			m_bottomEfect = false;
			rect.width = m_initialSize.x;
			rect.height = m_initialSize.y;
			rect.x += (m_initialSize.x * 0.1f) / 2f;
		}

		rect.y = height;
		m_mainTexture.pixelInset = rect;
	}
}
