using UnityEngine;

/// <summary>The platform's player activity class, reached through Java on Android.</summary>
public class PRIBERENPlatformManager
{
    public static AndroidJavaClass clsUnityPlayer
    {
        get { return new AndroidJavaClass("com.unity3d.player.UnityPlayer"); }
    }
}
