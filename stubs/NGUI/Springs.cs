// Stand-in for NGUI's SpringPosition and SpringPanel: each frame's Update pulls the position toward a target
// (closing 1 - e^(-strength*dt) of the gap), snaps when within 0.01 and runs onFinished.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPosition current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace;
    public bool ignoreTimeScale;
    public OnFinished onFinished;

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        Vector3 pos = Spring.Step(worldSpace ? transform.position : transform.localPosition, target, strength, delta);
        bool done = pos == target;
        if (worldSpace) transform.position = pos;
        else transform.localPosition = pos;
        if (!done) return;
        enabled = false;
        SpringPosition before = current;
        current = this;
        if (onFinished != null) onFinished();
        current = before;
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Moves a panel's object toward target and its clip offset the other way, so the view scrolls.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPanel current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    /// <summary>
    /// NGUI's SpringPanel also has a static Begin that finds or adds the component and sets its
    /// target and strength; this stub has none, so callers must set target and enable it
    /// themselves.
    /// </summary>
    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Spring.Step(before, target, strength, Time.unscaledDeltaTime);
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
        if (after != target) return;
        enabled = false;
        SpringPanel old = current;
        current = this;
        if (onFinished != null) onFinished();
        current = old;
    }
}

internal static class Spring
{
    internal static Vector3 Step(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        Vector3 next = from + (to - from) * (1f - Mathf.Exp(-strength * deltaTime));
        return (next - to).sqrMagnitude < 0.0001f ? to : next;
    }
}
