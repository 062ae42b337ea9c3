/*
 * Runs a list of timed events kept sorted by frame, advancing a clock by deltaTime scaled by
 * velocity on each Tick and firing every event whose frame has been reached. When the clock
 * reaches Life it either rewinds for another loop or stops, runs AfterEndEvent and removes itself
 * from CGame_TimerMgr. Init must run before Tick or AddEvent, because it creates the event list;
 * reset returns the id to the manager's allocator so the object can be pooled.
 */
using System.Collections.Generic;
using System;
using Debugger;

public sealed class CGame_Timer : INoKeyPoolObj
{
    public CGame_Timer()
    {
    }
    //添加事件(因为是基于当前时间流逝,所以回溯是负数)
    public bool AddEvent(TimerEvent new_event)
    {
        // Inserts in frame order, placing the new event after any with an equal frame so
        // same-frame events fire in the order they were added.
        insetEvt(new_event);
        return true;
    }
    //Mgr的Tick
    public void Tick(float deltaTime)//逻辑帧
    {
        if (!isWork)
        {
            return;
        }
        curTick += (deltaTime * velocity);

        // Every event falling due by curTick fires in this Tick, in order.
        while (timerEvents.Count > eventIndex && timerEvents[eventIndex].frame <= curTick)
        {
            timerEvents[eventIndex].OnTime();
            eventIndex++;
        }

        // Life -1 means the timer never ends; otherwise, with Life 2 and velocity 0.5, it ends
        // after 4 ticks of deltaTime 1.
        if (curTick >= Life && Life != -1)
        {
            // loop counts remaining passes: a value of 1 ends after the first pass and 3 rewinds
            // twice before ending.
            loop--;
            if (loop > 0)
            {
                eventIndex = 0;
                curTick = 0;
            }
            else//结束!
            {
                isWork = false;
                if(null != AfterEndEvent)
                {
                    AfterEndEvent();
                }                
                CGame_TimerMgr.Instance.RemoveTimer(id);
            }
        }
    }

    //Mgr调用
    public void Init(float _start,float length,TimerEvent[] events,AfterEndHandler handler=null,float rate = 1,uint _loop = 1)
    {
        isWork = true;
        StartTick = _start;
        Life = length;
        AfterEndEvent = handler;
        eventIndex = 0;
        velocity = rate;
        loop = _loop;
        timerEvents = new List<TimerEvent>();
        if(null != events)
        {
            timerEvents.AddRange(events);
            // Sorts using TimerEvent's own comparison, which Tick relies on to fire events in
            // order by scanning from eventIndex.
            timerEvents.Sort();
        }

    }
    public void SetVelocity(float new_rate)
    {
        velocity = new_rate;
    }
    public void PauseWork()
    {
        isWork = false;
    }

    public void ReStartWork()
    {
        isWork = true;
    }

    public void EndWork()
    {
        isWork = false;
        // Unlike the end of Tick, this notifies every event with OnKilled and neither runs
        // AfterEndEvent nor removes the timer from the manager.
        foreach(TimerEvent evt in timerEvents)
        {
            evt.OnKilled();
        }
    }

    private void insetEvt(TimerEvent evt)
    {
        for(int i = timerEvents.Count - 1;i >= 0;--i)
        {
            if(timerEvents[i].frame<=evt.frame)
            {
                timerEvents.Insert(i+1,evt);
                return;
            }
        }
        timerEvents.Insert(0,evt);
    }

    private void ReleaseEvent()
    {
        foreach(TimerEvent evt in timerEvents)
        {
            evt.Release();
        }
    }
    //------------PoolObj-------------------------
    public void reset()
    {
        if (id != -1)
        {
            // Only a timer that holds an id returns it to the allocator, so resetting twice does
            // not hand the same id back twice.
            CGame_TimerMgr.Instance.t_id_allocer.Collect(id);
        }
        id = -1;
        Life = 0;
        StartTick = 0;
        curTick = 0;
        velocity = 1f;
        ReleaseEvent();
        timerEvents.Clear();
        isWork = false;
		AfterEndEvent = null;
    }

    public void destory()
    {
        reset();
    }

    //------------private-------------------------
    private bool isWork;
    private float Life;
    private float StartTick;
    private float curTick;
    private float velocity;//速度
    public delegate void AfterEndHandler();
    public AfterEndHandler AfterEndEvent;//任务结束回调
    private uint loop;
    private int eventIndex;
    private List<TimerEvent> timerEvents;
    public int id;

}
