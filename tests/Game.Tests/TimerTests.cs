/*
 * Tests the frame-driven schedulers: DelayTaskManager, CGameTimerManager's timers and their
 * events, anim sets played through timers, Lua timers made through Util, and an anim set on a
 * scene object. Step runs one frame as Tick followed by LateTick. Each timer test calls
 * LateTick(0f) once after setting up its timers and before the first step. Note logs its name when
 * its time comes and logs "name killed" when its timer is stopped, so a single list shows the
 * order of firing and killing. The last test builds a full game frame by hand, calling each
 * manager in turn, and tears everything down in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using FenreVio;
using FenreVio.AnimSet;
using FenreVio.AnimTimer;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;

// The player loop's tests share the engine's and the game's singletons (LuaClient and the file
// packs too, with the "AFileWrapper" tests): run alone.
[CollectionDefinition("Player loop", DisableParallelization = true)]
public class PlayerLoopCollection { }

// Shares AnimSetMgr.Instance with AnimSetMgrTests.
[Collection("Player loop")]
public class TimerTests
{
    /// <summary>
    /// A test event that logs when it fires or is killed, and can run an extra action after firing.
    /// </summary>
    class Note : TimerEvent
    {
        readonly List<string> log;
        readonly string name;
        readonly Action then;

        public Note(List<string> log, float time, string name, Action then = null) : base(time)
        {
            this.log = log;
            this.name = name;
            this.then = then;
        }

        public override void OnTime()
        {
            log.Add(name);
            then?.Invoke();
        }

        public override void OnKilled()
        {
            log.Add(name + " killed");
        }
    }

    static string Repo([CallerFilePath] string file = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));

    /// <summary>
    /// One simulated frame: Tick, then LateTick, with the same step.
    /// </summary>
    static void Step(CGameTimerManager mgr, float dt)
    {
        mgr.Tick(dt);
        mgr.LateTick(dt);
    }

    [Fact]
    public void ADelayTaskThatAddsOrRemovesItselfRunsOncePerUpdate()
    {
        DelayTaskManager tasks = DelayTaskManager.instance;
        int runs = 0, self = 0;
        NoParamDelayTask.DelayMethod again = null;
        // Each run schedules itself again with no delay. Because a task added during an update
        // waits for the next update, only one run happens per OnUpdate, not 100.
        again = () => { if (++runs < 100) tasks.DoItDelay(again, 0); };
        tasks.DoItDelay(again, 0);
        // The lambda reads self when it runs, after DoItDelay has returned the id, so it removes
        // its own task.
        self = tasks.DoItDelay(() => tasks.RemoveTask(self), 0);
        // Clear in finally removes the task that is still rescheduling itself.
        try
        {
            tasks.OnUpdate();
            Assert.Equal(1, runs);
            tasks.OnUpdate();
            Assert.Equal(2, runs);
        }
        finally { tasks.Clear(); }
    }

    [Fact]
    public void EventsFireInTimeOrderAsTheManagerTicks()
    {
        CGameTimerManager.Init();
        CGameTimerManager mgr = CGameTimerManager.Instance;
        var log = new List<string>();
        int id = mgr.AllocTimer();
        // The events are given out of time order. The test expects a first, then b and c, which
        // share 0.5 and fire in the order listed.
        mgr.InitTimer(id, 1f, new List<TimerEvent> { new Note(log, 0.5f, "b"), new Note(log, 0.2f, "a"), new Note(log, 0.5f, "c") }, 2f, false);
        mgr.LateTick(0f);

        Step(mgr, 0.05f);
        Assert.Empty(log);
        Step(mgr, 0.1f);
        Assert.Equal(new[] { "a" }, log);
        Step(mgr, 0.15f);
        Assert.Equal(new[] { "a", "b", "c" }, log);
        // The timer outlives its last event and is gone only after the next step.
        Assert.True(mgr.GlobalTimerDictionary.ContainsKey(id));
        Step(mgr, 0.25f);
        Assert.Empty(mgr.GlobalTimerDictionary);
    }

    [Fact]
    public void TimersStoppedOrCreatedDuringATickTakeEffectSafely()
    {
        CGameTimerManager.Init();
        CGameTimerManager mgr = CGameTimerManager.Instance;
        var log = new List<string>();
        int a = mgr.AllocTimer(), b = mgr.AllocTimer(), c = 0;
        // Runs inside a's first event, in the middle of a tick: it stops b, makes and starts c,
        // then stops a.
        Action onA1 = () =>
        {
            mgr.StopTimer(b);
            c = mgr.AllocTimer();
            mgr.InitTimer(c, 1f, new List<TimerEvent> { new Note(log, 0.1f, "c1") }, 1f, false);
            mgr.StopTimer(a);
        };
        mgr.InitTimer(a, 1f, new List<TimerEvent> { new Note(log, 0.1f, "a1", onA1), new Note(log, 0.1f, "a2") }, 1f, false);
        mgr.InitTimer(b, 1f, new List<TimerEvent> { new Note(log, 0.15f, "b1") }, 1f, false);
        mgr.LateTick(0f);

        Step(mgr, 0.12f);
        // Stopping a timer calls OnKilled on all its events, including a1 which has already fired.
        // b1 is killed before its time.
        Assert.Equal(new[] { "a1", "b1 killed", "a1 killed", "a2 killed" }, log);
        // Only c, made during the tick, is left, and it fires on the next step.
        Assert.Equal(new[] { c }, mgr.GlobalTimerDictionary.Keys);
        Step(mgr, 0.12f);
        Assert.Equal("c1", log[log.Count - 1]);
    }

    [Fact]
    public void AnIteratingAnimSetReplaysUntilStoppedAndAOneShotEnds()
    {
        CGameTimerManager.Init();
        CGameTimerManager mgr = CGameTimerManager.Instance;
        var sound = new SfxData { time = 0.5f, param = new OutLivedSoundParam { sound_type = 2, strFilePath = "ui/tick" } };
        // A set with no animation or effects and one sound at 0.5 s. It goes into the shared
        // AnimSetMgr table that AnimSetMgrTests also uses.
        AnimSetMgr.Instance.anim_name_Dic["test_loop"] = new AnimSet { name = "test_loop", anim = "", gfx_list = new GfxData[0], sfx_list = new[] { sound } };
        var holder = new AnimSetDisplayerHolder();
        // One looping play and one one-shot play of the same set; only the looping id is kept.
        int loop = holder.PlayAnimSet("test_loop", 0f, true);
        holder.PlayAnimSet("test_loop", 0f, false);
        mgr.LateTick(0f);

        for (int i = 0; i < 12; i++)
        {
            Step(mgr, 0.1f);
            holder.LateTick(0.1f);
        }
        // After 1.2 s the one-shot has ended, while the loop is still playing on a single timer.
        Assert.Equal(new[] { loop }, holder.PlayerDictionary.Keys);
        Assert.Single(mgr.GlobalTimerDictionary);

        holder.StopAnimSet(loop);
        for (int i = 0; i < 8; i++)
        {
            Step(mgr, 0.1f);
        }
        // Once the loop is stopped, no timer is left and none is waiting to be added.
        Assert.Empty(mgr.GlobalTimerDictionary);
        Assert.Empty(mgr.DelayAddDictionary);
    }

    [Fact]
    public void ALuaTimerCallsBackAtItsTimesUntilItEndsOrIsRemoved()
    {
        CGameTimerManager.Init();
        CGameTimerManager mgr = CGameTimerManager.Instance;
        AFileWrapper.exp_af_CloseAllFilePackages();
        AFileWrapper.exp_af_SetBaseDir(string.Empty);
        AFileWrapper.exp_af_SetBackupBaseDir(Path.Combine(Repo(), "Assets", "StreamingAssets", "data"));
        Assert.True(LuaClient.Instance.Init());
        try
        {
            LuaState lua = LuaClient.Instance.Lua;
            lua.DoString("fired = {} function OnTime(t) fired[#fired + 1] = t.name end function OnKill(t) fired[#fired + 1] = t.name .. ' killed' end function Fired() return table.concat(fired, ' ') end");
            // Builds a Lua table with the given name through the global tab, so each event gets
            // its own table.
            Func<string, LuaTable> tab = name => { lua.DoString("tab = { name = '" + name + "' }"); return lua.GetTable("tab"); };
            // once is made with 1f and removed with -1f; removed is taken away by hand after four
            // steps.
            int once = Util.AddTimer(1f), removed = Util.AddTimer(-1f);
            Util.AddTimerEvent(once, 0.6f, lua.GetFunction("OnTime"), null, tab("b"));
            Util.AddTimerEvent(once, 0.3f, lua.GetFunction("OnTime"), null, tab("a"));
            Util.AddTimerEvent(once, 1.5f, lua.GetFunction("OnTime"), null, tab("late"));
            Util.AddTimerEvent(removed, 0.5f, lua.GetFunction("OnTime"), lua.GetFunction("OnKill"), tab("r"));
            // No timer 99 exists, so "unknown" is never logged.
            Util.AddTimerEvent(99, 0.1f, lua.GetFunction("OnTime"), null, tab("unknown"));
            mgr.LateTick(0f);

            for (int i = 0; i < 4; i++)
                Step(mgr, 0.1f);
            Util.RemoveTimer(removed);
            for (int i = 0; i < 16; i++)
                Step(mgr, 0.1f);
            // a fires, r is killed by the removal before its time comes and logs only its kill,
            // and b fires later. "late" at 1.5 s never fires.
            Assert.Equal("a r killed b", lua.GetFunction("Fired").Invoke<string>());
            Assert.Empty(mgr.GlobalTimerDictionary);
        }
        finally
        {
            // Lua is released even when an assertion fails.
            LuaClient.Instance.Release();
        }
    }

    [Fact]
    public void AnAnimSetOnAnEntityPlaysItsEffectAndSoundAtTheirTimes()
    {
        PlayerHost.Reset();
        // The test data folder holds the totem model and the cast anim set that this test plays.
        PlayerHost.Setup(Path.Combine(Repo(), "tests", "Game.Tests", "Data", "Assets"), Path.Combine(Path.GetTempPath(), "timer-tests"));
        CGameTimerManager.Init();
        AFileWrapper.exp_af_CloseAllFilePackages();
        AFileWrapper.exp_af_SetBaseDir(string.Empty);
        AFileWrapper.exp_af_SetBackupBaseDir(Path.Combine(Repo(), "Assets", "StreamingAssets", "data"));
        Assert.True(LuaClient.Instance.Init());
        ResourcesManager.Instance.useABResources = false;
        ResourcesManager.Instance.Init();
        AudioManager.Instance.Setup();
        Assert.True(AnimSetMgr.Instance.Init());
        AnimSetMgr.Instance.Convet2StaticData();
        // Gives the scene grid a 64 by 64 area for the object to live in.
        C3DSceneGrid.instance.OnSceneLoaded(64, 64);
        C3DObjectManager objs = C3DObjectManager.Instance;
        // One game frame: engine tick, player loop, resource loading and hand-off, object update,
        // delay tasks, grid and object late updates, then engine late tick.
        Action frame = () =>
        {
            GameEngine.Instance.BeginTick(0.1f);
            PlayerHost.RunFrame(0.1f);
            ResourcesManager.Instance.OnUpdate();
            AsyncObjectQueue.instance.UpdateWaitResources();
            objs.OnUpdate(0.1f);
            DelayTaskManager.instance.OnUpdate();
            C3DSceneGrid.instance.OnLateupdate();
            objs.OnLateUpdate(0.1f);
            GameEngine.Instance.EndLateTick(0.1f);
        };
        try
        {
            C3DDynamicObject totem = objs.CreateDynamicObject(1, (int)ObjectType.e_Pickup, "models/totem", new Vector3(4, 0, 4), 0f, true, null);
            totem.SetTarget(true);
            totem.UpdateSceneNode();
            // The model loads over frames; the test allows at most ten.
            for (int i = 0; i < 10 && !totem.isReady; i++)
                frame();
            Assert.True(totem.isReady);

            // -1 would mean the set could not be played.
            Assert.NotEqual(-1, totem.PlayAnimSet("cast", 0f));
            frame();
            // Each following frame is 0.1 s of the set; the effect's prefab loads over one frame.
            Func<string> seen = () => (GameObject.Find("spark(Clone)") ? "gfx" : "") + (GameObject.Find("Sound3DPlayer(Clone)") ? "+sfx" : "");
            var at = new List<string>();
            for (int i = 0; i < 4; i++)
            {
                frame();
                at.Add(seen());
            }
            // Both extra frames are empty. The effect's prefab appears on the third frame, and the
            // sound joins it on the fourth.
            Assert.Equal(new[] { "", "", "gfx", "gfx+sfx" }, at);
            Transform spark = GameObject.Find("spark(Clone)").transform;
            // The effect is placed 0.5 to the side and 1 up from the totem at (4, 0, 4), while the
            // sound plays at the totem itself.
            Assert.Equal(new Vector3(4.5f, 1, 4), spark.position);
            AudioSource sound = GameObject.Find("Sound3DPlayer(Clone)").GetComponent<AudioSource>();
            Assert.Equal("cast", sound.clip.name);
            Assert.True(sound.isPlaying);
            Assert.Equal(new Vector3(4, 0, 4), sound.transform.position);
            for (int i = 0; i < 5; i++)
                frame();
            // Five frames later the effect is hidden and every timer has ended.
            Assert.False(spark.gameObject.activeSelf);
            Assert.Empty(CGameTimerManager.Instance.GlobalTimerDictionary);
        }
        finally
        {
            // Objects, effects, grid, Lua callbacks and Lua are cleared so that later tests start
            // empty.
            objs.ClearAll();
            GfxManager.Instance.ClearAll();
            C3DSceneGrid.instance.Clear();
            LuaCallBackHolder.Release();
            LuaClient.Instance.Release();
        }
    }
}
