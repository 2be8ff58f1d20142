using UnityEngine;

/// <summary>
/// 三次贝塞尔曲线
/// </summary>
public class Bezier
{
    private Vector3 m_P0, m_P1, m_P2, m_P3;

    public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        m_P0 = p0;
        m_P1 = p1;
        m_P2 = p2;
        m_P3 = p3;
    }

    // t 从 0 到 1
    public Vector3 GetPointAtTime(float t)
    {
        float u = 1 - t;
        return m_P0 * (u * u * u) + m_P1 * (3 * u * u * t) + m_P2 * (3 * u * t * t) + m_P3 * (t * t * t);
    }
}
