/*
 * Wraps process-wide network setup around the Connection singleton and offers a coroutine-style
 * HTTP text download. Init refreshes reachability, registers protocols and starts PollIO, and
 * DeInit closes PollIO. Open passes the stored CallBack to Connection, so CallBack must be
 * assigned first. Tick keeps Reachability and IsCarrierDataNetwork current from Unity's
 * reachability value.
 */
using UnityEngine;
using System;
using LANRAREL;
using LANRAREL.IO;
using LANRAREL.Common;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Net;


public class NetwokManager
{
    static NetwokManager instance = null;
    private static System.Random m_rand = new System.Random();
    public long csTimeOffset = 0;

    public Octets account { get; private set; }

    public LANRAREL.IGameClient CallBack;

    public long CSTimeOffset
    {
        get { return csTimeOffset; }
        set { csTimeOffset = value; }
    }

    /// <summary>
    /// Created on first access and then shared by every caller.
    /// </summary>
    public static NetwokManager Instance
    {
        get
        {
            if (instance == null)
                instance = new NetwokManager();
            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    // 该网络是否处于网连状态
    public volatile UnityEngine.NetworkReachability Reachability = UnityEngine.NetworkReachability.NotReachable;

    // 是否是运营商数据网络
    public volatile bool IsCarrierDataNetwork = false;

    public bool Init()
    {
        UpdateReachability();
        ProtocolList.RegisterProtocols();
        PollIO.Init();
        return true;
    }

    public void Close()
    {
        Connection.GetInstance().Close();
    }

    public void DeInit()
    {
        PollIO.CloseIO();
    }

    public static bool SendGameProtocol()
    {
        return true;
    }


    public void Open(string ip, ushort port, string username, string password, string statusdIP, ushort statusdPort)
    {
        // Credentials and endpoints go straight to Connection.Open, which ignores the call unless
        // the connection is closed.
        Connection.GetInstance().Open(CallBack, ip, port, username, password, statusdIP, statusdPort);
    }

    public static string AppendRandomStringToUrl(string strUrl)
    {
        char ch = strUrl.IndexOf('?') >= 0 ? '&' : '?';
        string strRandom = m_rand.Next().ToString();
        return String.Format("{0}{1}r={2}", strUrl, ch, strRandom);
    }

    /// <summary>
    /// Must be iterated, for example as a coroutine, until it ends: it yields null each step until
    /// the completion handler sets Done, then puts true and the UTF-8 text into ret only when the
    /// download was neither cancelled nor failed; otherwise ret.value_0 stays false.
    /// </summary>
    public static IEnumerable AsyncDownloadUTF8FileByUrl(string strUrl, int iTimeout, CReturnTuple<bool, string> ret)
    {
        Console.WriteLine("Start Downloading..." + strUrl);
        ret.value_0 = false;
        CDownloadState downloadState = new CDownloadState();
        CWebClient webClient = new CWebClient(iTimeout);
        webClient.DownloadDataCompleted += (object sender, DownloadDataCompletedEventArgs arg) =>
        {
            if (arg.Cancelled) { downloadState.Cancel = true; }
            else if (arg.Error != null) { downloadState.Ex = arg.Error; }
            else { downloadState.Result = arg.Result; }
            // Done is set last, so the waiting loop finds Result, Ex or Cancel already filled.
            downloadState.Done = true;
        };
        webClient.DownloadDataAsync(new Uri(AppendRandomStringToUrl(strUrl)));
        while (!downloadState.Done)
        {
            yield return null;
        }
        if (!downloadState.Cancel && downloadState.Ex == null)
        {
            ret.value_0 = true;
            ret.value_1 = Encoding.UTF8.GetString(downloadState.Result);
        }
        Console.WriteLine("Finish Downloading..." + strUrl);
    }

    public void Tick(float fDeltaTime)
    {
        UpdateReachability();
    }

    void UpdateReachability()
    {
        Reachability = UnityEngine.Application.internetReachability;
        IsCarrierDataNetwork = Reachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }
}

/// <summary>
/// Shared between the completion handler and the iterating loop; the fields are volatile because
/// the handler may run on another thread.
/// </summary>
public class CDownloadState
{
    public volatile Exception Ex = null;
    public volatile bool Cancel = false;
    public volatile bool Done = false;
    public volatile byte[] Result = null;
}

public class CWebClient : WebClient
{
    private readonly int m_iTimeout;

    /// <summary>
    /// The timeout is in milliseconds, as used by WebRequest.Timeout, and defaults to 60 seconds.
    /// </summary>
    public CWebClient(int iTimeout = 60 * 1000)
    {
        m_iTimeout = iTimeout;
    }

    /// <summary>
    /// Applies the timeout to every request this client creates.
    /// </summary>
    protected override WebRequest GetWebRequest(Uri uri)
    {
        WebRequest webRequest = base.GetWebRequest(uri);
        webRequest.Timeout = m_iTimeout;
        return webRequest;
    }
}
