/*
 * Builds one slide of a help carousel. Init stores the layout values, sets up the slide through
 * the base slider, and hides it at zero scale. It then adds a base image, body text, a centred
 * title, an optional second paragraph and an optional picture. Init also sets the footer
 * rectangle, so it must run before AddFooterNumber, which adds the "n/ total" counter.
 */
using UnityEngine;

public class HelpSlider : Slider
{
    protected Vector2 m_imagePosition;
    protected Rect m_textPosition;
    protected float m_textId;
    protected string m_imageElementName;
    protected Rect m_footerPos;

    public void Init(float yPosition, GameObject carouselParent, string slideName, Vector2 imagePosition, string imageName, Rect textPosition, int textId, int titleText,int sliderNumber,Rect secondText, int secondTextId)
    {
        m_imageElementName = imageName;
        m_imagePosition = imagePosition;
        m_textPosition = textPosition;
        m_textId = textId;
        name = slideName;
        InitSlider(yPosition, carouselParent, slideName, sliderNumber);
        // Read after InitSlider, so it records wherever the base setup placed the slide.
        m_initPosition = new Vector2(transform.position.x, transform.position.y);
        // With zero scale the slide stays invisible until something rescales it.
        gameObject.transform.localScale = Vector3.zero;
        AddImage(new Vector2(61, 167), "UI/Textures/Varios/base");
        transform.Find("Image_base").GetComponent<GuiElement>().AdaptImageRatio();
        AddTextParagraph(textPosition, LocalizationManager.GetTextById(textId), "TextSlider", TextAlignment.Left, false, Color.white, TextElement.FontSize.Small);
        AddTextParagraph(new Rect(180, 195, 270, 46), LocalizationManager.GetTextById(titleText), "TextSlider", TextAlignment.Center, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Big);
        // A second text id of 0 means no second paragraph.
        if (secondTextId != 0)
        {
            AddTextParagraph(secondText, LocalizationManager.GetTextById(secondTextId), "TextSlider", TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small);
        }
        m_footerPos = new Rect(286, 812, 66, 43);
        // An empty image name adds no picture.
        if (imageName != string.Empty)
        {
            AddImage(imagePosition, imageName);
        }
        gameObject.transform.Find("Image_" + slideName).transform.Find("MainTexture").transform.localPosition = new Vector3(0, 0, 3);
        m_transitionTime = 0;
        m_isMoving = false;
        m_state = SliderState.Iddle;
    }


    public override void AddFooterNumber(int itemNumber)
    {
        // The number shown is one more than m_sliderNumber, so with m_sliderNumber 0 and
        // itemNumber 5 the footer reads "1/ 5".
        AddTextParagraph(m_footerPos, (m_sliderNumber + 1).ToString() + "/ " + itemNumber.ToString(), "Footer_Number", TextAlignment.Center, false, TextElement.FontSize.Big);
    }
}
