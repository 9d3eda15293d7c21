/*
 * A pressed-look button like the flattened one, with a chosen state kept in m_active. Touch shows
 * the squashed main texture and the squashed secondary rectangle, and shifts the text. Release
 * restores the main bounds and shows the centred secondary texture only while chosen. Use applies
 * the colour and secondary visibility for the current state, then releases. The state itself
 * changes only through SetChosen and SetNotChosen, which apply it at once.
 */
using UnityEngine;

public class FlattenedTwoStates : Button
{
    private Rect m_mainTextureBounds;
    private Rect m_secondTextureBounds;
    private Rect m_mainTextureBoundsFlattened;
    private Rect m_secondTextureBoundsFlattened;
    private Vector2 m_textOffset;
    private Vector2 m_originalTextPos;
    /// <summary>
    /// Starts false, so Init ends with the secondary texture hidden.
    /// </summary>
    private bool m_active;
    private Color m_activeColor;
    private Color m_initialColor;

    #region Interface methods
    public void Init(Vector2 position, string action, string imageTexture, string secondaryTexture, ButtonType type)
    {
        base.Init(position, action, imageTexture, secondaryTexture, type);

        m_mainTextureBounds = m_mainTextureObj.GetComponent<GUITexture>().pixelInset;
        m_secondTextureBounds = m_secondTextureObj.GetComponent<GUITexture>().pixelInset;

        // Centres the secondary inset inside the main one; for example, main width 100 and
        // secondary width 60 give x 20. Only x and y change, so the pressed rectangle below still
        // uses the secondary texture's own width and height.
        m_secondTextureBounds.x = (m_mainTextureBounds.width - m_secondTextureBounds.width) * 0.5f;
        m_secondTextureBounds.y = (m_mainTextureBounds.height - m_secondTextureBounds.height) * 0.5f;

        m_mainTextureBoundsFlattened = m_mainTextureBounds;
        m_mainTextureBoundsFlattened.height *= 0.8f;

        m_secondTextureBoundsFlattened.x = m_mainTextureBounds.x - (m_secondTextureBounds.width - m_mainTextureBounds.width) * 0.5f;
        m_secondTextureBoundsFlattened.y = m_mainTextureBounds.y - (m_secondTextureBounds.height - m_mainTextureBounds.height) * 0.4f;
        m_secondTextureBoundsFlattened.width = m_secondTextureBounds.width;
        m_secondTextureBoundsFlattened.height = m_secondTextureBounds.height * 0.8f;

        m_textOffset.x = 0;
        m_textOffset.y = (m_mainTextureBoundsFlattened.y - m_secondTextureBoundsFlattened.y) * 0.5f;

        // Half-transparent grey when not chosen, half-transparent green when chosen.
        m_initialColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        m_activeColor = new Color(0.0f, 1.0f, 0.0f, 0.5f);

        ButtonReleased();
    }


    public override void ButtonReleased()
    {
        m_mainTextureObj.GetComponent<GUITexture>().pixelInset = m_mainTextureBounds;
        m_secondTextureObj.GetComponent<GUITexture>().pixelInset = m_active ? m_secondTextureBounds : new Rect(0, 0, 0, 0);
        if (m_textObject != null)
        {
            (m_textObject.GetComponent<TextElement>()).MoveText(m_textOffset);
        }
    }


    public override void ButtonTouched()
    {
        if (m_textObject != null)
        {
            (m_textObject.GetComponent<TextElement>()).MoveText(m_textOffset * -1);
        }
        m_mainTextureObj.GetComponent<GUITexture>().pixelInset = m_mainTextureBoundsFlattened;
        m_secondTextureObj.GetComponent<GUITexture>().pixelInset = m_secondTextureBoundsFlattened;
    }


    /// <summary>
    /// ChangeColor does not flip m_active, so using the button reapplies the current look instead
    /// of toggling it.
    /// </summary>
    public override void ButtonUsed()
    {
        ChangeColor();
        ButtonReleased();
    }


    private void ChangeColor()
    {
        if (m_active)
        {
            m_mainTextureObj.GetComponent<GUITexture>().color = m_activeColor;
            m_secondTextureObj.GetComponent<GUITexture>().pixelInset = m_secondTextureBounds;
        }
        else
        {
            m_mainTextureObj.GetComponent<GUITexture>().color = m_initialColor;
            m_secondTextureObj.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, 0, 0);
        }
    }


    public void SetChosen()
    {
        m_active = true;
        ChangeColor();
    }


    public void SetNotChosen()
    {
        m_active = false;
        ChangeColor();
    }


    public bool IsChosen()
    {
        return m_active;
    }
    #endregion
}
