/*
 * Pins a UI element over a world-space target. Each LateUpdate projects the target's position plus
 * an offset to the game camera's viewport, then to world space through the UI camera and into the
 * parent's local space with z flattened to 0. Start falls back to the main camera and the current
 * UI camera, and it and OnEnable run the update at once so the element is placed before the first
 * frame.
 */
using UnityEngine;

/// <summary>
/// This script makes it possible for a 2D UI element to follow the specified target.
/// </summary>

public class UIFollowTarget : MonoBehaviour
{
    public delegate void OnVisibilityChange(bool isVisible);

    public OnVisibilityChange onChange;
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    public bool disableIfInvisible = true;
    public bool destroyWithTarget = false;

    Transform mTrans;
    int mIsVisible = -1;
    Vector3 offset = Vector3.zero;

    public bool isVisible { get { return mIsVisible == 1; } }

    void Awake() { mTrans = transform; }

    void Start()
    {
        if (gameCamera == null)
        {
            gameCamera = LuaFramework.Util.GetMainCam();
        }
        if (uiCamera == null)
        {
            uiCamera = UICamera.currentCamera;
        }
        LateUpdate();
    }

    void OnEnable() { LateUpdate(); }

    void LateUpdate()
    {
        if (gameCamera != null && uiCamera != null && target != null)
        {
            Vector3 pos = gameCamera.WorldToViewportPoint(target.position + offset);
            pos = uiCamera.ViewportToWorldPoint(pos);
            // The element must have a parent, since the point is expressed in the parent's space.
            pos = mTrans.parent.InverseTransformPoint(pos);
            pos.z = 0;
            mTrans.localPosition = pos;
        }
    }

    /// <summary>
    /// The offset is in world space, is added before projection, and takes effect at the next
    /// LateUpdate.
    /// </summary>
    public void SetOffset(Vector3 os)
    {
        offset = os;
    }
}
