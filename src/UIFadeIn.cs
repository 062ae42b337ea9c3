/*
 * Fades the object in while sliding it up 20 units into its starting local position, replaying
 * both 0.15-second tweens on every enable.
 */
using UnityEngine;

public class UIFadeIn : MonoBehaviour
{
    TweenAlpha tweenAlpha = null;
    TweenPosition tweenPosition = null;
    Vector3 cachePosition;
	Vector3 offsetPos = new Vector3(0, 20, 0);

    void Awake()
    {
        // Captured once, so the slide always ends at the position the object had when Awake ran.
        cachePosition = transform.localPosition;
        tweenAlpha = gameObject.AddComponent<TweenAlpha>();
        tweenPosition = gameObject.AddComponent<TweenPosition>();
        if(tweenAlpha != null)
        {
            tweenAlpha.from = 0;
            tweenAlpha.to = 1;
            tweenAlpha.duration = 0.15f;
        }
        if(tweenPosition != null)
        {
            tweenPosition.from = cachePosition - offsetPos;
            tweenPosition.to = cachePosition;
            tweenPosition.duration = 0.15f;
        }
    }

    void OnEnable()
    {
        // Playing, resetting, then playing again restarts the tween from its start value even
        // after an earlier run finished.
        tweenPosition.PlayForward();
        tweenPosition.ResetToBeginning();   
        tweenPosition.PlayForward();
        tweenAlpha.PlayForward();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
    }
}
