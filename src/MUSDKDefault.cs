/*
 * Implements MUSDKInterface with no-op overrides, so every SDK call, including payment and
 * callbacks, does nothing.
 */
using UnityEngine;

public class MUSDKDefault : MUSDKInterface
{
    public MUSDKDefault()
    {
        
    }
    public override void Init(string json)
    {
    }
    //登录SDK
    public override void Login()
    {
    }
    //登出SDK
    public override bool Logout()
    {
        // Reports logout as successful even though no session exists.
        return true;
    }
    //打开支付界面
    public override void Pay(string data)
    {
    }
    //SDK回调
    public override void OnSDKCallBack(string jstr)
    {
    }

    /// <summary>
    /// Has no body, so callers get no availability answer.
    /// </summary>
    public override void IsGooglePlayServiceAvailable()
    {
      
    }
}
