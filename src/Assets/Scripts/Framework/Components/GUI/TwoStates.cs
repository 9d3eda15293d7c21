/*
 * A Button that keeps a chosen flag in the base m_used field and tints its texture with
 * m_activeColor when chosen and m_initialColor otherwise. A touch lowers the texture 5 pixels at
 * alpha 0.5 and a release raises it 5 pixels at alpha 0.35, so only paired calls cancel out; Init
 * and ButtonUsed each add a release of their own.
 */
using UnityEngine;

public class TwoStates : Button 
{

	Color m_initialColor= new Color(0.5f,0.5f,0.5f,0.5f);
	Color m_activeColor= new Color(0.8352941f,0.36862746f,0.13725491f,0.5f);

	public void Init(Vector2 position, string action, string imageTexture, string secondaryTexture, ButtonType type) 
	{
		base.Init(position,action,imageTexture,secondaryTexture,type);
		ButtonReleased();

	}
	
	public override void ButtonReleased()
	{
		Rect rect=m_mainTextureObj.GetComponent<GUITexture>().pixelInset;
		rect.y+=5;
		
		Color color=m_mainTextureObj.GetComponent<GUITexture>().color;
		color.a=0.35f;
		m_mainTextureObj.GetComponent<GUITexture>().color=color;
		
		m_mainTextureObj.GetComponent<GUITexture>().pixelInset=rect;
		base.ButtonReleased();
	}
	
	public override void ButtonTouched()
	{
		Rect rect=m_mainTextureObj.GetComponent<GUITexture>().pixelInset;
		rect.y-=5;
		
		Color color=m_mainTextureObj.GetComponent<GUITexture>().color;
		color.a=0.5f;
		m_mainTextureObj.GetComponent<GUITexture>().color=color;


		m_mainTextureObj.GetComponent<GUITexture>().pixelInset=rect;
		
		base.ButtonTouched();
	}
	
	public override void ButtonUsed()
	{
		ChangeColor();
		ButtonReleased();
	}
	
	/// <summary>
	/// Replaces the whole color, alpha included; in ButtonUsed the release that follows then sets
	/// alpha to 0.35.
	/// </summary>
	private void ChangeColor()
	{
		if(m_used==true)
		{
			m_mainTextureObj.GetComponent<GUITexture>().color=m_activeColor;
		}
		else
		{
			m_mainTextureObj.GetComponent<GUITexture>().color=m_initialColor;
		}
	}
	
	public override void SetActive()
	{
		base.SetActive();
		ChangeColor();
	}
	
	public override void SetInactive()
	{
		base.SetInactive();
		ChangeColor();
	}
	
	public void SetChosen()
	{
		m_used=true;
		ChangeColor();
	}
	
	public void SetNotChosen()
	{
		m_used=false;
		ChangeColor();
	}
	
	public bool IsChosen()
	{
		return m_used;
	}
}
