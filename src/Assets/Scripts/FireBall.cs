/*
 * Makes a flame effect follow a ball, showing it only while the ball renders and placing it at the
 * ball's DummyFire child.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{

    private GameObject m_ball;
    private GameObject m_dummyFire;

    /// <summary>
    /// Update does nothing until this is called; the ball must have a child named DummyFire.
    /// </summary>
    public void Init(GameObject ballHighDetail)
    {
        m_ball = ballHighDetail;
        m_dummyFire = m_ball.transform.FindChild("DummyFire").gameObject;
    }

    void Update()
    {
      if (!m_ball)
        return;
      foreach (Renderer flame in GetComponentsInChildren<Renderer>())
        flame.enabled = m_ball.renderer.enabled;

        // X and Z come from the DummyFire child, and Y comes from the ball plus the fixed offset
        // in Blackboard.fireBallPos.
        gameObject.transform.position = new Vector3(m_dummyFire.transform.position.x, m_ball.transform.position.y + Blackboard.fireBallPos.y, m_dummyFire.transform.position.z);

    }
}
