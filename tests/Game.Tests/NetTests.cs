/*
 * MarshalTests round-trips every concrete Protocol through Encode and Decode. BootedGame is a
 * fixture that starts the game once under PlayerHost with a temporary persistent folder, records
 * log messages, and offers RunUntil to pump frames until a condition holds. Each NetTests test
 * starts a local Server and has Lua define the connection settings. It then logs the session in
 * and waits for log lines printed by the Lua handlers. After the test the session is closed and
 * the server stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using UnityEngine;
using Xunit;

public class MarshalTests
{
    /// <summary>
    /// Gives each field type a value other than its default. Octets get a non-ASCII string. A long
    /// vector gets a negative number and long.MaxValue. The octets vector includes an empty entry.
    /// ushort gets 65000, and any other type gets -3 converted to it.
    /// </summary>
    static object Sample(Type t)
    {
        if (t == typeof(Octets)) return new Octets("ab\u00e9");
        if (t == typeof(LongVector)) return new LongVector { -2L, long.MaxValue };
        if (t == typeof(OctetsVector)) return new OctetsVector { new Octets("x"), new Octets("") };
        if (t == typeof(ushort)) return (ushort)65000;
        return Convert.ChangeType(-3, t);
    }

    /// <summary>
    /// Compares values as text and recurses into sequences, so vectors are compared by their
    /// contents.
    /// </summary>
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
            // Only public, non-constant fields declared on the type itself are filled and
            // compared.
            var fields = t.GetFields().Where(f => !f.IsLiteral && f.DeclaringType == t).ToList();
            foreach (var f in fields)
                f.SetValue(p, Sample(f.FieldType));
            // Decode needs a prototype registered under the type number, so a fresh instance is
            // registered before decoding.
            Protocol.Register(p.getProtocolType(), (Protocol)Activator.CreateInstance(t));
            var os = new OctetsStream();
            p.Encode(os);
            var part = new OctetsStream();
            // With every byte but the last, Decode must return null. Once the last byte is
            // appended, it returns the message and consumes the whole buffer.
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

/// <summary>The game booted once, as the player does: GameEntry on a GameObject, run frame by frame until Lua is up.</summary>
public class BootedGame : IDisposable
{
    public readonly List<string> log = new List<string>();
    readonly string persistent = Path.Combine(Path.GetTempPath(), "net-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Two folders up from this source file, whose path CallerFilePath supplies at compile time.
    /// </summary>
    static string Repo([CallerFilePath] string file = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));

    public BootedGame()
    {
        PlayerHost.Reset();
        PlayerHost.Setup(Path.Combine(Repo(), "Assets"), persistent);
        ForgetStatics();
        Application.logMessageReceived += OnLog;
        var entry = new GameObject("GameEntry").AddComponent<GameEntry>();
        // Frames run until GameEntry has a device ID, which is the fixture's sign that start-up is
        // far enough along.
        RunUntil(() => entry.deviceID != null);
    }

    /// <summary>What a new process starts without: the config that PlatformConfig read, the update UI's root.</summary>
    public static void ForgetStatics()
    {
        foreach (string field in new[] { "m_allConfig", "m_platformString" })
            typeof(PlatformConfig).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(ECUpdateUIManagerInstance).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new ECUpdateUIManager());
    }

    /// <summary>
    /// Every addition to and read of the log takes this lock, as NetTests also does when it clears
    /// or searches the log.
    /// </summary>
    void OnLog(string message, string stack, LogType type)
    {
        lock (log) log.Add(message);
    }

    public bool Logged(string line)
    {
        lock (log) return log.Contains(line);
    }

    /// <summary>
    /// Pumps at most 500 frames of 0.02 s with a 10 ms sleep after each, at least five seconds in
    /// all, which leaves time for work outside the frame loop. The final assert fails if done is
    /// still false.
    /// </summary>
    public void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            PlayerHost.RunFrame(0.02f);
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    /// <summary>
    /// The player quits before the log handler is detached, so messages logged during shutdown are
    /// still recorded. The temporary persistent folder is deleted last.
    /// </summary>
    public void Dispose()
    {
        PlayerHost.Quit();
        Application.logMessageReceived -= OnLog;
        PlayerHost.Reset();
        Directory.Delete(persistent, true);
    }
}

[Collection("Player loop")]
public class NetTests : IClassFixture<BootedGame>, IDisposable
{
    /// <summary>
    /// Each test gets a new local server that expects account test with password secret.
    /// </summary>
    readonly Server server = new Server(new Settings { account = "test", password = "secret" });
    readonly BootedGame game;

    public NetTests(BootedGame game)
    {
        this.game = game;
        // The fixture's log lasts for the whole class, so each test clears it before making its
        // own checks.
        lock (game.log) game.log.Clear();
        server.Start();
    }

    public void Dispose()
    {
        CGame.Instance.GameSession.Close();
        server.Stop();
    }

    // As the game's scripts do: InitNetwork names the server and the account, then the session logs in.
    void Login(string password)
    {
        // Doubled braces are literal braces for string.Format, and {0} to {2} become the gate
        // port, the status port and the password. The handler prints every payload it receives,
        // and the tests look for that line in the log.
        LuaClient.Instance.Lua.DoString(string.Format(@"
            function InitNetwork()
              NetConnectionInfo = {{ ip = '127.0.0.1', port = {0}, statusdIP = '127.0.0.1', statusdPort = {1}, username = 'test', password = '{2}' }}
            end
            function DeserializeAndProcessCommand(self, data) print('received ' .. data) end", server.GatePort, server.StatusPort, password));
        Assert.True(CGame.Instance.GameSession.Init());
    }

    void Send(string s)
    {
        // The text is quoted as a Lua string literal and sent along with its length, so s must not
        // contain a single quote.
        LuaClient.Instance.Lua.DoString(string.Format("sys.SendGameProtocol('{0}', {1})", s, s.Length));
    }

    [Fact]
    public void LogsInFromLuaEchoesAGameProtocolAndIsKickedOut()
    {
        Login("secret");
        // The test waits until both the ServerFunc(1) and Reload() lines are logged before it
        // sends anything.
        game.RunUntil(() => game.Logged("NetworkCmdEventMgr.ServerFunc(1)") && game.Logged("NetworkCmdEventMgr.Reload()"));
        Send("hello");
        game.RunUntil(() => game.Logged("received hello"));
        server.Kickout(5);
        game.RunUntil(() => game.Logged("NetworkCmdEventMgr.ServerKickOut(5)"));
        Assert.False(Connection.GetInstance().IsOpened());
    }

    [Fact]
    public void ResendsWhatWasLostWhenTheLinkDropped()
    {
        Login("secret");
        game.RunUntil(() => game.Logged("NetworkCmdEventMgr.ServerFunc(1)"));
        // With DropNextGameProtocol set, the payload still arrives. The checks below show it is
        // received once and the login line appears once, so recovery neither duplicates the
        // payload nor logs in again.
        server.DropNextGameProtocol = true;
        Send("lost once");
        game.RunUntil(() => game.Logged("received lost once"));
        lock (game.log)
        {
            Assert.Single(game.log, l => l.StartsWith("received"));
            Assert.Single(game.log, "NetworkCmdEventMgr.ServerFunc(1)");
        }
    }

    [Fact]
    public void AWrongPasswordEndsInAuthFailed()
    {
        Login("guess");
        game.RunUntil(() => game.Logged("NetworkCmdEventMgr.AuthFailed()"));
        Assert.False(Connection.GetInstance().IsOpened());
        Assert.False(game.Logged("NetworkCmdEventMgr.ServerFunc(1)"));
    }
}
