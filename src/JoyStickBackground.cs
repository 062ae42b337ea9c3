/*
 * Drives an NGUI joystick thumb. A press moves the thumb to the touch point. Each drag moves it by
 * the change between successive touch points, and release snaps it back to the rest position
 * captured in Awake. Only the touch that started the press can drag or release it. Press and drag
 * both refresh OffsetFromOrigin, the thumb's displacement from rest in its parent's local space,
 * for other code to read as the stick input. mTargetPos is the accumulated world position that
 * Move writes to the thumb. CancelMovement resynchronises it with the thumb whenever the thumb is
 * moved by other means.
 */
using UnityEngine;

public class JoyStickBackground : MonoBehaviour
{
    public Transform thumb;
    private Vector3 mTargetPos;
    public UIPanel panel;
    private bool mStarted;
    private int mTouchID;

    private bool mPressed = false;
    private bool isReset = true;

    [SerializeField]
    protected Vector3 originPos = Vector3.zero;
    protected Vector3 offsetFromOrigin = Vector3.zero;

    private Vector3 mLastPos = Vector3.zero;
    public Vector3 OffsetFromOrigin
    {
        get
        {
            return offsetFromOrigin;
        }
        set
        {
            offsetFromOrigin = value;
        }
    }

    void Awake()
    {
        // The rest position is read once, as a local position, so thumb must already be assigned
        // when Awake runs.
        originPos = thumb.localPosition;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && thumb != null)
        {
            if (pressed)
            {
                if (!mPressed)
                {
                    // Recording the touch id makes other fingers' drag and release events ignored
                    // until this touch ends.
                    mTouchID = UICamera.currentTouchID;
                    mPressed = true;
                    mStarted = false;
                    Ray mRay = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
                    float mDistance = 0.0f;
                    // GetPoint(0) is the ray's origin, so this is the touch's screen position
                    // converted to world space on the camera's near plane.
                    Vector3 mHitPoint = mRay.GetPoint(mDistance);
                    thumb.position = mHitPoint;
                    mLastPos = mHitPoint;
                    isReset = false;
                    UpdateVector3FromOrigin(mHitPoint);
                    // The thumb has just jumped, so mTargetPos is realigned with it; later Move
                    // deltas then accumulate from the touch point.
                    CancelMovement();
                }
            }
            else if (mPressed && mTouchID == UICamera.currentTouchID)
            {
                mPressed = false;
                thumb.localPosition = originPos;
            }
        }
    }
    void OnDrag(Vector2 delta)
    {
        if (!mPressed || mTouchID != UICamera.currentTouchID) return;

        Ray mRay = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
        float mDistance = 0.0f;
        Vector3 mHitPoint = mRay.GetPoint(mDistance);
        Vector3 motionDelta = mHitPoint - mLastPos;
        UpdateVector3FromOrigin(mHitPoint);
        mLastPos = mHitPoint;

        if (!mStarted)
        {
            mStarted = true;
            // The first drag after a press contributes no motion; mLastPos is still advanced, so
            // the second drag moves by a real delta.
            motionDelta = Vector3.zero;
        }
        // With immediate set to true, the panel pulls the thumb back inside its bounds at once.
        // When that happens, mTargetPos is resynced to the clamped position before this frame's
        // delta is added.
        if (panel.ConstrainTargetToBounds(thumb, true))
        {
            CancelMovement();
        }
        Move(motionDelta);
    }
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="moveDelta"></param>
    void Move(Vector3 moveDelta)
    {
        mTargetPos += moveDelta;
        thumb.position = mTargetPos;
    }
    /// <summary>
    /// 取消移动
    /// </summary>
    void CancelMovement()
    {
        if (thumb != null)
        {
            Vector3 localPos = thumb.localPosition;
            thumb.localPosition = localPos;
        }
        mTargetPos = thumb != null ? thumb.position : Vector3.zero;
    }

    void UpdateVector3FromOrigin(Vector3 pos)
    {
        // Converts to parent-local space so the offset is comparable with originPos. Example: with
        // originPos (0,0,0), a touch at parent-local (30,-40,0) gives an offset of (30,-40,0).
        Vector3 localPos = thumb.parent != null ? thumb.parent.InverseTransformPoint(pos) : pos;
        OffsetFromOrigin = localPos - originPos;
    }

}
