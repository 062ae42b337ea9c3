using UnityEngine;

/// <summary>
/// 关于需求特殊查找的功能
/// </summary>
public static class CGame3DUtility
{
    /// <summary>
    /// Angle is in degrees, measured from +Z towards +X; 90 gives direction (1, 0, 0).
    /// </summary>
    public static Vector3 GetDestPos(Vector3 from, float angle, float distance)
    {
        // The direction is horizontal and of unit length, so the destination keeps the height
        // of from.
        Vector3 dir = new Vector3(Mathf.Sin(angle * Mathf.PI/180), 0, Mathf.Cos(angle * Mathf.PI/180));
        Vector3 dest = from + dir * distance;

        Vector3 reachablePos = dest;
        // The path finder may replace the destination with the nearest reachable point along the
        // way.
        CGamePathFinder.GetReachablePos(from, dest, out reachablePos);
        dest = reachablePos;
        return dest;
    }
}
