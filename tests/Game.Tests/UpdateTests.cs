/*
 * Runs the game's update coroutine, its server list fetch and an expansion pack download against
 * one UpdateServer for the whole class. The static constructor copies the shipped Assets to a temp
 * root once and points the config at the server's port. Each test's constructor resets the player
 * host onto that copy, deletes earlier downloads, resets data paths and file packages, restarts
 * the server with an empty request log and default version files, and listens to log messages. Run
 * drives a coroutine frame by frame and answers message boxes; Dispose unsubscribes and restarts
 * the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Formats.Tar;
using System.IO;
using System.Reflection;
using System.Threading;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// The update step against the update server's stand-in: a copy of the shipped Assets whose config points
/// at the server's port (one server for the run).
/// </summary>
[Collection("Player loop")]
public class UpdateTests : IDisposable
{
    /// <summary>
    /// Static, so all tests share one server and port; its request log is cleared in each test's
    /// constructor.
    /// </summary>
    static readonly UpdateServer Server = new UpdateServer();
    static readonly string Root = Path.Combine(Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Inner is set as the file packages' backup base directory and holds the shipped datapool
    /// files.
    /// </summary>
    static string Inner { get { return GameEngine.Instance.DataMgr.InnerDataFullPath; } }
    /// <summary>
    /// Outer is where downloads and the local version file are written, and is the file packages'
    /// base directory.
    /// </summary>
    static string Outer { get { return GameEngine.Instance.DataMgr.OuterDataFullPath; } }
    /// <summary>
    /// Collects every log message while a test runs, so tests can assert on lines such as the
    /// OpenURL one.
    /// </summary>
    readonly List<string> log = new List<string>();

    /// <summary>
    /// Marks done after the last step so Run knows the coroutine has ended.
    /// </summary>
    class Runner : MonoBehaviour
    {
        public bool done;

        public IEnumerator Run(IEnumerable steps)
        {
            // Each step is yielded as is, so the engine's coroutine handles waits and nested
            // enumerators.
            foreach (object step in steps)
                yield return step;
            done = true;
        }
    }

    /// <summary>
    /// Runs once for the class; every test then works on this copy, so the shipped files stay
    /// unchanged.
    /// </summary>
    static UpdateTests()
    {
        string from = UpdateServer.ShippedAssets();
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(Root, "Assets", Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        string config = Path.Combine(Root, "Assets/StreamingAssets/config/all_platform_config.xml");
        File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:8480", "127.0.0.1:" + Server.Port));
    }

    public UpdateTests()
    {
        PlayerHost.Reset();
        PlayerHost.Setup(Path.Combine(Root, "Assets"), Path.Combine(Root, "persistent"));
        GameEngine.Instance.Ep = new GameObject("entry").AddComponent<Runner>();
        // Removing outerdata makes each test start with no downloads and no local version file.
        if (Directory.Exists(Path.Combine(Root, "persistent/outerdata")))
            Directory.Delete(Path.Combine(Root, "persistent/outerdata"), true);
        GameEngine.Instance.DataMgr.InitPaths();
        BootedGame.ForgetStatics();
        AFileWrapper.exp_af_CloseAllFilePackages();
        AFileWrapper.exp_af_SetBaseDir(Outer);
        AFileWrapper.exp_af_SetBackupBaseDir(Inner);
        // Restarts the server in case a test stopped it.
        Server.Start();
        lock (Server.Requests)
            Server.Requests.Clear();
        // Default answers: program version 1, the same as the shipped program, and resource
        // version 0.0.1.
        Server.Put("version.xml", ProgramVersion(1, "open_url"));
        Server.Put("res/version.txt", "0.0.1\n");
        // Static state, so it is reset to 0 in case a previous test changed it.
        ProgramUpdate.urlIdx = 0;
        GameUpdateManager.instance.noProgramUpdate = GameUpdateManager.instance.noResourceUpdate = false;
        Application.logMessageReceived += OnLog;
    }

    /// <summary>
    /// Locked because the message can arrive from a thread other than the test's.
    /// </summary>
    void OnLog(string message, string stack, LogType type)
    {
        lock (log)
            log.Add(message);
    }

    /// <summary>
    /// For example ProgramVersion(2, "open_url") gives value "2" and description name "2.0.0", the
    /// text that shows up in the update prompt.
    /// </summary>
    static string ProgramVersion(int version, string method)
    {
        return "<version value=\"" + version + "\" compatible_version=\"1\" minimum_resource_version=\"0.0.1\">" +
               "<update method=\"" + method + "\" url=\"http://127.0.0.1/download\"/>" +
               "<description name=\"" + version + ".0.0\" content=\"\"/></version>";
    }

    /// <summary>
    /// The file has two lines, "ver:" with the given version and "base:0.0.1"; LocalVersion returns
    /// the first.
    /// </summary>
    static void WriteLocalVersion(string ver)
    {
        Directory.CreateDirectory(Path.Combine(Outer, "patcher/config"));
        File.WriteAllText(Path.Combine(Outer, "patcher/config/game_ver.sw"), "ver:" + ver + "\nbase:0.0.1\n");
    }

    static string LocalVersion()
    {
        return File.ReadAllLines(Path.Combine(Outer, "patcher/config/game_ver.sw"))[0];
    }

    /// <summary>
    /// Runs steps as a coroutine, as GameEntry does, a frame at a time with the engine's end tick (the
    /// patcher thread's message boxes reach the main thread there). Each message box is answered with the
    /// next answer (YES/OK when true), then NO; returns the boxes' texts.
    /// </summary>
    static List<string> Run(IEnumerable steps, params bool[] answers)
    {
        var boxes = new List<string>();
        Runner runner = new GameObject("runner").AddComponent<Runner>();
        runner.StartCoroutine(runner.Run(steps));
        // Stops once the coroutine is done or the game asked to quit, and fails the test after
        // 2000 frames so a hung update cannot block the run.
        for (int frame = 0; !runner.done && !PlayerHost.QuitRequested; frame++)
        {
            Assert.True(frame < 2000, "the update step did not end");
            UIPanelMessageBoxDefault box = UnityEngine.Object.FindObjectOfType<UIPanelMessageBoxDefault>();
            if (box != null && box.gameObject.activeSelf)
            {
                // The n-th box gets answers[n]; once the answers run out, every further box gets
                // NO.
                bool yes = boxes.Count < answers.Length && answers[boxes.Count];
                // The text is recorded before answering, since answering can hide or reuse the
                // box.
                boxes.Add(box.HintLabel.text);
                if (yes)
                    box.OnYES();
                else
                    box.OnNO();
            }
            // EndTick runs before each frame so that message boxes raised from the patcher thread
            // reach the main thread.
            GameEngine.Instance.EndTick(0.02f);
            PlayerHost.RunFrame(0.02f);
            // Gives the download threads time to make progress between frames.
            Thread.Sleep(5);
        }
        return boxes;
    }

    /// <summary>Adds a served resource's line (md5 size path) to a file list.</summary>
    static void ListResource(string path, List<string> list)
    {
        // The line's fields are the file's md5, its size in bytes and its path relative to res.
        string file = Path.Combine(Server.Folder, "res", path);
        list.Add(UpdateServer.Md5(file) + " " + new FileInfo(file).Length + " " + path);
    }

    [Fact]
    public void NewerResourceVersionDownloadsTheTwoChangedFilesAndWritesTheVersion()
    {
        var files = new List<string>();
        Server.Put("res/configs/changed.txt", "new text");
        Server.Put("res/lua/changed.lua", "print('new')");
        Server.Put("res/datapool/version.dpc", string.Empty);
        // The server's copy of version.dpc is the shipped one, so its md5 matches what is already
        // installed and the update must not fetch it.
        File.Copy(Path.Combine(Inner, "datapool/version.dpc"), Path.Combine(Server.Folder, "res/datapool/version.dpc"), true);
        foreach (string path in new[] { "configs/changed.txt", "lua/changed.lua", "datapool/version.dpc" })
            ListResource(path, files);
        Server.Put("res/files.txt", string.Join("\n", files) + "\n");
        Server.Put("res/version.txt", "0.0.2\n");

        // An empty result means no message box was shown.
        Assert.Empty(Run(GameUpdateManager.instance.UpdateCoroutine()));

        Assert.Equal("new text", File.ReadAllText(Path.Combine(Outer, "configs/changed.txt")));
        Assert.Equal("print('new')", File.ReadAllText(Path.Combine(Outer, "lua/changed.lua")));
        Assert.DoesNotContain("res/datapool/version.dpc", Server.Requests);
        // The matching file is neither requested nor written to Outer.
        Assert.False(File.Exists(Path.Combine(Outer, "datapool/version.dpc")));
        Assert.Equal("ver:0.0.2", LocalVersion());
        Assert.False(PlayerHost.QuitRequested);
    }

    [Fact]
    public void SameVersionDownloadsNothing()
    {
        WriteLocalVersion("0.0.1");

        Assert.Empty(Run(GameUpdateManager.instance.UpdateCoroutine()));

        // With equal versions, only the two version files are requested and no file list is
        // fetched.
        Assert.Equal(new[] { "version.xml", "res/version.txt" }, Server.Requests);
        Assert.Equal("ver:0.0.1", LocalVersion());
    }

    [Fact]
    public void ServerDownAsksToRetryThenSkipsTheProgramCheckAndExitsOnTheResourcePatch()
    {
        WriteLocalVersion("0.0.1");
        Server.Stop();

        // First box: retry (YES), which fails again; second box: NO, which skips the program
        // check; the resource check's download failure then gets NO and the game quits.
        List<string> boxes = Run(GameUpdateManager.instance.UpdateCoroutine(), true, false, false);

        Assert.Equal(new[] { "Failed to check for updates. Retry?", "Failed to check for updates. Retry?", "Failed to download. Retry?" }, boxes);
        Assert.True(PlayerHost.QuitRequested);
        Assert.Equal("ver:0.0.1", LocalVersion());
    }

    [Fact]
    public void NewerProgramVersionOpensTheUpdateUrlAndQuits()
    {
        Server.Put("version.xml", ProgramVersion(2, "open_url"));

        // Program version 2 is newer than 1, so a prompt is shown and answered YES.
        List<string> boxes = Run(GameUpdateManager.instance.UpdateCoroutine(), true);

        Assert.Equal(new[] { "Version 2.0.0 is available. Update now?" }, boxes);
        Assert.Contains("OpenURL: http://127.0.0.1/download", log);
        Assert.True(PlayerHost.QuitRequested);
    }

    [Fact]
    public void ServerListIsSavedUnderTheProgramsNameOnceAndLuaIsToldOnce()
    {
        string config = Path.Combine(Root, "Assets/StreamingAssets/config/all_platform_config.xml");
        string shipped = File.ReadAllText(config);
        // With program id 7, the server list is fetched and saved as serverlist-7.txt.
        File.WriteAllText(config, shipped.Replace("program_id=\"\"", "program_id=\"7\""));
        // Done after rewriting the config, so the new program id is read.
        BootedGame.ForgetStatics();
        Server.Put("serverlist-7.txt", "{\"version\": 5}");
        Assert.True(PackFolders.Open("configs", true));
        Assert.True(LuaClient.Instance.Init());
        try
        {
            string saved = Path.Combine(Outer, "serverlist/serverlist-7.txt");
            // The coroutine is not public, so it is found by reflection and run through
            // EnumerableOf.
            MethodInfo update = typeof(ServerManager).GetMethod("UpdateServerListCoroutine", BindingFlags.Instance | BindingFlags.NonPublic);
            for (int start = 0; start < 2; start++)
            {
                var servers = new ServerManager();
                Assert.True(servers.Init());
                // The first pass starts from the shipped list (version 1); the second starts from
                // the file saved by the first (version 5).
                Assert.Equal(start == 0 ? 1 : 5, servers.serverList.Version);
                DateTime before = File.Exists(saved) ? File.GetLastWriteTimeUtc(saved) : DateTime.MinValue;

                Run(new EnumerableOf((IEnumerator)update.Invoke(servers, null)));

                Assert.Equal("{\"version\": 5}", File.ReadAllText(saved));
                // Only the first pass writes the file; the second receives the same content and
                // leaves the write time unchanged.
                Assert.Equal(start == 0, File.GetLastWriteTimeUtc(saved) != before);
                Assert.Equal(5, servers.serverList.Version);
            }
            // Lua is told to reload the list only once over both passes, when the version changed.
            Assert.Single(log, "NetworkCmdEventMgr.ReloadServerList()");
        }
        finally
        {
            LuaClient.Instance.Release();
            // Restores the shipped config even when an assertion fails.
            File.WriteAllText(config, shipped);
            BootedGame.ForgetStatics(); // a later start that does not forget (StartTests) reads the shipped config
        }
    }

    /// <summary>
    /// Wraps one enumerator as an IEnumerable for Run; GetEnumerator returns that same instance, so
    /// it can be walked only once.
    /// </summary>
    class EnumerableOf : IEnumerable
    {
        readonly IEnumerator e;
        public EnumerableOf(IEnumerator e) { this.e = e; }
        public IEnumerator GetEnumerator() { return e; }
    }

    [Fact]
    public void ExpansionPackDownloadsAndInstalls()
    {
        WriteLocalVersion("0.0.1");
        // A first update pass with matching versions sets up the update state before the pack
        // manager is used.
        Run(GameUpdateManager.instance.UpdateCoroutine());
        string content = Path.Combine(Root, "pack");
        Directory.CreateDirectory(Path.Combine(content, "gfx"));
        File.WriteAllText(Path.Combine(content, "gfx/hd.txt"), "hd");
        Directory.CreateDirectory(Path.Combine(Server.Folder, "expack"));
        // With includeBaseDirectory false the tar's entries start at gfx/, so installing puts the
        // file at Outer/gfx/hd.txt.
        TarFile.CreateFromDirectory(content, Path.Combine(Server.Folder, "expack/hd.tar"), false);
        Directory.CreateDirectory(Path.Combine(Outer, "Configs"));
        // The pack's md5 is that of the tar just built, so the download passes its check.
        File.WriteAllText(Path.Combine(Outer, "Configs/ExpansionPackData.xml"),
            "<all_platform_config><android><expansion_pack><item id=\"hd\" name=\"HD\" url=\"" + Server.Url + "/expack/hd.tar\" md5=\"" +
            UpdateServer.Md5(Path.Combine(Server.Folder, "expack/hd.tar")) + "\" valid_condition=\"Always\"/></expansion_pack></android></all_platform_config>");
        ExpansionPackManager packs = CGame.Instance.ExpansionPackMgr;
        var installed = new List<bool>();
        packs.onInstallEndCallback += (id, ok) => installed.Add(ok);
        packs.Init();

        Assert.True(packs.StartDownload("hd"));
        // Two Run calls: one until the pack is downloaded, then one until the install callback
        // reports.
        Run(WaitFor(() => packs.GetPackStateType("hd") == ExpansionPackStateType.Downloaded));
        packs.StartInstallPackInGame("hd");
        Run(WaitFor(() => installed.Count > 0));

        Assert.Equal(new[] { true }, installed);
        Assert.Equal(ExpansionPackStateType.Installed, packs.GetPackStateType("hd"));
        Assert.Equal("hd", File.ReadAllText(Path.Combine(Outer, "gfx/hd.txt")));
        // The record file stores the installed pack with state="2".
        Assert.Contains("state=\"2\"", File.ReadAllText(Path.Combine(Outer, "expack/record.xml")));
    }

    /// <summary>
    /// Yields one frame at a time until the condition holds.
    /// </summary>
    static IEnumerable WaitFor(Func<bool> done)
    {
        while (!done())
            yield return null;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        // Restarts the server so a test that stopped it does not leave it down for the next.
        Server.Start();
    }
}
