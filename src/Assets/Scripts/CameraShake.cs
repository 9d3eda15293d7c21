/*
 * Jitters the main camera's local position on the X and Z axes for a set time and then restores
 * it. Init starts a shake, and Update applies a new random offset every frame until the timer runs
 * out.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{

	public float m_intensity= 0.08f;
	private float m_time = 0;
	private float m_curTime = 0;
	private GameObject m_mainCamera;
	private Vector3 m_initCameraPos;
	private Vector3 m_lastCamPos;
	private bool m_alive = false;
	/// <summary>
	/// Looks the camera up by the name Main Camera; if no such object exists, the position reads
	/// fail.
	/// </summary>
	public void Init(float time,float intensity)
	{
		m_mainCamera = GameObject.Find("Main Camera");
		m_initCameraPos = m_mainCamera.transform.localPosition;
		m_lastCamPos = m_mainCamera.transform.position;
		m_curTime = time;
		m_intensity = intensity;
		m_alive = true;
	}

	void Update()
	{
		if(m_alive == false)
		{
			return;
		}

		// On the first frame after the timer drops below zero, the base position is restored and
		// the shake stops.
		if(m_curTime < 0)
		{
			m_mainCamera.transform.localPosition = m_initCameraPos;
			m_alive = false;
			return;
		}
		m_curTime -= Time.deltaTime;

		Vector3 rndVect = new Vector3();
		rndVect.x = Random.Range(m_intensity*-1,m_intensity);
		rndVect.z = Random.Range(m_intensity*-1,m_intensity);

		// If something else moved the camera since the last frame, its new position becomes the
		// base that the offset is added to.
		if(m_lastCamPos!=m_mainCamera.transform.localPosition)
		{
			m_initCameraPos = m_mainCamera.transform.localPosition;
		}
		m_mainCamera.transform.localPosition = m_initCameraPos + rndVect;

		m_lastCamPos = m_mainCamera.transform.localPosition;

	}

}
