// Stand-in for NGUI's UIRect and UIWidget: a rectangle with colour, alpha, depth, size and pivot (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    /// <summary>
    /// Two of NGUI's nine pivots, numbered as in NGUI, so GetPivotOffset's column and row still
    /// hold.
    /// </summary>
    public enum Pivot { TopRight = 2, Center = 4 }

    public delegate void OnDimensionsChanged();
    public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, List<Vector3> verts, List<Vector2> uvs, List<Color> cols);
    public delegate bool HitCheck(Vector3 worldPos);

    public OnDimensionsChanged onChange;
    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    private int mWidth = 100;
    private int mHeight = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = Mathf.Clamp01(value); }
    }

    public int width
    {
        get { return mWidth; }
        // NGUI raises a value below minWidth first; any value is kept here.
        set { SetSize(value, mHeight); }
    }

    public int height
    {
        get { return mHeight; }
        set { SetSize(mWidth, value); }
    }

    protected void SetSize(int w, int h)
    {
        if (w == mWidth && h == mHeight) return;
        mWidth = w;
        mHeight = h;
        if (onChange != null) onChange();
    }

    /// <summary>Where the pivot sits in the rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
    internal static Vector2 GetPivotOffset(Pivot pv)
    {
        int col = (int)pv % 3, row = (int)pv / 3;
        return new Vector2(col * 0.5f, 1f - row * 0.5f);
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right in the widget's own space.</summary>
    internal Vector3[] localCorners
    {
        get
        {
            Vector2 po = GetPivotOffset(pivot);
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
}
