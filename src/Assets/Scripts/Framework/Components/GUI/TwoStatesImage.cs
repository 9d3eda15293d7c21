/*
 * A Button that toggles on each touch between showing its main texture and its second texture, and
 * ignores release. m_active is true while the second texture is shown; Init starts on the main
 * one, and IsButtonMainState returns m_active as is.
 */
using UnityEngine;

public class TwoStatesImage : Button 
{
	private bool m_active;

	public void Init(Vector2 position, string action, string imageTexture, string secondaryTexture, ButtonType type) 
	{
		base.Init(position,action,imageTexture,secondaryTexture,type);
		SetActive(false);
	}
	
	public override void ButtonReleased()
	{
	
		
	}
	
	public override void ButtonTouched()
	{
		if(m_active)
			SetActive(false);		
		else
			SetActive(true);
	}
	
	
	public void SetActive(bool state)
	{
		m_active=state;
		if(m_active==false)
		{
			m_mainTextureObj.gameObject.active=true;
			m_secondTextureObj.gameObject.active=false;
		}
		else
		{
			m_mainTextureObj.gameObject.active=false;
			m_secondTextureObj.gameObject.active=true;
		}
		
	}
	
	public bool IsButtonMainState()
	{
		return m_active;
	}
	
}
