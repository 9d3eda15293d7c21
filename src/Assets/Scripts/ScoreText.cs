/*
 * Shows a floating "+text" label that billboards toward the main camera, rises, and is destroyed
 * after 1.2 seconds. Init must run before the first Update, because it fetches the TextMesh and
 * sets the start point.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour 
{
	private Vector3 m_hoopPos;
	private TextMesh m_textMesh;
	private float m_curTime;
	private float m_curLifeTime = 1.2f;
	private bool m_bonus = false;


	// Use this for initialization
	public void Init (Vector3 hoopPos,string text, bool bonus)
	{
		m_hoopPos = hoopPos;
		m_curTime = 0.0f;
		m_bonus = bonus;

		m_textMesh = gameObject.GetComponent<TextMesh>();
		m_textMesh.renderer.material = m_textMesh.renderer.materials[0];
		m_textMesh.renderer.material.color = Blackboard.colorGreenIngame;
		
		transform.position = m_hoopPos;

		// Start point for Update: 0.7 above the hoop, shifted further left for bonus labels. The
		// transform itself stays at the hoop until the first Update.
		m_hoopPos.y += 0.7f;

		if(bonus){
			m_hoopPos.x -= 0.6f;
		} else {
			m_hoopPos.x -= 0.2f;
		}

		m_textMesh.text = "+" + text;

	}

	// Update is called once per frame
	void Update ()
	{
		m_curTime += Time.deltaTime;
		 	
		transform.LookAt (Camera.mainCamera.transform);
		Vector3 curRot = m_textMesh.transform.rotation.eulerAngles;
		curRot.x = 0;
		curRot.z = 0;
		// Keeps only the yaw from LookAt, turned 180 degrees.
		curRot.y += 180;					
		m_textMesh.transform.rotation = Quaternion.Euler(curRot);
		
		Vector3 curPos = m_hoopPos;
		if(m_bonus){	
			// Bonus labels rise 2 units per second instead of 1.5, so after 1 second a bonus label
			// sits 2.7 above the hoop.
			curPos.y = m_hoopPos.y + m_curTime * 2;
		} else {
			curPos.y = m_hoopPos.y + m_curTime * 1.5f;
		}
		
		m_textMesh.transform.position = curPos; 
		m_curLifeTime -= Time.deltaTime;
		
		
			if(m_curLifeTime < 0.0f){
				Destroy(gameObject);
			}
	}
}
