/*
 * Swaps a button between two textures and reports the new state through OnEvent each time the
 * pointer rolls over it. setStateTwo must run first: it records the texture the button already
 * shows as state one and loads state two. Until then both textures are null, so setState would
 * clear the button's texture.
 */
using UnityEngine;

public class TwoStatesButtonControl : ButtonControl
{
	private Texture	m_stateOne;
	private Texture	m_stateTwo;
	private bool 	m_state;
	
	public TwoStatesButtonControl setStateTwo(string _texture)
	{
		// Whatever texture is showing at this call becomes state one, so call this before any
		// setState.
		m_stateOne = guiTexture.texture;
		m_stateTwo = TextureLibrary.GetTexture(_texture);
		
		return this;	
	}
	
	public TwoStatesButtonControl setState(bool _state)
	{
		m_state = _state;
		
		if(m_state) guiTexture.texture = m_stateTwo;
		else guiTexture.texture = m_stateOne;
		
		return this;
	}
	
	public bool getState()
	{
		return m_state;
	}
	
	public override void OnRollOver()
	{
		// The toggle runs on roll-over rather than on release, and the roll-out and release
		// overrides below do nothing.
		setState(!m_state);
		
		if(OnEvent != null )
		{
			OnEvent(m_state);
		}
	}
	
	public override void OnRollOut()
	{
	}
	
	public override void OnRelease()
	{
	}
}
