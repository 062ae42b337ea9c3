/*
 * Static helpers for local notifications and time conversion. Notifications go to
 * WMUPlatformManager.AndroidPushData. The time helpers combine today's date with the time of day
 * held in the shared static dt, which GetStringDateTime and GetDateTime rewrite.
 */
using UnityEngine;
using System;

public class LocalNotificationManager
{
    public LocalNotificationManager()
    {

    }

    public static LocalNotificationManager instance = new LocalNotificationManager();

    public static LocalNotificationManager Instance
    {
        get
        {
            return LocalNotificationManager.instance;
        }
    }

    /// <summary>
    /// Empty body; nothing is cleared.
    /// </summary>
    public static void ClearLocalNotification()
    {
    }

    public static void AddLocalNotification(string strText, string strTime)
    {
        WMUPlatformManager.AndroidPushData(strText, strTime);
    }

    public static string GetStringDateTime()
    {
        // Keeps dt's hour, minute and second and replaces its date with today's. dt starts at
        // midnight of DateTime's default value.
        dt = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, dt.Hour, dt.Minute, dt.Second);
        return dt.ToString("HH:mm:ss");
    }

    public static System.DateTime GetDateTime()
    {
        dt = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, dt.Hour, dt.Minute, dt.Second);
        return dt;
    }

    public static DateTime GetNowDateTime()
    {
        return System.DateTime.Now;
    }

    public static DateTime dt = new System.DateTime();

    public static DateTime StringTimeConvertToDateTime(string strTime, System.DateTime dt)
    {
        System.DateTime dtResult = new DateTime();
        // If parsing fails, dtResult stays at the default value, midnight.
        if (System.DateTime.TryParse(strTime, out dt))
        {
            dtResult = dt;
        }
        // Formatting to a time-only string and parsing it back drops the date, and DateTime.Parse
        // fills in today's. Example: a parsed 18:30:00 becomes today at 18:30.
        return System.DateTime.Parse(dtResult.ToString("HH:mm:ss"));
    }

    public static DateTime AddDays(double value)
    {
        // Adds days to the static dt, not to the current time.
        System.DateTime aa = dt.AddDays(value);
        return aa;
    }

}
