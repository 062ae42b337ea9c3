/*
 * Holds a scene object, its cached transform, an enable flag and a distance to the role that the
 * constructor starts at -1.
 */
using UnityEngine;

public struct Building
{
    public bool enable;
    public GameObject go;
    public Transform trans;
    public float distToRole;

    public Building(GameObject go)
    {
        enable = true;
        this.go = go;
        trans = go.transform;
        distToRole = -1f;
    }

    public static Building invalid = default(Building);
}
