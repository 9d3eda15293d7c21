/*
 * A text button with an extra icon. Init builds the inherited button and then a child GuiElement
 * holding the icon. Touch and release nudge the main texture by a few pixels and shift its colour
 * by 0.2 in opposite directions.
 */
using UnityEngine;

public class OneImageTextIcon : OneImageText
{
    #region
    public OneImageTextIcon()
    {

    }

    public void Init(Vector2 pos, string action, string image, int textId, Rect textPosition, string icon, Vector2 iconPos)
    {
        Init(pos, action, image, textId, textPosition);
        m_ratioX = Screen.width / Blackboard.BaseScreenRes.x;
        m_ratioY = Screen.height / Blackboard.BaseScreenRes.y;
        GameObject iconObject = new GameObject();
        iconObject.name = "newIcon";
        iconObject.AddComponent<GuiElement>().Init(iconPos, "Icon_", icon);
        // A z of 5 layers the icon over GUI elements with lower z. Its inset position is then
        // replaced with iconPos scaled by the screen ratios, overriding the centred inset set by
        // GuiElement.Init.
        iconObject.transform.Find("MainTexture").transform.localPosition = new Vector3(0, 0, 5);
        Rect texPosNew = iconObject.transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset;
        texPosNew.x = iconPos.x * m_ratioX;
        texPosNew.y = iconPos.y * m_ratioY;
        iconObject.transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset = texPosNew;
        iconObject.transform.parent = gameObject.transform;
    }


    public override void ButtonReleased()
    {
        Rect pos = m_mainTextureObj.GetComponent<GUITexture>().pixelInset;
        // Exactly undoes ButtonTouched (3 px up, 1 px left, 0.2 darker), so the two must alternate
        // or position and colour drift.
        pos.y = pos.y + 3;
        pos.x--;

        Color c = m_mainTextureObj.GetComponent<GUITexture>().color;
        c.a = 0.5f;
        c.r = c.r - 0.2f;
        c.g = c.g - 0.2f;
        c.b = c.b - 0.2f;

        m_mainTextureObj.GetComponent<GUITexture>().color = c;
        m_mainTextureObj.GetComponent<GUITexture>().pixelInset = pos;
    }


    public override void ButtonTouched()
    {
        Rect pos = m_mainTextureObj.GetComponent<GUITexture>().pixelInset;
        pos.y = pos.y - 3;
        pos.x++;

        Color c = m_mainTextureObj.GetComponent<GUITexture>().color;
        c.a = 0.5f;
        c.r = c.r + 0.2f;
        c.g = c.g + 0.2f;
        c.b = c.b + 0.2f;

        m_mainTextureObj.GetComponent<GUITexture>().color = c;
        m_mainTextureObj.GetComponent<GUITexture>().pixelInset = pos;
    }
    #endregion
}
