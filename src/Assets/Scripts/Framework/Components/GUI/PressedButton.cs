/*
 * A Button whose touch lowers its main texture 5 pixels and sets its alpha to 0.5; the release
 * handler is empty, so nothing in this class undoes that, and the release call in Init has no
 * effect.
 */
using UnityEngine;

/// <summary>
/// Boton que tiene un comportamiento especial para la pantalla inGame
/// </summary>
public class PressedButton : Button 
{
	public void Init(Vector2 position, string action, string imageTexture, string secondaryTexture, ButtonType type) 
	{
		base.Init(position,action,imageTexture,secondaryTexture,type);
		ButtonReleased();
	}
	
	public override void ButtonReleased()
	{
		
	}
	
	public override void ButtonTouched()
	{
		base.ButtonTouched();
		Rect rect = m_mainTextureObj.GetComponent<GUITexture>().pixelInset;
		rect.y-=5;
		
		Color color = m_mainTextureObj.GetComponent<GUITexture>().color;
		color.a = 0.5f;
		
		m_mainTextureObj.GetComponent<GUITexture>().color = color;
		
		m_mainTextureObj.GetComponent<GUITexture>().pixelInset = rect;
	}
}
