/*
 * Each time the object is enabled, it swaps any existing alpha and scale tweens for fresh ones.
 * The new tweens fade from 0 to 1 and pop the scale from 0.8 to 1, each over 0.15 seconds.
 */
using UnityEngine;

public class UIDefaultTweenExt : MonoBehaviour
{
    TweenAlpha tweenAlpha = null;
    TweenScale tweenScale = null;

    void OnEnable()
    {
        tweenAlpha = gameObject.GetComponent<TweenAlpha>();
        tweenScale = gameObject.GetComponent<TweenScale>();
        if (tweenAlpha != null)
        {
            // DestroyImmediate removes the old tween at once, so it never coexists with the one
            // added below.
            DestroyImmediate(tweenAlpha);            
        }
        if (tweenScale != null)
        {
            DestroyImmediate(tweenScale);            
        }
        tweenAlpha = gameObject.AddComponent<TweenAlpha>();
        tweenScale = gameObject.AddComponent<TweenScale>();
        if (tweenAlpha != null)
        {
            tweenAlpha.from = 0;
            tweenAlpha.to = 1;
            tweenAlpha.duration = 0.15f;
        }
        if (tweenScale != null)
        {
            // The curve overshoots to 1.35 at three quarters of the run, giving a scale of 0.8 +
            // 0.2 × 1.35 = 1.07, then settles at 1.
            Keyframe[] kfs =
            {
                 new Keyframe(0f, 0f, 0, 1f),
                 new Keyframe(0.75f, 1.35f, 0f, 0f),
                 new Keyframe(1f, 1f, -2.2f, -2.2f),               
            };
            tweenScale.animationCurve = new AnimationCurve(kfs);
            tweenScale.from = new Vector3(0.8f, 0.8f, 0.8f);
            tweenScale.to = Vector3.one;
            tweenScale.duration = 0.15f;
        }
    }
}
