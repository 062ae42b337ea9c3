/*
 * Shows floating numbers and texts by cycling through a fixed set of label transforms, each
 * wrapped in an Element slot. Every insert overwrites the slot at min_index_damage and then
 * advances it, wrapping to 0 at vol, so the oldest slot is reused even if it is still visible. The
 * first two overloads start a scale and alpha tween and leave the sideways drift and rising motion
 * to update. The last two start a scale tween plus a fixed upward TweenPosition. update must be
 * called every frame. It advances each active slot's elapsed time, decays its vertical speed,
 * moves it, and hides it once the elapsed time reaches life. used counts the slots currently
 * shown.
 */
using UnityEngine;
using System.Collections;

/// <summary>
///加减
/// </summary>
public class LRUcache
{
    /// <summary>
    /// Number of slots inserts cycle through. It must not exceed the number of transforms passed
    /// in, since worker holds one Element per transform.
    /// </summary>
    int vol;
    int used;
    float initial;
    float accelerate;
    float life;
    /// <summary>
    /// Index of the next slot to overwrite.
    /// </summary>
    int min_index_damage;
    float horizontalSpeed = 0.03f;
    float verticalSpeed = 0.05f;
    /// <summary>
    /// Speeds are per second; update multiplies them by Time.deltaTime. gravitySpeed is subtracted
    /// from a slot's vertical speed on each update, scaled by that slot's elapsed time.
    /// </summary>
    float gravitySpeed = 0.01f;
    ArrayList worker;
    Vector3 tweenScaleStart = new Vector3(2, 2, 1);
    Vector3 tweenScaleEnd = Vector3.one;
    float tweenScaleDuration = 0.2f;
    float tweenAlphaStart = 1;
    float tweenAlphaEnd = 0.1f;
    float tweenAlphaDelay = 0.3f;
    float tweenAlphaDuration = 0.1f;
    public LRUcache(ArrayList queue, int cap)
    {
        vol = cap;
        min_index_damage = 0;
        used = 0;
        worker = new ArrayList();
        life = 0.5f;
        initial = 220f;
        accelerate = -80;
        for (int i = 0; i < queue.Count; i++)
            worker.Add(new Element(queue[i] as Transform));
    }

    public int Used
    {
        get
        {
            return used;
        }
        set
        {
            used = value;
        }
    }

    public float Initial
    {
        get
        {
            return initial;
        }
        set
        {
            initial = value;
        }
    }

    public float Accelerate
    {
        get
        {
            return accelerate;
        }
        set
        {
            accelerate = value;
        }
    }

    public float Life
    {
        get
        {
            return life;
        }
        set
        {
            life = value;
        }
    }

    public void SetMoveParams(float hs, float vs, float gs)
    {
        horizontalSpeed = hs;
        verticalSpeed = vs;
        gravitySpeed = gs;
    }

    public void SetTweenScaleParams(Vector3 sStart, Vector3 sEnd, float duration)
    {
        tweenScaleStart = sStart;
        tweenScaleEnd = sEnd;
        tweenScaleDuration = duration;
    }

    public void SetTweenAlphaParams(float aStart, float aEnd, float duration, float delay)
    {
        tweenAlphaStart = aStart;
        tweenAlphaEnd = aEnd;
        tweenAlphaDuration = duration;
        tweenAlphaDelay = delay;
    }
    public void insert(Vector3 Pos, int damage, Color color)
    {
        // Round-robin reuse: with vol 3, successive inserts use slots 0, 1, 2, 0, and so on.
        if (min_index_damage >= vol)
            min_index_damage = 0;
        Element p = (Element)worker[min_index_damage];
        // Only a slot that was idle raises used, so overwriting a slot that is still visible does
        // not count it twice.
        if (p.Time < 0)
        {
            used++;
        }
        UILabel newLabel = p.Own.GetComponent<UILabel>();

        // Damage is shown negated, so 150 displays as "-150".
        damage = -damage;

        newLabel.color = color;
        newLabel.text = damage.ToString();
        newLabel.alpha = tweenAlphaStart;
        p.Own.position = Pos;
        // Position is set in world space first; then the local z is zeroed to keep the label on
        // its parent's plane.
        p.Own.localPosition = new Vector3(p.Own.localPosition.x, p.Own.localPosition.y, 0);

        // Random.Range with int arguments excludes the upper bound, so i is 0 or 1 and the drift
        // goes right or left with equal chance.
        int i = Random.Range(0, 2);
        p.Constant = i > 0 ? 1 : -1;
        p.UpSpeed = verticalSpeed;
        // A fresh Time and a Duration of 0 restart the slot's life count in update.
        p.Time = Time.realtimeSinceStartup;
        p.Duration = 0;
        p.Own.gameObject.SetActive(true);
        p.Own.localScale = tweenScaleStart;
        TweenScale.Begin(p.Own.gameObject, tweenScaleDuration, tweenScaleEnd);
        // The alpha fade waits tweenAlphaDelay seconds, so by default the label stays opaque for
        // 0.3 s and then fades over 0.1 s.
        TweenAlpha.Begin(p.Own.gameObject, tweenAlphaDuration, tweenAlphaEnd, tweenAlphaDelay);
        min_index_damage++;
    }

    public void insert(Vector3 Pos, string text, Color color, int type)
    {
        if (min_index_damage >= vol)
            min_index_damage = 0;
        Element p = (Element)worker[min_index_damage];
        if (p.Time < 0)
        {
            used++;
        }
        UILabel newLabel = p.Own.GetComponent<UILabel>();
        newLabel.color = color;
        newLabel.text = text;
        newLabel.alpha = tweenAlphaStart;
        p.Own.position = Pos;
        p.Own.localPosition = new Vector3(p.Own.localPosition.x, p.Own.localPosition.y, 0);
        p.UpSpeed = verticalSpeed;
        p.Time = Time.realtimeSinceStartup;
        p.Duration = 0;
        p.Own.gameObject.SetActive(true);
        p.Own.localScale = tweenScaleStart;
        TweenScale.Begin(p.Own.gameObject, tweenScaleDuration, tweenScaleEnd);
        TweenAlpha.Begin(p.Own.gameObject, tweenAlphaDuration, tweenAlphaEnd, tweenAlphaDelay);
        min_index_damage++;
    }



    /// <summary>
    /// This overload and the next set no vertical speed, so update still translates the slot using
    /// whatever UpSpeed and Constant remain from its last use.
    /// </summary>
    public void insert(Vector3 Pos, Vector3 scaleStart, Vector3 scaleEnd, int damage, Color color, float time)
    {
        if (min_index_damage >= vol)
            min_index_damage = 0;
        Element p = (Element)worker[min_index_damage];

        if (p.Time < 0)
        {
            used++;
        }
        UILabel newLabel = p.Own.GetComponent<UILabel>();

        damage = -damage;

        newLabel.color = color;
        newLabel.text = damage.ToString();
        p.Own.position = Pos;
        p.Own.localPosition = new Vector3(p.Own.localPosition.x, p.Own.localPosition.y, 0);

        p.Time = Time.realtimeSinceStartup;
        p.Duration = 0;
        p.Own.gameObject.SetActive(true);
        p.Own.localScale = scaleStart;
        TweenScale.Begin(p.Own.gameObject, time, scaleEnd);
        // The tween target is computed after the local position has been set, so it lies 10 units
        // right and 50 units up from the new spot, reached in 0.5 s.
        TweenPosition.Begin(p.Own.gameObject, 0.5f, new Vector3(p.Own.localPosition.x + 10, p.Own.localPosition.y + 50, p.Own.localPosition.z));
        min_index_damage++;
    }

    public void insert(Vector3 Pos, Vector3 scaleStart, Vector3 scaleEnd, string text, Color color, int typ, float time)
    {
        if (min_index_damage >= vol)
            min_index_damage = 0;
        Element p = (Element)worker[min_index_damage];

        if (p.Time < 0)
        {
            used++;
        }
        UILabel newLabel = p.Own.GetComponent<UILabel>();

        newLabel.color = color;
        newLabel.text = text;
        p.Own.position = Pos;
        p.Own.localPosition = new Vector3(p.Own.localPosition.x, p.Own.localPosition.y, 0);

        p.Time = Time.realtimeSinceStartup;
        p.Duration = 0;
        p.Own.gameObject.SetActive(true);
        p.Own.localScale = scaleStart;
        TweenScale.Begin(p.Own.gameObject, time, scaleEnd);
        TweenPosition.Begin(p.Own.gameObject, 0.5f, new Vector3(p.Own.localPosition.x + 10, p.Own.localPosition.y + 50, p.Own.localPosition.z));
        min_index_damage++;
    }

    private void updatePosition(Element p)
    {
        float y = p.Own.localPosition.y;
        float x = p.Own.localPosition.x;
        float z = p.Own.localPosition.z;
        p.Own.localPosition = new Vector3(x, y, z);
    }

    //消失
    public void update()
    {
        for (int i = 0; i < worker.Count; i++)
        {
            Element p = (Element)worker[i];
            // Idle slots hold -1, so only slots that have been inserted and not yet expired are
            // processed.
            if (p.Time > -1)
            {
                if (p.Duration < life)
                {
                    float currentTime = Time.realtimeSinceStartup;
                    // Elapsed time accumulates real time between calls. Example: inserted at 10.0
                    // s and updated at 10.1 s and 10.25 s, Duration becomes 0.1 and then 0.25.
                    p.Duration += currentTime - p.Time;
                    p.Time = currentTime;
                    // Deceleration grows with age. With the defaults (0.05 and 0.01), Duration 0.1
                    // gives 0.049, and then Duration 0.25 gives 0.0465.
                    p.UpSpeed = p.UpSpeed - gravitySpeed * p.Duration;
                    // Motion uses Time.deltaTime while life uses real time, so time scaling
                    // changes how far labels move but not how long they stay.
                    p.Own.Translate(p.Constant * Vector3.right * horizontalSpeed * Time.deltaTime);
                    p.Own.Translate(Vector3.up * p.UpSpeed * Time.deltaTime);
                }
                else
                {
                    // Expiry returns the slot to idle (-1 markers) and hides it until an insert
                    // reuses it.
                    used--;
                    p.Time = -1;
                    p.Duration = -1;
                    p.Own.gameObject.SetActive(false);
                }
            }
        }
    }

}
