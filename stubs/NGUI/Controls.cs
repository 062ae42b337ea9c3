// Stand-in for NGUI's UIProgressBar, UISlider and UIToggle: they keep the value callers set and run their
// onChange lists (with `current` set to the control) when it changes; and UIInput (its delegate type only).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();

    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private float mValue = 1f;

    /// <summary>0 to 1.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            UIProgressBar before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}

public class UISlider : UIProgressBar
{
    // the older name of value
    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}

/// <summary>A checkbox; toggles of one group (not 0) are radio buttons.</summary>
public class UIToggle : MonoBehaviour
{
    public delegate bool Validate(bool choice);

    public static UIToggle current;
    private static readonly List<UIToggle> list = new List<UIToggle>();

    public int group;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public Validate validator;
    private bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (validator != null && !validator(value)) return;
            // the checked toggle of a group is unchecked by checking another one
            if (!value && group != 0 && !optionCanBeNone) return;
            Change(value);
        }
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    void OnClick()
    {
        if (enabled) value = !value;
    }

    private void Change(bool state)
    {
        if (mValue == state) return;
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other.group == group) other.Change(false);
            }
        }
        mValue = state;
        UIToggle before = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = before;
    }
}

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);
}
