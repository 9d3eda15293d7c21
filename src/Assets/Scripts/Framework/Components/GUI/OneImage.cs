/*
 * Makes a single-image button that gives feedback by nudging and tinting its one texture, except
 * when its action is "WEB", which gets no visual response.
 */
using UnityEngine;

public class OneImage : Button
{
    private GUITexture m_mainTexture;

    #region Interface methods
    public void Init(Vector2 position, string action, string imageTexture, string secondaryTexture, ButtonType type)
    {
        InitOneImage(position, action, imageTexture);
        m_buttonState = ButtonState.Iddle;
    }


    public override void ButtonReleased()
    {
        if (m_action == "WEB")
        {
            return;
        }

        // The texture is fetched on first use and cached, since Init does not set it.
        if (!m_mainTexture)
        {
            m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>();
        }

        // Each call moves relative to the current inset, so touched and released must alternate
        // for the image to return to where it started; released undoes touched's 3-pixel lift and
        // 1-pixel shift and its 0.2 brightening.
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
        if (m_action == "WEB")
        {
            return;
        }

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
}
