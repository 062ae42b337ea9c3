using System;
using System.Collections.Generic;
using FenreVio.AnimSet;
using FenreVio.AnimTimer;
using Xunit;

// Shares AnimSetMgr.Instance with AnimSetMgrTests.
[Collection("Player loop")]
public class TimerTests
{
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

    static void Step(CGameTimerManager mgr, float dt)
    {
        mgr.Tick(dt);
        mgr.LateTick(dt);
    }

    [Fact]
    public void EventsFireInTimeOrderAsTheManagerTicks()
    {
        CGameTimerManager.Init();
        CGameTimerManager mgr = CGameTimerManager.Instance;
        var log = new List<string>();
        int id = mgr.AllocTimer();
        mgr.InitTimer(id, 1f, new List<TimerEvent> { new Note(log, 0.5f, "b"), new Note(log, 0.2f, "a"), new Note(log, 0.5f, "c") }, 2f, false);
        mgr.LateTick(0f);

        Step(mgr, 0.05f);
        Assert.Empty(log);
        Step(mgr, 0.1f);
        Assert.Equal(new[] { "a" }, log);
        Step(mgr, 0.15f);
        Assert.Equal(new[] { "a", "b", "c" }, log);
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
        Assert.Equal(new[] { "a1", "b1 killed", "a1 killed", "a2 killed" }, log);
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
        AnimSetMgr.Instance.anim_name_Dic["test_loop"] = new AnimSet { name = "test_loop", anim = "", gfx_list = new GfxData[0], sfx_list = new[] { sound } };
        var holder = new AnimSetDisplayerHolder();
        int loop = holder.PlayAnimSet("test_loop", 0f, true);
        holder.PlayAnimSet("test_loop", 0f, false);
        mgr.LateTick(0f);

        for (int i = 0; i < 12; i++)
        {
            Step(mgr, 0.1f);
            holder.LateTick(0.1f);
        }
        Assert.Equal(new[] { loop }, holder.PlayerDictionary.Keys);
        Assert.Single(mgr.GlobalTimerDictionary);

        holder.StopAnimSet(loop);
        for (int i = 0; i < 8; i++)
        {
            Step(mgr, 0.1f);
        }
        Assert.Empty(mgr.GlobalTimerDictionary);
        Assert.Empty(mgr.DelayAddDictionary);
    }
}
