/*
 * Makes a single-image button whose colour pulses steadily in grey. Update rewrites the colour
 * each frame, so the 0.2 brightening from ButtonTouched and ButtonReleased does not last past the
 * next frame. Only the position nudge and the 0.5 alpha persist.
 */
using UnityEngine;

public class OneImageShinning : Button
{
    private GUITexture m_mainTexture;
    private float m_totalTime;

    #region Interface methods
	public void Init (Vector2 position, string action, string imageTexture, string secondaryTexture, ButtonType type)
	{
		InitOneImage(position, action, imageTexture);
		m_buttonState = ButtonState.Iddle;
        m_totalTime = 0;
	}


	/// <summary>
	/// Like the other handler, this shifts from the current inset, so touched and released must
	/// alternate to keep the image in place.
	/// </summary>
	public override void ButtonReleased ()
	{
        if ( !m_mainTexture)
        {
            m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>();
        }

        Rect pos = m_mainTexture.pixelInset;
        pos.y = pos.y + 3;
        pos.x--;

        Color c = m_mainTexture.color;
        c.a = 0.5f;
        c.r = c.r - 0.2f;
        c.g = c.g - 0.2f;
        c.b = c.b - 0.2f;

        m_mainTexture.color = c;
        m_mainTexture.pixelInset = pos;
	}


    public override void ButtonTouched()
    {
        if (!m_mainTexture)
        {
            m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>();
        }

        Rect pos = m_mainTexture.pixelInset;
        pos.y = pos.y - 3;
        pos.x++;

        Color c = m_mainTexture.color;
        c.a = 0.5f;
        c.r = c.r + 0.2f;
        c.g = c.g + 0.2f;
        c.b = c.b + 0.2f;

        m_mainTexture.color = c;
        m_mainTexture.pixelInset = pos;
            
    }
    #endregion

    /// <summary>
    /// Update may run before either handler, so it looks up the MainTexture child itself.
    /// </summary>
    public void Update() {

        m_totalTime += Time.deltaTime;

        if (!m_mainTexture)
        {
            m_mainTexture = transform.Find("MainTexture").GetComponent<GUITexture>();
        }

        Color c = m_mainTexture.color;
        // 180 plus 37·cos(3t) runs from 143 to 217, so the clamp only caps the top at 205;
        // dividing by 255 gives a grey between about 0.56 and 0.80, cycling about every 2.1
        // seconds.
        float cosTime = 180 + Mathf.Cos(m_totalTime * 3) * 37;
        cosTime = Mathf.Clamp(cosTime, 131, 205);
        cosTime = cosTime / 255;
        c.r = cosTime;
        c.g = cosTime;
        c.b = cosTime;

        m_mainTexture.color = c;
    }
}
