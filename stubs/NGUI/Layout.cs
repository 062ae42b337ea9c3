// Stand-in for NGUI's UIGrid and UITable: Reposition places the children in cells (grid) or in rows and
// columns sized by their widgets' bounds (table), then runs onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();
    public enum Arrangement { Horizontal }

    public Arrangement arrangement = Arrangement.Horizontal;
    // cells per line; 0 puts all children on one line
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;
    public bool repositionNow;
    public OnReposition onReposition;

    void Start() { Reposition(); }

    void Update() { if (repositionNow) Reposition(); }

    /// <summary>Children in order from the top-left cell, along the arrangement, wrapping after maxPerLine.</summary>
    public void Reposition()
    {
        repositionNow = false;
        int x = 0, y = 0;
        foreach (Transform t in LayoutChildren.Of(transform, hideInactive))
        {
            Vector3 pos = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y) : new Vector3(cellWidth * y, -cellHeight * x);
            t.localPosition = new Vector3(pos.x, pos.y, t.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        if (onReposition != null) onReposition();
    }
}

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();
    public enum Direction { Down }

    // children per row; 0 puts all children on one row
    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow;
    public OnReposition onReposition;

    void Start() { Reposition(); }

    void Update() { if (repositionNow) Reposition(); }

    /// <summary>
    /// Each child's widgets go into its cell: columns as wide as their widest child, rows as tall as their
    /// tallest, padding around every cell, rows going down (or up) from the table's origin.
    /// </summary>
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> children = LayoutChildren.Of(transform, hideInactive);
        int cols = columns > 0 ? columns : Mathf.Max(children.Count, 1);
        int rows = (children.Count + cols - 1) / cols;
        Bounds[] bounds = new Bounds[children.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < children.Count; ++i)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(transform, children[i], !hideInactive, true);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].size.y);
        }
        for (int i = 0; i < children.Count; ++i)
        {
            float x = padding.x, y = padding.y;
            for (int c = 0; c < i % cols; ++c) x += colWidth[c] + padding.x * 2f;
            for (int r = 0; r < i / cols; ++r) y += rowHeight[r] + padding.y * 2f;
            Bounds b = bounds[i];
            float dy = direction == Direction.Down ? -y - b.max.y : y - b.min.y;
            children[i].localPosition += new Vector3(x - b.min.x, dy, 0f);
        }
        if (onReposition != null) onReposition();
    }
}

internal static class LayoutChildren
{
    internal static List<Transform> Of(Transform parent, bool hideInactive)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform t = parent.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        return list;
    }
}
