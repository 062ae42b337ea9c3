/*
 * Holds a multicast delegate of per-frame callbacks that OnUpdate invokes with the frame's delta
 * time. Add skips a callback whose target and method name are already registered, so repeated Add
 * calls for one handler do not make it run more than once; Remove unsubscribes it.
 */
using System;


public class TempUpdateManager
{
    public delegate void CommonEvent(float deltaTime);

    private event CommonEvent updateHandler;

    public void Add(CommonEvent evt)
    {
        if (evt == null)
        {
            return;
        }

        bool bInOrNot = false;

        if (updateHandler != null)
        {
            Delegate[] ds = updateHandler.GetInvocationList();
            {
                foreach (Delegate d in ds)
                {
                    // Example: two Add calls with the same object's Tick register it once, while
                    // another object's Tick is a separate entry; static methods have a null
                    // Target, so they match by name alone.
                    if (d.Target == evt.Target && d.Method.Name == evt.Method.Name)
                    {
                        bInOrNot = true;
                        break;
                    }
                }
            }
        }

        if (bInOrNot)
        {
            return;
        }
        updateHandler += evt;
    }

    public void Remove(CommonEvent evt)
    {
        if (evt == null)
        {
            return;
        }
        
        // Removing a handler that was never added leaves the list unchanged.
        updateHandler -= evt;
    }
    public void OnUpdate(float deltaTime)
    {
        if (updateHandler != null)
        {
            updateHandler(deltaTime);
        }
    }
}
