// Stand-in for NGUI's EventDelegate: a callback or a (MonoBehaviour, method name) target that lists of events run.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    private Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    /// <summary>Calls the target; false when there is nothing to call.</summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if (m == null) return false;
        m.Invoke(target, null);
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        // a callee may add to or remove from the list it is run from
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null) del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
}
