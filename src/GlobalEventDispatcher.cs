/*
 * Routes global events to listeners stored per GlobalEvents value through a lazily created shared
 * instance. Each value has one multicast delegate taking an object payload and a separate one
 * taking none. The overloads pick the table by delegate type, so a listener only hears dispatches
 * of its own kind.
 */
using UnityEngine;

public class GlobalEventDispatcher
{
    public delegate void CommonEvent(object data);
    public delegate void CommonEvent2();

    private static GlobalEventDispatcher instance;
    /// <summary>
    /// Enum values index these arrays directly, so only values 0 to 2 fit; any other value throws
    /// IndexOutOfRangeException.
    /// </summary>
    private CommonEvent[] events = new CommonEvent[3];

    private CommonEvent2[] events2 = new CommonEvent2[3];

    public GlobalEventDispatcher()
    {
    }

    public static GlobalEventDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GlobalEventDispatcher();
            }

            return instance;
        }
    }

    public bool dispatchEvent(GlobalEvents key, object param)
    {
        int i = (int)key;
        if (events[i] != null)
        {
            // Listeners run synchronously in subscription order; one that throws stops the rest
            // and the exception reaches the caller.
            events[i](param);
            return true;
        }

        return false;
    }

    public void addEventListener(GlobalEvents key, CommonEvent _event)
    {
        int i = (int)key;
        events[i] += _event;
    }

    public void removeEventListener(GlobalEvents key, CommonEvent _event)
    {
        int i = (int)key;
        // Removing from an empty slot only logs; a delegate that was never added to a filled slot
        // is ignored.
        if (events[i] != null)
        {
            events[i] -= _event;
        }
        else
        {
            Debug.LogError("没有这个事件定义:" + key);
        }
    }

    public bool dispatchEvent(GlobalEvents key)
    {
        int i = (int)key;
        if (events2[i] != null)
        {
            events2[i]();
            return true;
        }

        return false;
    }

    public void addEventListener(GlobalEvents key, CommonEvent2 _event)
    {
        int i = (int)key;
        events2[i] += _event;
    }

    public void removeEventListener(GlobalEvents key, CommonEvent2 _event)
    {
        int i = (int)key;
        if (events2[i] != null)
        {
            events2[i] -= _event;
        }
        else
        {
            Debug.LogError("没有这个事件定义:" + key);
        }
    }
}
