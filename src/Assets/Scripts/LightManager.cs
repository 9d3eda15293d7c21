/*
 * Fades a black tint on the main camera's "PlaneOnFire" child between m_minDarkness and
 * m_maxDarkness alpha. TurnLightsOn or TurnLightsOff starts a timed fade, and Update must be
 * called every frame to advance it.
 */
using UnityEngine;

public class LightManager
{
	public float m_maxDarkness = 0.39215687f; //Value in RGB / 255
	public float m_minDarkness;
	public float m_transitionTime = 0.7f;
		
	private GameObject m_darkPlane;
	
	public float m_curDarkness;
	private float m_initDarknessTransition;
	private float m_endDarknessTransition;
	
	private float m_curTime;
	private bool m_inTransition;
	
	public LightManager()
	{
		m_darkPlane = Camera.mainCamera.transform.FindChild("PlaneOnFire").gameObject;
		// m_minDarkness is still its default here, so the tint starts at alpha 0. Setting
		// sharedMaterial changes every renderer using that material.
		m_darkPlane.transform.renderer.sharedMaterial.SetColor("_TintColor", new Color(0,0,0, m_minDarkness));
	}

	public void Update()
	{
		if (!m_inTransition) return;
		
		m_curTime += Time.deltaTime;
		// Lerp clamps its factor, so a final frame that overshoots lands exactly on the target.
		// For example, 0.35 seconds into a 0.7-second fade gives the halfway alpha.
		m_curDarkness = Mathf.Lerp(m_initDarknessTransition, m_endDarknessTransition, m_curTime/m_transitionTime);
		
		m_darkPlane.transform.renderer.sharedMaterial.SetColor("_TintColor", new Color(0,0,0, m_curDarkness));
	
		
		
		if(m_curTime >= m_transitionTime)
		{
			m_curTime = 0;
			m_inTransition = false;
		}
		
	}
	
	
	public void TurnLightsOn()
	{
		m_inTransition = true;
		m_curTime = 0;
		// Starting from the current alpha means reversing a fade midway continues smoothly instead
		// of jumping.
		m_initDarknessTransition =  m_darkPlane.transform.renderer.sharedMaterial.GetColor("_TintColor").a;
		m_endDarknessTransition = m_minDarkness;
	}
	

	
	public void TurnLightsOff()
	{
		m_inTransition = true;
		m_curTime = 0;
		m_initDarknessTransition = m_darkPlane.transform.renderer.sharedMaterial.GetColor("_TintColor").a;
		m_endDarknessTransition = m_maxDarkness;
	}
	
}
