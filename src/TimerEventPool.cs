using System.Collections.Generic;
using FenreVio;
using LuaInterface;

/// <summary>
/// Pools the timer events of anim sets and Lua skills. Each event handed out gets an id from
/// m_IDAllocer, which the event's reset gives back when it is recycled.
/// </summary>
public class TimerEventPool
{
    private static TimerEventPool s_instance;

    public static TimerEventPool Instance
    {
        get { return s_instance ?? (s_instance = new TimerEventPool()); }
    }

    public IDAllocer_Int32 m_IDAllocer = new IDAllocer_Int32(1);

    private readonly StackObjPool m_GfxPool = new StackObjPool(100);
    private readonly StackObjPool m_SfxPool = new StackObjPool(100);
    private readonly StackObjPool m_LuaPool = new StackObjPool(50);

    /// <summary>
    /// A list for one timer's events; the timer takes the events over.
    /// </summary>
    public List<TimerEvent> allocEvtList()
    {
        return new List<TimerEvent>();
    }

    public GfxTimerEvent GetGfxTimerEvent(OutLivedGFXParam param, float time, bool limited, Entity owner)
    {
        GfxTimerEvent evt = (m_GfxPool.alloc() as GfxTimerEvent) ?? new GfxTimerEvent();
        evt.id = m_IDAllocer.AllocID();
        evt.Init(param, time, limited, owner);
        return evt;
    }

    public SfxTimerEvent GetSfxTimerEvent(OutLivedSoundParam param, float time, Entity owner)
    {
        SfxTimerEvent evt = (m_SfxPool.alloc() as SfxTimerEvent) ?? new SfxTimerEvent();
        evt.id = m_IDAllocer.AllocID();
        evt.Init(param, time, owner);
        return evt;
    }

    public LuaSkillTimerEvent GetLuaSkillTimerEvent(LuaFunction onTime, LuaFunction onKill, LuaTable skillTab, float time)
    {
        LuaSkillTimerEvent evt = (m_LuaPool.alloc() as LuaSkillTimerEvent) ?? new LuaSkillTimerEvent();
        evt.id = m_IDAllocer.AllocID();
        evt.Init(onTime, onKill, skillTab, time);
        return evt;
    }

    public void Recycle(GfxTimerEvent evt)
    {
        m_GfxPool.recycle(evt);
    }

    public void Recycle(SfxTimerEvent evt)
    {
        m_SfxPool.recycle(evt);
    }

    public void Recycle(LuaSkillTimerEvent evt)
    {
        m_LuaPool.recycle(evt);
    }
}
