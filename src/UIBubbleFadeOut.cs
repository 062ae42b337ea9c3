/*
 * Shrinks the object's scale from 0.01 to 0.0001 over 0.1 seconds, and RePlay restarts that shrink
 * after a delay the caller chooses.
 */
using UnityEngine;

public class UIBubbleFadeOut : MonoBehaviour
{
    private TweenScale scale;
    private UIPanel panel;

    void Awake()
    {
        panel = gameObject.GetComponent<UIPanel>();
        scale = gameObject.AddComponent<TweenScale>();
        scale.from = Vector3.one * 0.01f;
        scale.to = Vector3.one * 0.0001f;
        scale.duration = 0.1f;
        scale.delay = 9.25f;
        // Kept disabled so the tween waits for RePlay instead of running on its own.
        scale.enabled = false;
    }

    public void RePlay(float delayTime)
    {
        // Replaces the 9.25-second delay set in Awake.
        scale.delay = delayTime;
        scale.PlayForward();
        scale.ResetToBeginning();
        scale.PlayForward();
    }
}
