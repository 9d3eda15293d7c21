/*
 * Tracks the drag of a ball shot as static shared state. AddBallReference must be called first to
 * store the ball, its glow and the game. InitMovement then records where the touch and the ball
 * start, and unlocks the power bar. Each later Update casts a ray from the camera through the
 * touch point against layer 13 and moves the ball to the hit. It then adds the ball's upward
 * movement since the previous call to the power bar, or ends the drag when the gesture is None or
 * Slide.
 */
using UnityEngine;

public static class MovingBall
{
    public struct PointInfo
    {
        public Vector2 point;

        public float time;

        public PointInfo(Vector2 newPoint, float newTime)
        {
            point = newPoint;
            time = newTime;
        }
    }

    private static Vector3 m_initPos;

    private static Vector3 m_prevPos;

    private static Vector3 m_curPos;

    private static Vector3 m_ballInitPos;

    private static Vector3 m_ballEndPos;

    private static Vector3 m_ballCurPos;

    private static GameObject m_ball;

    private static GameObject m_glow;

    private static Game m_game;

    private static Vector2 m_initTouchPos;

    public static void AddBallReference(GameObject ball, GameObject glow, Game game)
    {
        m_ball = ball;
        m_glow = glow;
        m_game = game;
        // The glow is zeroed in world space and then parented, so it keeps its world position
        // under the ball until InitMovement resets its local position.
        glow.transform.position = Vector3.zero;
        glow.transform.parent = ball.transform;
    }

    public static void InitMovement(Vector3 initMovement)
    {
        // m_initPos is a world point on the near clip plane, while m_curPos holds the raw screen
        // coordinates until the first Update converts them.
        m_initPos = Camera.main.ScreenToWorldPoint(new Vector3(initMovement.x, initMovement.y, Camera.main.nearClipPlane));
        m_curPos = initMovement;
        m_prevPos = m_initPos;
        m_ballInitPos = m_ball.transform.position;
        m_ballCurPos = m_ballInitPos;
        m_ballEndPos = m_ballInitPos;
        m_glow.transform.parent = m_ball.transform;
        m_glow.transform.localPosition = Vector3.zero;
        m_glow.active = true;
        m_game.GetPowerBar().UnlockBar();
        // This is read from the touch manager rather than taken from initMovement, so it keeps the
        // manager's 2D screen position.
        m_initTouchPos = Court.GetTouchManager().GetCurrentPosition();
    }

    public static void StartBallPosition(Vector3 startPos)
    {
        // Only the recorded start is changed; the ball object itself is not moved.
        m_ballInitPos = startPos;
        m_glow.transform.localPosition = Vector3.zero;
    }

    public static bool Update(Vector2 newInputPosition)
    {
        m_curPos = Camera.main.ScreenToWorldPoint(new Vector3(newInputPosition.x, newInputPosition.y, Camera.main.nearClipPlane));
        RaycastHit hitInfo;
        // The ray runs from the camera through the touch point and is only 5 units long. A surface
        // on layer 13 (mask 1 << 13) must lie within that range for the ball to follow the finger.
        Vector3 direction = m_curPos - Camera.mainCamera.transform.position;
        int layerMask = 1 << 13;
        bool hit = Physics.Raycast(Camera.mainCamera.transform.position, direction, out hitInfo, 5f, layerMask);
        Debug.DrawRay(Camera.mainCamera.transform.position, direction * 5f, Color.magenta, 0.5f);
        InputInterface.GestureType gestureType = Court.GetTouchManager().GetGestureType();
        // Either gesture ends the drag: the glow is hidden, the bar is locked, the bar feedback is
        // shown, and the method returns false.
        if (gestureType == InputInterface.GestureType.None || gestureType == InputInterface.GestureType.Slide)
        {
            m_glow.active = false;
            m_game.GetPowerBar().LockBar();
            Court.ShowBarFeedback();
            return false;
        }
        // The ball's position before this frame's move is stored so that GetAverageAcceleration
        // measures only this frame's change.
        m_ballEndPos = m_ball.transform.position;
        if (hit)
        {
            m_ball.transform.position = hitInfo.point;
            m_curPos = hitInfo.point;
        }
        GetAverageAcceleration();
        // While the accumulated power is 14 or less, the start touch keeps following the finger;
        // for example, power 10 refreshes it and power 15 leaves it fixed.
        if (m_game.GetPowerBar().GetPower() <= 14f)
        {
            m_initTouchPos = Court.GetTouchManager().GetCurrentPosition();
        }
        m_prevPos = m_curPos;
        return true;
    }

    public static void CreateTouchPointInScreen()
    {
        GameObject point = (GameObject)Object.Instantiate(Resources.Load("Prefabs/point"));
        Vector2 currentPosition = Court.GetTouchManager().GetCurrentPosition();
        // Centres a 45 by 45 pixel marker on the touch point, since 22.5 is half of 45.
        point.transform.GetComponent<GUITexture>().pixelInset = new Rect(currentPosition.x - 22.5f, currentPosition.y - 22.5f, 45f, 45f);
    }

    /// <summary>
    /// Adds the raw vertical displacement of the ball since m_ballEndPos to the power bar. Moving
    /// from y 1.0 to 1.3 adds 0.3, and moving down adds a negative amount. The method always
    /// returns true.
    /// </summary>
    public static bool GetAverageAcceleration()
    {
        float deltaY = m_ball.transform.position.y - m_ballEndPos.y;
        m_game.GetPowerBar().AddPower(deltaY);
        return true;
    }

    public static Vector2 GetInitTouchPos()
    {
        return m_initTouchPos;
    }
}
