/*
 * A TextElement with a shadow whose Init replaces the computed position: text is centred
 * horizontally in the unscaled parent size and placed at 0.35 of the leftover height, e.g. parent
 * 300x100 and text 120x40 give (90, 21). The shadow sits (-6, -3) design pixels off.
 */
using UnityEngine;

public class TextElementButton :TextElement 
{
	public void Init(string text, Rect textBounds,Vector2 parentSize, TextAlignment alignment)
	{
		
		Init(text, textBounds,parentSize, alignment, true);
		CalculateInitPositionButton();
	}
	
	public void InitTranslated(int textId, Rect textBounds,Vector2 parentSize, TextAlignment alignment)
	{
		Init(LocalizationManager.GetTextById(textId), textBounds, parentSize, alignment);
	}
	
	protected void CalculateInitPositionButton()
	{
		
		m_initPosition.x=(m_originalParentSize.x-m_textSize.x)*0.5f;
		m_initPosition.y=(m_originalParentSize.y-m_textSize.y)*0.35f;
		
		m_mainText.guiText.pixelOffset=m_initPosition;
		m_mainTextShadow.guiText.pixelOffset=m_initPosition;
		m_mainTextShadow.guiText.pixelOffset=m_initPosition+ new Vector2(-6.0f/m_baseScreenRes.x*Screen.width,-3.0f/m_baseScreenRes.y*Screen.height);
	}
}
