/*
 * Starts the Bugly crash-reporting SDK with debug logging and exception capture, and tags reports
 * with a user id.
 */
using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;


public class BuglyTest
{
	const string BuglyAppIDForiOS = "YOUR_BUGLY_IOS_APP_ID";
	const string BuglyAppIDForAndroid = "YOUR_BUGLY_ANDROID_APP_ID";
    // Use this for initialization

	public static void InitBuglySDK()
    {
		BuglyAgent.ConfigDebugMode (true);
		// The Android app id constant is the one passed to init here.
		BuglyAgent.InitWithAppId (BuglyAppIDForAndroid);
		BuglyAgent.EnableExceptionHandler();
		BuglyAgent.PrintLog(LogSeverity.LogInfo, "Init the bugly sdk");
		Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!this is bugly init");
	}

    //set passid for this account or tester
	public static void AddExtraInfo(string userid)
    { 
        BuglyAgent.SetUserId(userid);
    }
}
