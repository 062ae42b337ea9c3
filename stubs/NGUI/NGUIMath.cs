// Stand-in for NGUI's NGUIMath: bounds of the widgets under a transform, from their corners.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>Bounds of content's widgets in relativeTo's space (a point at content's origin when there are none).</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive, bool considerChildren)
    {
        return Encapsulate(relativeTo, content, considerInactive, considerChildren);
    }

    /// <summary>World-space bounds of the widgets under trans.</summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        return Encapsulate(null, trans, false, true);
    }

    private static Bounds Encapsulate(Transform relativeTo, Transform content, bool considerInactive, bool considerChildren)
    {
        if (content == null) return new Bounds(Vector3.zero, Vector3.zero);
        UIWidget[] widgets = considerChildren ? content.GetComponentsInChildren<UIWidget>(considerInactive) : content.GetComponents<UIWidget>();
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in widgets)
        {
            if (!considerInactive && !w.enabled) continue;
            foreach (Vector3 corner in w.localCorners)
            {
                Vector3 p = w.transform.TransformPoint(corner);
                if (relativeTo != null) p = relativeTo.InverseTransformPoint(p);
                if (any) b.Encapsulate(p);
                else b = new Bounds(p, Vector3.zero);
                any = true;
            }
        }
        if (!any) b = new Bounds(relativeTo != null ? relativeTo.InverseTransformPoint(content.position) : content.position, Vector3.zero);
        return b;
    }
}
