/*
 * Tests scene loading: a direct load by name, and GameSceneManager loading map scene 900 with a
 * Lua callback. The constructor gives the engine a fresh behaviour on an object kept across scene
 * loads, and turns bundles off. The async test brings up Lua and the map pool first, because the
 * scene load fills the map and the scene grid. It then checks the completion event, the Lua
 * callback and how the quality levels switch the directional light.
 */
using System.IO;
using System.Runtime.CompilerServices;
using LuaInterface;
using FenreVio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

// Map 900 (mapdata/900.txt) is 10 x 6 units.
[Collection("Resources")]
public class SceneTests
{
    /// <summary>
    /// The Lua data folder is found from this source file's own location.
    /// </summary>
    static string LuaData([CallerFilePath] string file = "") => Path.Combine(Path.GetDirectoryName(file), "../../Assets/StreamingAssets/data");

    public SceneTests()
    {
        PlayerHost.Reset();
        GameObject ep = new GameObject("ep");
        // Kept across scene loads, so the engine behaviour survives the scene switch.
        GameObject.DontDestroyOnLoad(ep);
        GameEngine.Instance.Ep = ep.AddComponent<ResTestData.Ep>();
        ResourcesManager.Instance.useABResources = false;
    }

    [Fact]
    public void LoadsASceneByNameAtOnce()
    {
        string loaded = null;
        UnityAction<Scene, LoadSceneMode> on = (s, m) => loaded = s.name;
        SceneManager.sceneLoaded += on;
        SceneLoader_LoadLevel loader = new SceneLoader_LoadLevel();
        // The loader reports loaded at once, but the sceneLoaded event only arrives after a frame
        // runs.
        Assert.True(loader.LoadScene("login"));
        Assert.Equal(LoadState.e_loaded, loader.state);
        ResTestData.Frames(1);
        // The handler is removed so it cannot fire in later tests.
        SceneManager.sceneLoaded -= on;
        Assert.Equal("login", loaded);
    }

    [Fact]
    public void LoadsASceneAndItsMapAsyncWithTheCallbackThenSwitchesQuality()
    {
        // The scene grid fills the game's Lua tables once the scene is in, so the game's Lua runs as in CGame.
        AFileWrapper.exp_af_CloseAllFilePackages();
        AFileWrapper.exp_af_SetBaseDir(string.Empty);
        // With an empty base dir, the game's Lua files are read from the backup dir in the repo's
        // data folder.
        AFileWrapper.exp_af_SetBackupBaseDir(LuaData());
        Assert.True(LuaClient.Instance.Init());
        LuaState lua = LuaClient.Instance.Lua;
        // OnLoaded counts its calls, and Done reads the count back, so the test can check the
        // callback ran exactly once.
        lua.DoString("done = 0 function OnLoaded() done = done + 1 end function Done() return done end");
        bool finished = false;
        GlobalEventDispatcher.CommonEvent2 fin = () => finished = true;
        GlobalEventDispatcher.Instance.addEventListener(GlobalEvents.e_LoadSceneFinished, fin);
        Assert.True(CGamePathFinder.InitMapDataPool());
        GameObject sun = new GameObject("sun");
        // The tag marks it as the scene's sun; it is kept across the scene load so the quality
        // switch can still reach it.
        sun.tag = "DirectionalLight";
        GameObject.DontDestroyOnLoad(sun);
        Light light = sun.AddComponent<Light>();
        GameSceneManager gsm = GameSceneManager.instance;
        gsm.Init();
        // Quality 2 is set before the load, and after it the light is on with hard shadows.
        gsm.SetSceneQuality(2);

        gsm.LoadScene("900", false, 0, lua.GetFunction("OnLoaded"));
        ResTestData.Frames(3);
        GlobalEventDispatcher.Instance.removeEventListener(GlobalEvents.e_LoadSceneFinished, fin);
        Assert.True(finished);
        Assert.Equal(1, lua.GetFunction("Done").Invoke<int>());
        Assert.Equal(10, CGamePathFinder.GetMapWidth());
        // After load the finder holds the 10-unit-wide map and the scene grid has 2 by 1 cells.
        Assert.Equal((2, 1), (C3DSceneGrid.instance.CellNumW, C3DSceneGrid.instance.CellNumH));
        Assert.True(light.enabled);
        Assert.Equal(LightShadows.Hard, light.shadows);

        // Quality 0 turns the light off; quality 1 turns it back on without shadows.
        gsm.SetSceneQuality(0);
        Assert.False(light.enabled);
        gsm.SetSceneQuality(1);
        Assert.True(light.enabled);
        Assert.Equal(LightShadows.None, light.shadows);
        gsm.ClearScene();
        // Clearing the scene leaves the grid not ready.
        Assert.False(C3DSceneGrid.instance.isReady);
        LuaClient.Instance.Release();
    }
}
