/*
 * Defines timed events ordered by trigger value, each firing an effect in OnTime and undoing or
 * reporting it in OnKilled. The three subclasses play a graphics effect, play a sound, or call Lua
 * functions, and each Release hands the event back to TimerEventPool. Their reset methods return
 * the event's id to the pool's allocator and then set it to -1, so a second reset collects
 * nothing.
 */
using System;
using FenreVio;
using LuaInterface;
using UnityEngine;
#region TimerEvent
public class TimerEvent : ITimer, IComparable<TimerEvent>
{
    /// <summary>
    /// Trigger value compared in CompareTo; the constructors and Init set it from their time
    /// argument.
    /// </summary>
    public float frame;
    /// <summary>
    /// Holds -1 after reset, meaning no id is held to return to the allocator.
    /// </summary>
    public int id = 0;

    public TimerEvent()
    {
    }

    public TimerEvent(float time)
    {
        frame = time;
    }

    #region function
    public virtual void OnTime()
    {
    }

    public virtual void OnKilled()
    {
    }
    public virtual void Release()
    {
    }
    #endregion

    #region IComparable<TimerEvent> 成员

    /// <summary>
    /// Equal frames give 0 and the smaller frame sorts first, for example 1.5 against 2.0 gives -1.
    /// </summary>
    public int CompareTo(TimerEvent obj)
    {
        if (frame == obj.frame)

            return 0;
        else
            return frame > obj.frame ? 1 : -1;
    }

    #endregion
}

#endregion

#region GfxTimerEvent
public class GfxTimerEvent : TimerEvent, INoKeyPoolObj
{
    /// <summary>
    /// Remains -1 when nothing was played, so OnKilled stops only an effect that started.
    /// </summary>
    public int gfxPlayerID = -1;
    public Entity entity;
    public OutLivedGFXParam param;
    /// <summary>
    /// When true, the effect is skipped while GfxManager reports IsFull.
    /// </summary>
    public bool limited;
    public GfxTimerEvent()
    {
    }
    public GfxTimerEvent(OutLivedGFXParam param, float time, Entity obj)
        : base(time)
    {
        this.param = param;
        entity = obj;
    }
    public void Init(OutLivedGFXParam param, float time, bool limited, Entity obj)
    {
        this.param = param;
        this.frame = time;
        this.entity = obj;
        this.limited = limited;
    }
    public override void OnTime()
    {
        try
        {
            if (!limited || !GfxManager.Instance.IsFull)
            {
                // The mount point is looked up from the entity when the event fires, not when it
                // is scheduled.
                gfxPlayerID = GfxManager.Instance.PlayGfx(
                param.strFilePath,
                entity.GetMountPoint(
                    param.parentName,
                    param.tag,
                    param.isLink
                    ),
                param.vPos,
                param.vRot,
                1.0f,
                param.length,
                    !param.isStatic,
                param.rotate,
                    param.limitLifeFlag,
                    param.limitLife);
            }
            // An exception raised while playing is caught below and not rethrown.
            base.OnTime();
        }
        catch (Exception)
        {
        }
    }
    public override void OnKilled()
    {
        if (gfxPlayerID != -1)
        {
            GfxManager.Instance.OnDisplayerStop(gfxPlayerID);
        }
        base.OnKilled();
    }

    public override void Release()
    {
        // Goes back to the pool instead of being dropped; the pool's reset clears references for
        // reuse.
        TimerEventPool.Instance.Recycle(this);
    }

    #region INoKeyPoolObj 成员

    /// <summary>
    /// limited is left as it is, and Init assigns it again on reuse.
    /// </summary>
    public void reset()
    {
            if (id != -1)
            {
                TimerEventPool.Instance.m_IDAllocer.Collect(id);
            }
            gfxPlayerID = -1;
            entity = null;
            param = null;
            frame = 0f;
            id = -1;
    }


    #endregion

    #region IDestoryable 成员

    public void destory()
    {
        reset();
    }
    #endregion
}
#endregion

#region SfxTimerEvent
public class SfxTimerEvent : TimerEvent, INoKeyPoolObj
{
    public OutLivedSoundParam param;
    public Entity entity;
    public int soundID = -1;

    public SfxTimerEvent()
    {
    }

    public SfxTimerEvent(OutLivedSoundParam param, float time, Entity obj)
        : base(time)
    {
        this.param = param;
        entity = obj;
    }
    public void Init(OutLivedSoundParam param, float time, Entity obj)
    {
        this.param = param;
        this.frame = time;
        this.entity = obj;
    }
    /// <summary>
    /// Any exception from playing is caught and not rethrown, as in GfxTimerEvent.
    /// </summary>
    public override void OnTime()
    {
        try
        {
            // Only 3D sounds (sound_type 1) get a handle stored in soundID; UI sounds cannot be
            // stopped in OnKilled.
            if (param.sound_type == 1)
            {
                // The played sound's handle is stored in soundID, separate from the timer id.
                soundID = AudioManager.Instance.Play3DSound(param.strFilePath, entity.Position, 10f, param.isFollow ? entity.gameObject.transform : null, 1.0f);
            }
            else
            {
                AudioManager.Instance.PlayUISound(param.strFilePath);
            }
            base.OnTime();
        }
        catch (Exception)
        {
        }
    }
    public override void OnKilled()
    {
        if (param.sound_type == 1 && soundID != -1)
        {
            AudioManager.Instance.Stop3DSound(soundID);
        }
        base.OnKilled();
    }

    public override void Release()
    {
        TimerEventPool.Instance.Recycle(this);
    }

    #region INoKeyPoolObj 成员

    /// <summary>
    /// soundID returns to -1 so a reused event cannot stop an earlier sound.
    /// </summary>
    public void reset()
    {
            if (id != -1)
            {
                TimerEventPool.Instance.m_IDAllocer.Collect(id);
            }
            param = null;
            entity = null;
            soundID = -1;
            frame = 0f;
            id = -1;
    }

    #endregion

    #region IDestoryable 成员

    public void destory()
    {
        reset();
    }

    #endregion
}
#endregion

#region LuaSkillTimeEvent
public class LuaSkillTimerEvent : TimerEvent, INoKeyPoolObj
{
    public LuaFunction onTime;
    public LuaFunction onKill;
    public LuaTable skillTab;

    public LuaSkillTimerEvent()
    { }

    /// <summary>
    /// The event takes the given Lua handles as its own: reset disposes them, so each Init needs
    /// fresh ones.
    /// </summary>
    public void Init(LuaFunction ontime, LuaFunction onkill, LuaTable tab, float time)
    {
        onTime = ontime;
        onKill = onkill;
        skillTab = tab;
        this.frame = time;
    }

    /// <summary>
    /// Errors raised by the Lua function are not caught here and reach the caller. skillTab is
    /// passed as the only argument.
    /// </summary>
    public override void OnTime()
    {
        if (onTime != null)
        {
            onTime.Call<LuaTable>(skillTab);
        }
    }

    public override void OnKilled()
    {
        if (onKill != null)
        {
            onKill.Call<LuaTable>(skillTab);
        }
    }

    public override void Release()
    {
        TimerEventPool.Instance.Recycle(this);
    }

    #region INoKeyPoolObj 成员

    /// <summary>
    /// Disposes the table and function handles it holds before clearing them, then returns the id
    /// to the allocator.
    /// </summary>
    public void reset()
    {
        if (skillTab != null)
        {
            skillTab.Dispose();
        }
        skillTab = null;

        if (onTime != null)
        {
            onTime.Dispose();
        }
        onTime = null;

        if (onKill != null)
        {
            onKill.Dispose();
        }
        onKill = null;

        frame = 0f;
            if (id != -1)
            {
                TimerEventPool.Instance.m_IDAllocer.Collect(id);
            }
            id = -1;
    }

    #region IDestoryable 成员

    public void destory()
    {
        reset();
    }

    #endregion

    #endregion
}
#endregion
