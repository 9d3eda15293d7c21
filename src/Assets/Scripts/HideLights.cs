/*
 * Fades the scene's ambient light and a light on the main camera's PlaneOnFire child over a set
 * time, then destroys its own GameObject; Init stores the start values and per-second rates that
 * each Update applies to the clamped elapsed time.
 */
using UnityEngine;

public class HideLights : MonoBehaviour
{
	public const float m_publicoIntensityEnd = 0.0f;
	public const float m_mainIntensityEnd = 0.0f;
	public const float m_rendererFinalColor = 0.3019608f;
	
	private GameObject m_shadowPlane;
	private float m_initMainLightIntensity = 0.0f;
	private float m_initPublicoLightIntensity = 0.0f;
	
	private float m_curMainLightIntensity = 0.0f;
	private float m_curPublicoLightIntensity = 0.0f;
	private float m_curTime = 0.0f;

	private float m_totalTime;
	
	private float m_rendererColor;
	private Color m_initRendererColor;
	
	public HideLights()
	{
	}
	
	public void Init(float time)
	{
		m_shadowPlane = Camera.mainCamera.transform.FindChild("PlaneOnFire").gameObject;
		m_totalTime = time;
		m_curTime = 0.0f;
		m_initRendererColor = RenderSettings.ambientLight;
		// If the ambient red level is already at or below the target, the object is destroyed at
		// once and the rate setup is skipped.
		if (m_initRendererColor.r <= m_rendererFinalColor)
		{
			DestroyImmediate(gameObject);
			return;
		}
		// The rate comes from the red channel only, and Update subtracts it from green and blue
		// too; for example, red 0.8 over 2 s gives about 0.249 per second.
		m_rendererColor = (RenderSettings.ambientLight.r - m_rendererFinalColor) / m_totalTime;
		
		m_initMainLightIntensity = m_shadowPlane.light.intensity;
		m_curMainLightIntensity =  m_initMainLightIntensity / time;
			
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_curTime = Mathf.Min(m_curTime + Time.deltaTime, m_totalTime);

		Color newColor = RenderSettings.ambientLight;
		newColor.r = m_initRendererColor.r - m_rendererColor * m_curTime;
		newColor.g = m_initRendererColor.g - m_rendererColor * m_curTime;
		newColor.b = m_initRendererColor.b - m_rendererColor * m_curTime;
		RenderSettings.ambientLight = newColor;

		m_shadowPlane.light.intensity = m_initMainLightIntensity - m_curMainLightIntensity * m_curTime;
		
		
		if (m_curTime >= m_totalTime)
		{
			Destroy(gameObject);
		}
	}
}
