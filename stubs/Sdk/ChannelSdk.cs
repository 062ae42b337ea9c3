// Stand-in for the channel SDK (sign-in, payment, customised calls) and its push/notification
// service. Nothing is signed in and nothing is paid: the SDK entry hands out the game's own
// MUSDKDefault, whose calls answer nothing; push tokens stay empty and local notifications are
// only kept in a list.
using System;
using System.Collections.Generic;

namespace WMUPlatform
{
    public enum RESULT
    {
        OK = 0,
        Failed = -1,
    }

    public static class Debugger
    {
        public static void Log(string text)
        {
            UnityEngine.Debug.Log(text);
        }
    }
}

public abstract class MUSDKInterface
{
    public abstract void Init(string json);
    public abstract void Login();
    public abstract bool Logout();
    public abstract void Pay(string data);
    public abstract void OnSDKCallBack(string jstr);
    public abstract void IsGooglePlayServiceAvailable();

    public virtual void CallCustomizedFunc(string str)
    {
    }
}

public class WMUSDKEntry
{
    public static readonly WMUSDKEntry Instance = new WMUSDKEntry();

    private readonly MUSDKInterface m_interf = new MUSDKDefault();

    public MUSDKInterface GetMUSDKInterf()
    {
        return m_interf;
    }
}

public static class WMUPlatformManager
{
    public static void AndroidPushData(string text, string time)
    {
        GamePushManager.Instance.NotificationMessage(GamePushManager.Instance.NextLocalId(), text,
            LocalNotificationManager.StringTimeConvertToDateTime(time, DateTime.Now), 0, 0, 0, true, true, true, null);
    }
}

public static class LocalNotification
{
    public class Action
    {
        public string Identifier;
        public string Title;
    }
}

public class GamePushManager
{
    public static readonly GamePushManager Instance = new GamePushManager();

    private class Notification
    {
        public int id;
        public string message;
        public DateTime time;
        public int repeat;
        public long repeatValue;
    }

    private readonly Dictionary<int, Notification> m_notifications = new Dictionary<int, Notification>();
    private readonly HashSet<string> m_topics = new HashSet<string>();
    private int m_nextLocalId = 1;

    public void Init()
    {
    }

    public void LocalNotificationInit()
    {
        m_notifications.Clear();
    }

    public void Subscribe(string topic)
    {
        m_topics.Add(topic);
    }

    public void UnSubscribe(string topic)
    {
        m_topics.Remove(topic);
    }

    /// <summary>No push service is signed in, so there is no token.</summary>
    public string GetPushToken()
    {
        return string.Empty;
    }

    /// <summary>The repeat flag (PushRepeatType) that the iOS scheduler takes for the game's repeat code.</summary>
    public int CalculateiOSRepeat(int repeatType)
    {
        return repeatType <= 0 ? (int)PushRepeatType.None : 1 << repeatType;
    }

    public int NextLocalId()
    {
        return m_nextLocalId++;
    }

    public void NotificationMessage(int id, string message, DateTime time, int repeat, long repeatValue, int calendarType,
                                    bool sound, bool vibrate, bool lights, LocalNotification.Action[] actions)
    {
        m_notifications[id] = new Notification { id = id, message = message, time = time, repeat = repeat, repeatValue = repeatValue };
    }

    public void CleanNotification(int[] ids)
    {
        if (ids == null)
        {
            m_notifications.Clear();
            return;
        }
        foreach (int id in ids)
            m_notifications.Remove(id);
    }
}
