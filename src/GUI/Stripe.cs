/*
 * Stretches a textured stripe across the full screen width, converting a top position and height
 * given in base-resolution units into screen-pixel inset values.
 */
using UnityEngine;

public class Stripe : GuiElement
{
    protected GUITexture m_mainTexture;

    public void Init(Vector2 position, string objectName, string imageName, float height)
    {
        base.Init(position, objectName, imageName);

        m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>(); 

        Rect newRect = m_mainTexture.pixelInset;

        gameObject.transform.position = Vector3.zero;

        newRect.x = ( ( position.x ) / Blackboard.BaseScreenRes.x ) * Screen.width;
        newRect.y = ((Blackboard.BaseScreenRes.y - position.y) / Blackboard.BaseScreenRes.y) * Screen.height;
        newRect.width = Screen.width;       
        newRect.height = ( height / Blackboard.BaseScreenRes.y ) * Screen.height;        
        // Inset y grows upward from the bottom, so subtracting the height puts the stripe's top
        // edge at position.y.
        newRect.y -= newRect.height;

        m_mainTexture.pixelInset = newRect;
    }
}
