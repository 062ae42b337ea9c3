// Stand-in for the Unity player (the host program): sets the paths, creates the boot scene's
// GameObject with GameEntry (field defaults: no scene file is read), runs the player loop at a
// fixed frame time and real-time pace for --frames N or until Application.Quit, then sends
// OnApplicationQuit.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        string dataPath = Path.Combine(FindRepoRoot(), "Assets");
        string persistentPath = Path.Combine(Path.GetTempPath(), "game-persistent");
        int frames = int.MaxValue;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": dataPath = Path.GetFullPath(args[i + 1]); break;
                case "--persistent": persistentPath = Path.GetFullPath(args[i + 1]); break;
                case "--frames": frames = int.Parse(args[i + 1]); break;
                default: Console.Error.WriteLine("usage: Player [--data DIR] [--persistent DIR] [--frames N]"); return 2;
            }
        }
        // As in the editor, the working folder is the one that holds the data folder (Assets).
        Directory.SetCurrentDirectory(Path.GetDirectoryName(dataPath));
        PlayerHost.Setup(dataPath, persistentPath);
        new GameObject("GameEntry").AddComponent<GameEntry>();
        Stopwatch clock = Stopwatch.StartNew();
        for (int frame = 0; frame < frames && !PlayerHost.QuitRequested; frame++)
        {
            PlayerHost.RunFrame(FrameTime);
            int wait = (int)((frame + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
        }
        UnityEngine.Debug.Log("player: quit");
        PlayerHost.Quit();
        return 0;
    }

    static string FindRepoRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir ?? Directory.GetCurrentDirectory();
    }
}
