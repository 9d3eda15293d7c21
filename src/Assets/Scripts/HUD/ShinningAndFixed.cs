/*
 * Fades a HUD texture in linearly from fully transparent to a target alpha over appearTime
 * seconds, then holds it there. The target alpha is 1 unless the five-argument Init sets another
 * value. For example, with appearTime 0.5 and alpha 0.8, the alpha is 0.4 at 0.25 s and stays at
 * 0.8 from 0.5 s on.
 */
using UnityEngine;

public class ShinningAndFixed : GuiElement {
	protected GUITexture m_mainTexture;
	protected bool m_bottomEfect;
	protected Vector2 m_initialSize;
	protected float totalTime;
	protected float m_appearTime;
	float m_curAlpha;
	float m_curTime;
	float m_alpha;

	public ShinningAndFixed() {
	}

	public void Init(Vector2 position, string objectName, string imageName, float appearTime) {
		base.InitHUD(position, objectName, imageName);
		m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>();
		m_initialSize = new Vector2(m_mainTexture.pixelInset.width, m_mainTexture.pixelInset.height);
		m_appearTime = appearTime;
		m_curTime = 0f;

		// Starts fully transparent, so the first Update begins the fade from zero.
		m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>();
		m_curTime = 0f;
		Color col = m_mainTexture.color;
		col.a = 0f;
		m_mainTexture.color = col;
		m_alpha = 1;
	}

	/// <summary>
	/// Runs the basic Init, which sets the target to 1, and then replaces that target.
	/// </summary>
	public void Init(Vector2 position, string objectName, string imageName, float appearTime, float alpha) {
		Init(position, objectName, imageName, appearTime);
		m_alpha = alpha;
	}

	public void Update() {
		Color col = m_mainTexture.color;
		m_curTime += Time.deltaTime;
		if (m_curTime < m_appearTime) {
			m_curAlpha = m_curTime / m_appearTime * m_alpha;
		} else {
			m_curAlpha = m_alpha;
		}
		col.a = m_curAlpha;
		m_mainTexture.color = col;
	}

	void Delete() {
		m_curTime = 0f;
		GameObject.Destroy(gameObject);
	}
}
