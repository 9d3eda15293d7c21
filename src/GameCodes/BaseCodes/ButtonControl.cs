/*
 * Hit-tested button. Each frame it re-centres a viewport-space rect on its transform, and unless
 * insterstitialBlocked is set, it registers itself as RootControl.m_current when the pointer is
 * inside. RootControl then calls the roll-over, roll-out and release hooks, and release passes
 * this button to OnEvent.
 */
using UnityEngine;
using System;

public class ButtonControl : BaseControl
{	
	public EventDelegate OnEvent { get; set; }
	
	protected	Rect	m_rect;
	
	private float w,h;
	
	/// <summary>
	/// Static, so while it is true no ButtonControl registers hits.
	/// </summary>
	public static bool insterstitialBlocked = false;
	
	private void Start()
	{
		w = guiTexture.texture.width / Blackboard.BaseScreenRes.x;
		h = guiTexture.texture.height / Blackboard.BaseScreenRes.y;
		m_rect = new Rect(transform.position.x - w*0.5f, transform.position.y - h*0.5f, w,h);
	}
	
	protected virtual void Update()
	{
		// The rect is moved before the block check so it keeps following the button even while
		// input is blocked.
		m_rect.x = transform.position.x - w*0.5f;
		m_rect.y = transform.position.y - h*0.5f;
		
		if(insterstitialBlocked == true) return;
		
		if ( m_rect.Contains( RootControl.mousePosition ) ){
		
			RootControl.m_current = this;
		}
	}
	
	/// <summary>
	/// Lightens colour channels by 0.2, sets alpha to 0.5 and shifts the button 3 base pixels right
	/// and down; OnRollOut takes off the same amounts, so the two calls must come in pairs.
	/// </summary>
	public override void OnRollOver()
	{
		Color c = guiTexture.color;
		c.a = 0.5f;
		c.r += 0.2f;
		c.g += 0.2f;
		c.b += 0.2f;
		guiTexture.color = c;
		transform.position = transform.position + new Vector3(3/Blackboard.BaseScreenRes.x,-3/Blackboard.BaseScreenRes.y,0.0f);
	}
	
	public override void OnRollOut()
	{
		Color c = guiTexture.color;
		c.a = 0.5f;
		c.r -= 0.2f;
		c.g -= 0.2f;
		c.b -= 0.2f;
		guiTexture.color = c;
		transform.position = transform.position - new Vector3(3/Blackboard.BaseScreenRes.x,-3/Blackboard.BaseScreenRes.y,0.0f);
	}
	
	public override void OnRelease()
	{	
		OnRollOut();
		
		if( OnEvent != null ) OnEvent(this);
	}
}
