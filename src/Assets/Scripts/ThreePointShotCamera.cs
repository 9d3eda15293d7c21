/*
 * Drives the main camera in four modes kept in m_mode. Awake saves the starting pose that
 * SetInitialPosition restores. SetInitialTransitionCamera starts an intro that LateUpdate blends
 * over m_introTime seconds to a pose looking at a given point. SetStaticCamera places the camera
 * once behind a rack's ball, facing the hoop, and SetFollowingCamera makes LateUpdate ease it
 * every frame to a spot behind the player.
 */
using UnityEngine;

// Camara principal ("Main Camera"): posicion inicial, vuelo de la intro, vista fija de cada carro y seguimiento del jugador entre carros.
public class ThreePointShotCamera : MonoBehaviour
{
	public enum CameraModes
	{
		Initial,
		IntroTransition,
		Static,
		Following
	}

	public struct CameraPosition
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	// Donde queda el balon en cada carro (los de Game.SetBallPositions)
	private static readonly Vector3[] m_rackBallPositions = new Vector3[]
	{
		new Vector3(14.622f, 1.55f, -6.756f),
		new Vector3(8.713f, 1.55f, -4.667f),
		new Vector3(6.995f, 1.55f, -0.05f),
		new Vector3(8.696f, 1.55f, 4.678f),
		new Vector3(14.845f, 1.55f, 7.237f)
	};

	private const float m_staticDistance = 3.2f;	//Distancia de la camara al balon, detras de el
	private const float m_staticHeight = 0.9f;
	private const float m_followDistance = 4.0f;
	private const float m_followHeight = 2.5f;
	private const float m_followSpeed = 3.0f;

	private CameraModes m_mode = CameraModes.Initial;
	private CameraPosition m_initPosition;

	private float m_introTime = 3.8f;
	private float m_curIntroTime;
	private Vector3 m_introStartPosition;
	private Quaternion m_introStartRotation;
	private Vector3 m_introEndPosition;
	private Vector3 m_introLookAt;

	private GameObject m_player;

	void Awake()
	{
		m_initPosition.position = transform.position;
		m_initPosition.rotation = transform.rotation;
	}

	public CameraModes GetCameraMode()
	{
		return m_mode;
	}

	public CameraPosition GetInitCameraPosition()
	{
		return m_initPosition;
	}

	public void SetIntroTime(float time)
	{
		m_introTime = time;
	}

	public void SetInitialPosition()
	{
		m_mode = CameraModes.Initial;
		m_player = null;
		transform.position = m_initPosition.position;
		transform.rotation = m_initPosition.rotation;
	}

	public void SetInitialTransitionCamera(Vector3 position, Quaternion rotation, GameObject player, Vector3 endPosition, Vector3 lookAt)
	{
		m_mode = CameraModes.IntroTransition;
		m_player = player;
		m_curIntroTime = 0;
		m_introStartPosition = position;
		m_introStartRotation = rotation;
		m_introEndPosition = endPosition;
		m_introLookAt = lookAt;
		transform.position = position;
		transform.rotation = rotation;
	}

	public void SetStaticCamera(byte rack)
	{
		m_mode = CameraModes.Static;
		m_player = null;

		// rack % 5 wraps any byte onto the five positions, so rack 7 uses index 2.
		Vector3 ball = m_rackBallPositions[rack % 5];
		Vector3 hoop = Court.GetHoopPosition();
		Vector3 back = ball - hoop;
		back.y = 0;
		back.Normalize();

		// If the hoop were at (17, 3, 0), ball 2 would give a flat back vector of about (-1, 0,
		// -0.005) and a camera at about (3.795, 2.45, -0.066).
		transform.position = ball + back * m_staticDistance + Vector3.up * m_staticHeight;
		transform.LookAt(hoop);
	}

	public void SetFollowingCamera(byte rack, GameObject player)
	{
		m_mode = CameraModes.Following;
		m_player = player;
	}

	void LateUpdate()
	{
		if (m_mode == CameraModes.IntroTransition)
		{
			m_curIntroTime += Time.deltaTime;
			// t climbs from 0 to 1 and then stays at 1, so the camera ends exactly on the end
			// pose; 1.9 s into a 3.8 s intro gives 0.5.
			float t = Mathf.Clamp01(m_curIntroTime / m_introTime);
			Quaternion endRotation = Quaternion.LookRotation(m_introLookAt - m_introEndPosition);
			transform.position = Vector3.Lerp(m_introStartPosition, m_introEndPosition, t);
			transform.rotation = Quaternion.Slerp(m_introStartRotation, endRotation, t);
		}
		else if (m_mode == CameraModes.Following && m_player)
		{
			Vector3 target = m_player.transform.position;
			// Flattened to the floor so the player's height never moves the camera, which looks at
			// a point one unit above it.
			target.y = 0;
			Vector3 hoop = Court.GetHoopPosition();
			Vector3 back = target - hoop;
			back.y = 0;
			back.Normalize();

			Vector3 wanted = target + back * m_followDistance + Vector3.up * m_followHeight;
			// Lerp by deltaTime * 3 closes that share of the gap, about 5% per frame at 60 fps; a
			// frame longer than a third of a second snaps straight to the target.
			transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime * m_followSpeed);
			transform.LookAt(target + Vector3.up);
		}
	}
}
