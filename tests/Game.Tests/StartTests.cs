using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine, the game and Lua are process-wide singletons: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

[Collection("Player loop")]
public class StartTests
{
    static string Repo([CallerFilePath] string file = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));

    [Fact]
    public void TheBootObjectStartsEngineGameAndLuaThenReleasesThemOnQuit()
    {
        PlayerHost.Reset();
        var log = new System.Text.StringBuilder();
        Application.logMessageReceived += (text, trace, type) => log.AppendLine(type + ": " + text);
        string persistent = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
        PlayerHost.Setup(Path.Combine(Repo(), "Assets"), persistent);
        new GameObject("GameEntry").AddComponent<GameEntry>();

        // The patcher works on its own thread: frames go on, at a real-time pace, until the game is up.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (GameEngine.Instance.mainCamera == null && clock.Elapsed.TotalSeconds < 20)
        {
            PlayerHost.RunFrame(1f / 30f);
            System.Threading.Thread.Sleep(10);
        }

        Assert.True(GameEngine.Instance.mainCamera != null, log.ToString());
        Assert.NotNull(LuaClient.Instance.Lua);
        Assert.True(Directory.Exists(GameEngine.Instance.DataMgr.OuterDataFullPath));
        Assert.NotEmpty(AnimSetMgr.Instance.anim_name_Dic);

        PlayerHost.Quit();
        Assert.Null(LuaClient.Instance.Lua);
        PlayerHost.Reset();
    }
}
