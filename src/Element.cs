/*
 * Per-slot state for one pooled floating label: the Transform it drives, the real time of its last
 * update, the seconds it has been shown, its current vertical speed and a sideways direction sign.
 * A Time and Duration of -1 mark the slot as idle.
 */
using UnityEngine;

public class Element
{
    Transform own;
    float time;
    float duration;
    float upSpeed;
    /// <summary>
    /// Sideways direction sign, 1 or -1. Only the damage-number insert overload in LRUcache rerolls
    /// it; the other overloads reuse the slot's previous value.
    /// </summary>
    int constant = 1;
    public Element(Transform target)
    {
        own = target;
        time = -1;
        duration = -1;
        upSpeed = 0;
    }

    public Transform Own
    {
        get
        {
            return own;
        }
        set
        {
            own = value;
        }
    }

    public float Time
    {
        get
        {
            return time;
        }
        set
        {
            time = value;
        }
    }

    public float Duration
    {
        get
        {
            return duration;
        }
        set
        {
            duration = value;
        }
    }

    public float UpSpeed
    {
        get
        {
            return upSpeed;
        }
        set
        {
            upSpeed = value;
        }
    }

    public int Constant
    {
        get
        {
            return constant;
        }
        set
        {
            constant = value;
        }
    }
}
