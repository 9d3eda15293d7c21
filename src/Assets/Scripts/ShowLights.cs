/*
 * Brightens the ambient light and two point lights found by name over a set time, then destroys
 * its own object. Init must run before Update. If the ambient red is already at or above the
 * target, the object is destroyed at once. Init works out a per-second rate for each value as the
 * absolute gap to its target divided by the time. Update adds rate times elapsed time, with the
 * elapsed time capped at the total.
 */
using UnityEngine;

public class ShowLights : MonoBehaviour 
{
	public const float m_publicoIntensityEnd = 2.8f;
	public const float m_mainIntensityEnd = 0.6f;
	/// <summary>
	/// Equals 150/255, about 0.588, and is compared only with the red channel.
	/// </summary>
	private const float m_rendererFinalColor = 255.0f / 255.0f * 150.0f/255.0f;

	private GameObject m_mainLight;
	private GameObject m_mainPublicoLight;

	private float m_initMainLightIntensity;
	private float m_initPublicoLightIntensity;
	private float m_curMainLightIntensity;
	private float m_curPublicoLightIntensity;
	private float m_curTime;
	private float m_totalTime;
	private float m_rendererColor;
	private Color m_initRendererColor;

	public void Init (float time)
	{
		m_mainLight = GameObject.Find("Point light");
		m_mainPublicoLight = GameObject.Find("Point light public");

		m_totalTime = time;
		m_curTime = 0.0f;

		m_initRendererColor = RenderSettings.ambientLight;

		if (m_initRendererColor.r >= m_rendererFinalColor) {
			DestroyImmediate(gameObject);
			return;
		}

		// The rate comes from the red channel alone and is applied to all three channels. An
		// ambient red of 0.3 over 2 seconds gives about 0.144 per second.
		m_rendererColor = Mathf.Abs (RenderSettings.ambientLight.r - m_rendererFinalColor)/ m_totalTime;

		m_initMainLightIntensity = m_mainLight.light.intensity;
		m_initPublicoLightIntensity = m_mainPublicoLight.light.intensity;

		m_curMainLightIntensity = Mathf.Abs (m_initMainLightIntensity - m_mainIntensityEnd) / time;
		m_curPublicoLightIntensity = Mathf.Abs (m_initPublicoLightIntensity - m_publicoIntensityEnd) / time;
	}

	void Update () 
	{
		// Capping the elapsed time keeps the last frame from going past the end values.
		m_curTime = Mathf.Min(m_curTime + Time.deltaTime, m_totalTime);
	
		Color rendererColor = RenderSettings.ambientLight;

		rendererColor.r = m_initRendererColor.r + m_rendererColor * m_curTime;
		rendererColor.g = m_initRendererColor.g + m_rendererColor * m_curTime;
		rendererColor.b = m_initRendererColor.b + m_rendererColor * m_curTime;

		RenderSettings.ambientLight = rendererColor;

		m_mainLight.light.intensity = m_initMainLightIntensity + m_curMainLightIntensity * m_curTime;
		m_mainPublicoLight.light.intensity = m_initPublicoLightIntensity + m_curPublicoLightIntensity * m_curTime;

		if (m_curTime >= m_totalTime) {
			Destroy(gameObject);
		}
	}
}
