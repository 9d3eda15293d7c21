/*
 * Makes a button that looks pressed by squashing its textures instead of swapping them. Init
 * captures the normal insets and derives 80%-height pressed insets. AddExtraImage then centres an
 * extra image inside the main texture. ButtonTouched and ButtonReleased switch all three textures
 * between the stored normal and pressed rectangles.
 */
using UnityEngine;

public class FlattenedImage : Button
{
    private GameObject m_extraImageObj;
    private Rect m_mainTextureBounds;
    private Rect m_secondTextureBounds;
    private Rect m_mainTextureBoundsFlattened;
    private Rect m_secondTextureBoundsFlattened;
    private Rect m_initExtraImagePos;
    private Rect m_pressedExtraImagePos;
    private string m_extraImage;

    #region Interface methods
    /// <summary>
    /// The order matters: the base Init must create the textures before their insets are read,
    /// m_extraImage must be set before AddExtraImage uses it, and ButtonReleased needs the extra
    /// image object AddExtraImage creates.
    /// </summary>
    public void Init(Vector2 position, string action, string imageTexture, string secondaryTexture, string extraImage, ButtonType type)
    {
        Init(position, action, imageTexture, secondaryTexture, type);
        m_extraImage = extraImage;

        m_mainTextureBounds = m_mainTextureObj.GetComponent<GUITexture>().pixelInset;
        m_secondTextureBounds = m_secondTextureObj.GetComponent<GUITexture>().pixelInset;

        m_mainTextureBoundsFlattened = m_mainTextureBounds;
        m_mainTextureBoundsFlattened.height = m_mainTextureBoundsFlattened.height * 0.8f;

        // The wider second texture is centred horizontally on the main one and raised by 40% of
        // the height difference; e.g. main 100x50 at (0,0) and second 120x70 give x -10, y -8,
        // width 120, height 56.
        m_secondTextureBoundsFlattened.x = m_mainTextureBounds.x - (m_secondTextureBounds.width - m_mainTextureBounds.width) * 0.5f;
        m_secondTextureBoundsFlattened.y = m_mainTextureBounds.y - (m_secondTextureBounds.height - m_mainTextureBounds.height) * 0.4f;
        m_secondTextureBoundsFlattened.width = m_secondTextureBounds.width;
        m_secondTextureBoundsFlattened.height = m_secondTextureBounds.height * 0.8f;

        AddExtraImage();

        ButtonReleased();
    }


    /// <summary>
    /// The extra image's inset is recentred within the main texture's size; e.g. main width 100 and
    /// image width 40 give x 30.
    /// </summary>
    public void AddExtraImage()
    {
        m_extraImageObj = new GameObject();
        m_extraImageObj.name = "extraImage";

        m_extraImageObj.AddComponent<GuiElement>().InitInsideParent(new Vector2(10, -5), "ExtraTexture", m_extraImage, new Vector2(m_mainTextureBounds.width, m_mainTextureBounds.height));

        Rect original = m_extraImageObj.transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset;
        m_initExtraImagePos.x = (m_mainTextureBounds.width - original.width) / 2;
        m_initExtraImagePos.y = (m_mainTextureBounds.height - original.height) / 2;
        m_initExtraImagePos.width = original.width;
        m_initExtraImagePos.height = original.height;
        m_extraImageObj.transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset = m_initExtraImagePos;

        m_pressedExtraImagePos = m_initExtraImagePos;
        // The pressed image keeps the centred x but is 70% of its height and takes a fixed y of
        // 0.35 rather than a scaled one.
        m_pressedExtraImagePos.height = m_pressedExtraImagePos.height * 0.7f;
        m_pressedExtraImagePos.y = 0.35f;
        m_extraImageObj.transform.parent = gameObject.transform;

        // A z of 3 orders the extra image against the button's other GUI textures.
        m_extraImageObj.transform.Find("MainTexture").transform.localPosition = new Vector3(0, 0, 3);

    }

    public override void ButtonTouched()
    {
        m_mainTextureObj.GetComponent<GUITexture>().pixelInset = m_mainTextureBoundsFlattened;
        m_secondTextureObj.GetComponent<GUITexture>().pixelInset = m_secondTextureBoundsFlattened;
        m_extraImageObj.transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset = m_pressedExtraImagePos;
    }


    public override void ButtonReleased()
    {
        m_mainTextureObj.GetComponent<GUITexture>().pixelInset = m_mainTextureBounds;
        // A zero-size inset keeps the second texture invisible while the button is not pressed.
        m_secondTextureObj.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, 0, 0);
        m_extraImageObj.transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset = m_initExtraImagePos;
    }

    #endregion
}
