// Stand-in for NGUI's UIScrollView (its movement), UIWrapContent (items re-used as they leave the view) and
// UICenterOnChild (its delegate type only).
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;
}

/// <summary>
/// Children in a line itemSize apart; when the panel's view moves, children beyond it jump to the other end
/// and onInitializeItem gets their new index (x / itemSize, or y / itemSize going negative downwards).
/// </summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    // allowed real indices; equal values allow any
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;
    private readonly List<Transform> mChildren = new List<Transform>();
    private UIPanel mPanel;

    private bool horizontal
    {
        get
        {
            UIScrollView sv = GetComponentInParent<UIScrollView>();
            return sv == null || sv.movement != UIScrollView.Movement.Vertical;
        }
    }

    void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
        mPanel = GetComponentInParent<UIPanel>();
        if (mPanel != null) mPanel.onClipMove += delegate { WrapContent(); };
    }

    /// <summary>Lines the children up in their current order along the scroll axis and initialises each.</summary>
    public void SortBasedOnScrollMovement()
    {
        bool h = horizontal;
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
        mChildren.Sort((a, b) => h ? a.localPosition.x.CompareTo(b.localPosition.x) : b.localPosition.y.CompareTo(a.localPosition.y));
        for (int i = 0; i < mChildren.Count; ++i)
        {
            mChildren[i].localPosition = h ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            UpdateItem(mChildren[i], i);
        }
    }

    public void WrapContent()
    {
        UIPanel panel = mPanel != null ? mPanel : GetComponentInParent<UIPanel>();
        if (panel == null || mChildren.Count == 0) return;
        bool h = horizontal;
        Vector4 cr = panel.finalClipRegion;
        Vector3 center = transform.InverseTransformPoint(panel.transform.TransformPoint(new Vector3(cr.x, cr.y, 0f)));
        float extents = itemSize * mChildren.Count * 0.5f;
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            Vector3 pos = t.localPosition;
            float distance = h ? pos.x - center.x : pos.y - center.y;
            float shift = distance < -extents ? extents * 2f : distance > extents ? -extents * 2f : 0f;
            if (shift == 0f) continue;
            if (h) pos.x += shift;
            else pos.y += shift;
            int realIndex = Mathf.RoundToInt((h ? pos.x : pos.y) / itemSize);
            if (minIndex != maxIndex && (realIndex < minIndex || realIndex > maxIndex)) continue;
            t.localPosition = pos;
            UpdateItem(t, i);
        }
    }

    private void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem == null) return;
        Vector3 pos = item.localPosition;
        onInitializeItem(item.gameObject, index, Mathf.RoundToInt((horizontal ? pos.x : pos.y) / itemSize));
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
}
