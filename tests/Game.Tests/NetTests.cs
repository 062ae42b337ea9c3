using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GameServer;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using Xunit;

public class MarshalTests
{
    static object Sample(Type t)
    {
        if (t == typeof(Octets)) return new Octets("ab\u00e9");
        if (t == typeof(LongVector)) return new LongVector { -2L, long.MaxValue };
        if (t == typeof(OctetsVector)) return new OctetsVector { new Octets("x"), new Octets("") };
        if (t == typeof(ushort)) return (ushort)65000;
        return Convert.ChangeType(-3, t);
    }

    static string Show(object v)
    {
        if (v is Octets o) return o.getString();
        if (v is IEnumerable e) return string.Join(",", e.Cast<object>().Select(Show));
        return v.ToString();
    }

    [Fact]
    public void EveryMessageSurvivesEncodeAndDecodeAndWaitsForItsLastByte()
    {
        var types = typeof(Protocol).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Protocol)) && !t.IsAbstract).ToList();
        Assert.True(types.Count >= 18);
        foreach (var t in types)
        {
            var p = (Protocol)Activator.CreateInstance(t);
            var fields = t.GetFields().Where(f => !f.IsLiteral && f.DeclaringType == t).ToList();
            foreach (var f in fields)
                f.SetValue(p, Sample(f.FieldType));
            Protocol.Register(p.getProtocolType(), (Protocol)Activator.CreateInstance(t));
            var os = new OctetsStream();
            p.Encode(os);
            var part = new OctetsStream();
            part.insert(0, os.buffer(), 0, os.size() - 1);
            Assert.Null(Protocol.Decode(part));
            part.insert(part.size(), os.buffer(), os.size() - 1, 1);
            var q = Protocol.Decode(part);
            Assert.Equal(t, q.GetType());
            Assert.Equal(0, part.size());
            foreach (var f in fields)
                Assert.Equal(Show(f.GetValue(p)), Show(f.GetValue(q)));
        }
    }
}

public class NetTests : IDisposable
{
    class Client : IGameClient
    {
        public List<string> received = new List<string>();
        public int authFailed, reloads, kickout = -1;
        public void OnClientOutOfDate() { }
        public void OnServerMaintaining(Octets info) { }
        public void OnAuthFailed() { authFailed++; }
        public void OnSendGameProtocolTimeout() { }
        public void OnTimeoutClear() { }
        public void OnKickout(int reason) { kickout = reason; }
        public void DoReload() { reloads++; }
        public void OnRecvGameProtocol(Octets p) { lock (received) received.Add(p.getString()); }
        public Octets GetClientId() { return new Octets("1"); }
        public Octets GetExeVer() { return new Octets("1.0"); }
        public Octets GetResVer() { return new Octets("0.0.1"); }
        public int GetLocalTime() { return (int)(GetLocalTimeInMicroSec() / 1000000); }
        public long GetLocalTimeInMicroSec() { return (DateTime.UtcNow - DateTime.UnixEpoch).Ticks / 10; }
        public string GetDeviceID() { return "device"; }
        public int RandomInt() { return 4; }
    }

    readonly Server server = new Server(new Settings { account = "test", password = "secret" });
    readonly Client client = new Client();
    Connection conn = Connection.GetInstance();

    public NetTests()
    {
        ProtocolList.RegisterProtocols();
        PollIO.Init();
        server.Start();
    }

    public void Dispose()
    {
        conn.Close();
        server.Stop();
    }

    static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
            Thread.Sleep(20);
        Assert.True(done());
    }

    void Login(string password)
    {
        conn.Open(client, "127.0.0.1", (ushort)server.GatePort, "test", password, "127.0.0.1", (ushort)server.StatusPort);
    }

    void Send(string s)
    {
        conn.SendGameProtocol(new Octets(s), new LongVector(), new LongVector());
    }

    [Fact]
    public void LogsInEchoesAGameProtocolAndIsKickedOut()
    {
        Login("secret");
        WaitFor(() => conn.IsEstablished() && client.reloads == 1);
        Send("hello");
        WaitFor(() => client.received.Contains("hello"));
        server.Kickout(5);
        WaitFor(() => client.kickout == 5);
        Assert.False(conn.IsOpened());
    }

    [Fact]
    public void ResendsWhatWasLostWhenTheLinkDropped()
    {
        Login("secret");
        WaitFor(() => conn.IsEstablished());
        server.DropNextGameProtocol = true;
        Send("lost once");
        WaitFor(() => client.received.Count == 1);
        Assert.Equal("lost once", client.received[0]);
        Assert.Equal(1, client.reloads);
    }

    [Fact]
    public void AWrongPasswordEndsInAuthFailed()
    {
        Login("guess");
        WaitFor(() => client.authFailed == 1);
        Assert.False(conn.IsOpened());
        Assert.Equal(0, client.reloads);
    }
}
