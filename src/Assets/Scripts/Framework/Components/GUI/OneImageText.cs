/*
 * Makes a single-image button with localized text and a shadow drawn over it. Init creates a
 * TextElement child and keeps its "text" and "Shadow_text" GUIText parts. It places both by the
 * Blackboard screen ratios. ButtonTouched and ButtonReleased nudge and tint the image and move the
 * main text with it.
 */
using UnityEngine;

public class OneImageText : Button
{
    #region Variables
    protected GUIText m_guiText;
    protected GUIText m_guiTextShadow;
    protected GUITexture m_guiTexture;
    protected float m_ratioX;
    protected float m_ratioY;
    #endregion


    #region Interface methods
    /// <summary>
    /// The text element must already contain children named "text" and "Shadow_text", or the
    /// lookups fail.
    /// </summary>
    public void Init(Vector2 pos, string action, string image, int textId, Rect textPosition)
    {
        InitOneImage(pos, action, image);
        m_buttonState = ButtonState.Iddle;

        GameObject text = new GameObject();
        text.AddComponent<TextElement>().Init(LocalizationManager.GetTextById(textId), textPosition, Blackboard.BaseScreenRes, TextAlignment.Center, true);
        text.name = name;
        m_guiText = text.transform.Find("text").GetComponent<GUIText>();
        m_guiTextShadow = text.transform.Find("Shadow_text").GetComponent<GUIText>();

        m_guiTexture = m_mainTextureObj.GetComponent<GUITexture>();

        // The text is lowered by half the image offset and then scaled to the screen; e.g.
        // position (10,20), an offset y of 8 and both ratios 2 give a text offset of (20,48) and a
        // shadow offset of (28,40).
        textPosition.y += m_offSetImage.y / 2f;
        m_guiText.pixelOffset = new Vector2(textPosition.x * Blackboard.xRatio, textPosition.y * Blackboard.yRatio);
        
        // The shadow sits 4 base units right and 4 down of the text, scaled the same way.
        m_guiTextShadow.pixelOffset = new Vector2(textPosition.x * Blackboard.xRatio + (4 *Blackboard.xRatio), textPosition.y * Blackboard.yRatio - (4 *Blackboard.yRatio));
        text.transform.parent = gameObject.transform;
        text.transform.position = Vector3.zero;
        text.transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// This undoes ButtonTouched's move and brightening, shifting from the current values, so the
    /// two calls must alternate.
    /// </summary>
    public override void ButtonReleased()
    {
        Rect pos = m_guiTexture.pixelInset;
        pos.y = pos.y + 3;
        pos.x--;

        Vector2 txtPos = m_guiText.pixelOffset;
        txtPos.y = txtPos.y + 3;
        txtPos.x--;

        Color c = m_guiTexture.color;
        c.a = 0.5f;
        c.r = c.r - 0.2f;
        c.g = c.g - 0.2f;
        c.b = c.b - 0.2f;

        m_guiTexture.color = c;
        m_guiTexture.pixelInset = pos;

        m_guiText.pixelOffset = txtPos;
    }


    public override void ButtonTouched()
    {
        // This reads the same GUITexture that Init cached in m_guiTexture, fetched again from the
        // main texture object.
        Rect pos = m_mainTextureObj.GetComponent<GUITexture>().pixelInset;
        pos.y = pos.y - 3;
        pos.x++;

        Vector2 txtPos = m_guiText.pixelOffset;
        txtPos.y = txtPos.y - 3;
        txtPos.x++;

        Color c = m_mainTextureObj.GetComponent<GUITexture>().color;
        c.a = 0.5f;
        c.r = c.r + 0.2f;
        c.g = c.g + 0.2f;
        c.b = c.b + 0.2f;

        m_guiTexture.color = c;
        m_guiTexture.pixelInset = pos;

        m_guiText.pixelOffset = txtPos;       
    }
    #endregion
}
