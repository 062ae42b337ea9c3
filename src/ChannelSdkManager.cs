/*
 * Static facade that forwards game calls to outside services and keeps no state of its own. Init,
 * login, pay and custom calls go to the interface returned by
 * WMUSDKEntry.Instance.GetMUSDKInterf(). Push topics, push tokens and local notifications go to
 * GamePushManager.Instance. The country code is read through JNI from the current Android
 * activity.
 */
using System;
using UnityEngine;
using Debugger = WMUPlatform.Debugger;
using RuntimePlatform = UnityEngine.RuntimePlatform;
using Application = UnityEngine.Application;

public class ChannelSdkManager
{
    public enum RESULT
    {
        OK = 0,
        ConfigFailed = -1,
        LoginFailed = -2,
    }
    /// <summary>
    /// Failure states are negative and successes positive, with the magnitude naming the step: 1
    /// for config and 2 for login, so -2 means login failed.
    /// </summary>
    public enum STATE
    {
        ConfigFailed = -1,
        ConfigSucceed = 1,
        LoginFailed = -2,
        LoginSucceed = 2,
    }
    public static void Init(string json)
    {
        WMUSDKEntry.Instance.GetMUSDKInterf().Init(json);
    }

    public static WMUPlatform.RESULT Login()
    {
        
        // The call only starts the login; the method then returns OK whatever happens.
        WMUSDKEntry.Instance.GetMUSDKInterf().Login();

        return WMUPlatform.RESULT.OK;
    }

    public static void Logout()
    {
      
    }

    public static void Pay(string data)
    {
        WMUSDKEntry.Instance.GetMUSDKInterf().Pay(data);
    }

    public static void CallCustomizedFunc(string str)
    {
        WMUSDKEntry.Instance.GetMUSDKInterf().CallCustomizedFunc(str);
    }

    public static string GetCountry()
    {
        // Both Java references are disposed by the using blocks, and the call needs Android's
        // UnityPlayer class to exist.
        using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var activity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string country = activity.Call<string>("UnityGetCountry");
                Debug.LogFormat("Country: {0}", country);
                return country;
            }
        }
    }
    public static bool IsSDKDebugModeEnabled()
    {
        return GameEntry.Instance.EnableSDKDebugMode;
    }

    /// <summary>
    /// message推送相关接口设置
    /// </summary>
    public static void GamePushInit()
    {
        // The push manager is initialised before its local notification setup.
        GamePushManager.Instance.Init();
        GamePushManager.Instance.LocalNotificationInit();
    }
    public static void SubscribePushTopic(string pTheme)
    {
        GamePushManager.Instance.Subscribe(pTheme);
    }
    public static void UnSubscribePushTopic(string pTheme)
    {
        GamePushManager.Instance.UnSubscribe(pTheme);
    }
    public static string GetPushToken()
    {
       return GamePushManager.Instance.GetPushToken();
    }
    public static void SendLocalNotification(int pId, string message, DateTime pTargetTime, int pRepeatType, long pRepeatValue, int pCalendarType = 0 , bool sound = true ,
                                             bool vibrate = true, bool lights = true, LocalNotification.Action[] actions = null)
    {
        // Only the repeat type is converted, through CalculateiOSRepeat; every other argument is
        // passed through unchanged.
        GamePushManager.Instance.NotificationMessage(pId, message, pTargetTime, GamePushManager.Instance.CalculateiOSRepeat(pRepeatType), pRepeatValue, pCalendarType, sound, vibrate, lights,actions);
    }

    public static void ClearLocalNotifications(int[] pPushIds)
    {
        GamePushManager.Instance.CleanNotification(pPushIds);
    }
}
