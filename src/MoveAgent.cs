/*
 * Moves a point toward a target at constant speed, one step per OnUpdate call, and snaps to the
 * target and stops when a step reaches or passes it.
 */
using UnityEngine;

/////////////////////////////////////////////
// AI移动代理
     
////////////////////////////////////////////

public class MoveAgent
{
    public bool isMoving
    {
        get { return m_isMoving; }
    }

    public void MoveTo(Vector3 pos, float speed)
    {
        m_isMoving = true;
        m_Dest = pos;
        m_speed = speed;
    }

    public Vector3 OnUpdate(Vector3 oriPos, float deltaTime)
    {
        if(!m_isMoving)
            return oriPos;
        Vector3 newPos = oriPos + (m_Dest - oriPos).normalized * m_speed * deltaTime;

        Vector3 v1 = newPos - oriPos;
        Vector3 v2 = newPos - m_Dest;

        // A non-negative dot product means the step reached or passed the target. Example: from 0
        // toward 1 with a step of 2, v1 is 2 and v2 is 1, so it snaps. Starting at the target
        // gives 0 and stops.
        float d = Vector3.Dot(v1, v2);
        if (d >= 0)
        {
            m_isMoving = false;
            newPos = m_Dest;
            return newPos;
        }
        return newPos;
    }

    public void Stop()
    {
        m_isMoving = false;
    }


    private bool m_isMoving = false;
    private Vector3 m_Dest = Vector3.zero;
    private float m_speed = 0;
}
