/*
 * Bridges the network layer and Lua in both directions. Incoming protocol buffers are queued by
 * AddProtocol under sessionLock, and Tick later swaps the two lists and passes each buffer to the
 * Lua function DeserializeAndProcessCommand. Init calls the Lua function InitNetwork, reads
 * connection settings from the Lua table NetConnectionInfo and opens the connection through
 * NetwokManager, while LoginServer opens it with values given by the caller. Outgoing messages go
 * to Connection.SendGameProtocol together with two id lists parsed from colon-separated strings.
 */
using System;
using LANRAREL.Common;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class CGameSession
{
    /// <summary>
    /// Guards both static lists and count, so it is static like them.
    /// </summary>
    private static object sessionLock = new object(); 
    /// <summary>
    /// NewPrtcList collects arrivals and ProcPrtcList is the list Tick walks; Tick swaps the two
    /// objects on every drain.
    /// </summary>
    public static LinkedList<Octets> NewPrtcList = new LinkedList<Octets>();
    public static LinkedList<Octets> ProcPrtcList = new LinkedList<Octets>();
    public string IP = string.Empty;
    public ushort Port;
    public string StatusdIp = string.Empty;
    public ushort StatusdPort;
    public string UserName = string.Empty;
    public string Password = string.Empty;
    public string RegionName = string.Empty;
    public string ServerName = string.Empty;
    public LANRAREL.GameClientNet CallBack = new LANRAREL.GameClientNet();
    private LANRAREL.Common.Octets octets = new LANRAREL.Common.Octets();
    private LANRAREL.Common.LongVector vec = new LANRAREL.Common.LongVector();
    /// <summary>
    /// Incremented for each added buffer and never reset in this class.
    /// </summary>
    public static int count;
    /// <summary>
    /// Cached after the first lookup so later buffers skip GetFunction.
    /// </summary>
    private LuaFunction func = null;
    public static void AddProtocol(Octets data)
    {
        lock (sessionLock)
        {
            NewPrtcList.AddLast(data);
            count++;
        }
    }

    public void Tick(float deltaTime)
    {
        // This unlocked check avoids taking the lock when nothing arrived; a buffer added just
        // after it is handled on the next Tick.
        if (NewPrtcList.Count > 0)
        {

            lock (sessionLock)
            {
                // After the swap, arrivals sit in ProcPrtcList and the list from the previous
                // drain becomes NewPrtcList, which is cleared so it starts empty. The walk below
                // runs outside the lock, so AddProtocol is not blocked during the Lua calls.
                var p = NewPrtcList;
                NewPrtcList = ProcPrtcList;
                ProcPrtcList = p;
                NewPrtcList.Clear();
            }

            var node = ProcPrtcList.First;
            while (node != null)
            {
                var t = node;
                // The next node is taken before the Lua call, so the walk does not depend on the
                // current node afterwards.
                node = node.Next;
                if (func == null)
                {
                    // Both branches make the same call: nil first, then the buffer's bytes with
                    // their size.
                    func = LuaClient.Instance.Lua.GetFunction("DeserializeAndProcessCommand");
                    func.BeginPCall();
                    func.PushObject(null);
                    func.PushByteBuffer(t.Value.buffer(), t.Value.size());
                    func.PCall();
                    func.EndPCall();
                }
                else
                {
                    func.BeginPCall();
                    func.PushObject(null);
                    func.PushByteBuffer(t.Value.buffer(), t.Value.size());
                    func.PCall();
                    func.EndPCall();
                }

            }
        }
    }

    public bool Init()
	{
        var l = LuaClient.Instance.Lua;
        LuaFunction f = l.GetFunction("InitNetwork");
        f.Call();
        var t = l.GetTable("NetConnectionInfo");
        IP = t["ip"] as string;
        // Lua numbers arrive boxed as double, so they are unboxed as double before narrowing to
        // ushort; a value of any other type throws InvalidCastException.
        Port = (ushort)(double)t["port"];
        StatusdIp = t["statusdIP"] as string;
        StatusdPort = (ushort)(double)t["statusdPort"];
        UserName = t["username"] as string;
        Password = t["password"] as string;

        Console.WriteLine(" ip = " + IP);
        Console.WriteLine(" port = " + Port);
        Console.WriteLine(" username = " + UserName);
        // The password is masked in the log.
        Console.WriteLine(" password = ******");
        Console.WriteLine(" statusd ip = " + StatusdIp);
        Console.WriteLine(" statusd port = " + StatusdPort);
        // The callback object is assigned before Open so the manager holds it when the connection
        // starts.
        NetwokManager.Instance.CallBack = CallBack;
        NetwokManager.Instance.Open(IP, Port, UserName, Password, StatusdIp, StatusdPort);
        return true;
    }
    public bool LoginServer(string ip, ushort port, string userName, string password, string statusIP, ushort statusPort)
    {
        NetwokManager.Instance.CallBack = CallBack;
        NetwokManager.Instance.Open(ip, port, userName, password, statusIP, statusPort);
        return true;
    }

    /// <summary>
    /// Id lists are colon-separated, for example "12:34" becomes [12, 34]. A null or empty string
    /// gives an empty list, and a bad segment such as the empty one in "12::34" makes long.Parse
    /// throw FormatException.
    /// </summary>
    public void SendGameProtocol(string msg, string roles, string camp)
    {
        var oct = new Octets(msg);
        var v = new LongVector();
		if (!string.IsNullOrEmpty (roles)) 
		{
            var roleStr = roles.Split(':');
            for (var i = 0; i < roleStr.Length; ++i)
            {
                v.Add(long.Parse(roleStr[i]));
            }
        }
        var v1 = new LongVector();
		if (!string.IsNullOrEmpty (camp)) {
            var campStr = camp.Split(':');
            for (var i = 0; i < campStr.Length; ++i)
            {
                v1.Add(long.Parse(campStr[i]));
            }
        }

        LANRAREL.Connection.GetInstance().SendGameProtocol(oct, v, v1);
    }

    public void SendGameProtocolByPtr(IntPtr msg, Int32 size)
    {
        // One empty list is passed for both id arguments.
        var l = new LANRAREL.Common.LongVector();
        // A new buffer per message: Connection keeps it in its resend history.
        octets = new LANRAREL.Common.Octets();
        octets.replace(msg, size);
        l.Clear();
        LANRAREL.Connection.GetInstance().SendGameProtocol(octets, l, l);
    }

    public void SendGameProtocolByPtr2(IntPtr msg, Int32 size, string roles, string camp)
    {
        // A fresh buffer per call, as in SendGameProtocolByPtr.
        octets = new LANRAREL.Common.Octets();
        octets.replace(msg, size);
        var v = new LongVector();
        if (!string.IsNullOrEmpty(roles))
        {
            var roleStr = roles.Split(':');
            for (var i = 0; i < roleStr.Length; ++i)
            {
                v.Add(long.Parse(roleStr[i]));
            }

        }
        var v1 = new LongVector();
        if (!string.IsNullOrEmpty(camp))
        {
            var campStr = camp.Split(':');
            for (var i = 0; i < campStr.Length; ++i)
            {
                v1.Add(long.Parse(campStr[i]));
            }
        }

        LANRAREL.Connection.GetInstance().SendGameProtocol(octets, v, v1);
    }

    

    public bool IsConnected()
    {
        return LANRAREL.Connection.GetInstance().IsEstablished();
    }

    public void Close()
    {
        NetwokManager.Instance.Close();
    }
}
