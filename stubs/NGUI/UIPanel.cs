// Stand-in for NGUI's UIPanel (a widget group with alpha, depth and a clip region), UIDrawCall (its
// delegate types only), and the root and layout helpers UIRoot, UIAnchor and UIStretch (settings only).
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnGeometryUpdated();
    public delegate void OnClippingMoved(UIPanel panel);
    public delegate Material OnCreateMaterial(UIWidget widget, Material mat);

    public OnClippingMoved onClipMove;
    // centre x, y and size w, h in the panel's space; a zero size clips to the screen
    public Vector4 baseClipRegion;
    private float mAlpha = 1f;
    private Vector2 mClipOffset;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value) return;
            mClipOffset = value;
            if (onClipMove != null) onClipMove(this);
        }
    }

    public Vector4 finalClipRegion
    {
        get
        {
            Vector4 r = baseClipRegion;
            if (r.z <= 0f || r.w <= 0f) r = new Vector4(0f, 0f, Screen.width, Screen.height);
            return new Vector4(r.x + mClipOffset.x, r.y + mClipOffset.y, r.z, r.w);
        }
    }

    /// <summary>
    /// Moves target so that its widgets lie inside the clip region: at once, or by a spring. True when it
    /// had to move.
    /// </summary>
    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target, false, true);
        Vector4 cr = finalClipRegion;
        Vector3 offset = new Vector3(
            Push(b.min.x, b.max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f),
            Push(b.min.y, b.max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f), 0f);
        if (offset.sqrMagnitude == 0f) return false;
        if (immediate) target.localPosition += offset;
        else SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f);
        return true;
    }

    private static float Push(float min, float max, float areaMin, float areaMax)
    {
        if (min < areaMin) return areaMin - min;
        if (max > areaMax) return areaMax - max;
        return 0f;
    }
}

public class UIDrawCall : MonoBehaviour
{
    public delegate void OnCreateDrawCall(UIDrawCall dc, MeshFilter filter, MeshRenderer ren);
    public delegate void OnRenderCallback(Material mat);
}

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, ConstrainedOnMobiles = 2 }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualHeight = 720;
    public bool fitWidth;
    public bool fitHeight = true;
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}

public class UIStretch : MonoBehaviour
{
    public Camera uiCamera;
}
