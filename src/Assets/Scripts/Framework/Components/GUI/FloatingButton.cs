/*
 * Makes a button whose secondary texture is visible only while it is touched, toggling that
 * texture's active flag and then delegating to the base handlers.
 */
using UnityEngine;

public class FloatingButton : Button
{
    #region Interface methods
    public void Init(Vector2 position, string action, string imageTexture, string secondaryTexture, ButtonType type)
    {
        base.Init(position, action, imageTexture, secondaryTexture, type);
        // Calling ButtonReleased here makes the secondary texture start hidden.
        ButtonReleased();
    }


    public override void ButtonTouched()
    {
        m_secondTextureObj.gameObject.active = true;
        base.ButtonTouched();
    }


    public override void ButtonReleased()
    {
        m_secondTextureObj.gameObject.active = false;
        base.ButtonReleased();
    }
    #endregion
}
