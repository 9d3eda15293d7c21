/*
 * Moves its object on a rising spiral around a target, at two turns per second, radius 0.5 and one
 * unit up per second. It destroys itself after a second, or as soon as the target is gone.
 */
using UnityEngine;

// Efecto de espiral que gira alrededor del objetivo y desaparece.
public class Effect104Behaviour : MonoBehaviour
{
	private const float m_duration = 1.0f;
	private const float m_radius = 0.5f;
	private const float m_turnsPerSecond = 2.0f;

	private GameObject m_target;
	private float m_time;

	public void Init(GameObject target)
	{
		m_target = target;
		m_time = 0;
	}

	void Update()
	{
		if (!m_target)
		{
			Destroy(gameObject);
			return;
		}

		m_time += Time.deltaTime;
		float angle = m_time * m_turnsPerSecond * 2 * Mathf.PI;
		// Example: at 0.125 s the angle is π/2, which gives an offset of (0, 0.125, 0.5).
		transform.position = m_target.transform.position + new Vector3(Mathf.Cos(angle) * m_radius, m_time, Mathf.Sin(angle) * m_radius);

		if (m_time > m_duration)
		{
			Destroy(gameObject);
		}
	}
}
