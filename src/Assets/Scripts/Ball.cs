using UnityEngine;

// Balon de los carros ("Carts/Cart{i}/C{i}_Balon_{j}"). El resultado del tiro se decide antes de lanzarlo (Game.ManageShoot):
// cuando el balon en vuelo llega al aro o al suelo, lo apunta una sola vez.
public class Ball : MonoBehaviour
{
	private const float m_hoopRadius = 0.5f;
	private const float m_floorHeight = 0.12f;
	private const float m_maxFlightTime = 4.0f;

	private Game m_game;
	private HUD m_HUD;
	private byte m_shotType;
	private bool m_isTricolor;
	private int m_ballIndex;
	private bool m_inFlight = false;
	private float m_flightTime;

	public void Shot(Game game, byte shotType, bool isTricolor, int ballIndex, GameObject hudObject, Color trailColor)
	{
		m_game = game;
		m_HUD = hudObject.GetComponent<HUD>();
		m_shotType = shotType;
		m_isTricolor = isTricolor;
		m_ballIndex = ballIndex;
		m_flightTime = 0;
		m_inFlight = true;
	}

	void Update()
	{
		// Hasta que Game.ChangeBalls lo suelta, el balon esta en la mano del jugador
		if (!m_inFlight || rigidbody.isKinematic)
		{
			return;
		}

		m_flightTime += Time.deltaTime;
		Vector3 hoop = Court.GetHoopPosition();
		bool inHoop = Vector3.Distance(transform.position, hoop) < m_hoopRadius;
		bool falling = rigidbody.velocity.y < 0;

		if (inHoop || (falling && transform.position.y < Mathf.Max(hoop.y, m_floorHeight)) || m_flightTime > m_maxFlightTime)
		{
			m_inFlight = false;
			RegisterResult();
		}
	}

	private void RegisterResult()
	{
		if (!m_game)
		{
			return;
		}

		if (m_shotType == (byte)ShotCalculation.ShootType.Ko)
		{
			SoundManager.PlayFloorTouch();
		}
		else
		{
			SoundManager.PlayScoredShoot();
			SoundManager.PlayPeopleScored();
		}

		m_game.RegisterScore(m_shotType, m_isTricolor, m_ballIndex);
		if (m_HUD)
		{
			m_HUD.AddRackResult(m_shotType, m_isTricolor, (byte)m_ballIndex);
		}
	}

	public void ResetBall()
	{
		m_inFlight = false;
		m_game = null;

		rigidbody.isKinematic = true;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;

		Transform trail = transform.Find("trail");
		if (trail)
		{
			Destroy(trail.gameObject);
		}
		Transform fire = transform.Find("FireTrail");
		if (fire)
		{
			Destroy(fire.gameObject);
		}

		renderer.material.shader = Court.GetDiffuseBallShader();
	}
}
