using System.Collections.Generic;
using FenreVio.AnimSet;

namespace FenreVio.AnimTimer
{
    /// <summary>
    /// One timeline of timer events. Its events fire in time order as the manager ticks it; once its
    /// length has passed it ends and calls its owner's TimeUp. A negative length (-1) never ends on
    /// its own. Ended and stopped timers are removed by CGameTimerManager.LateTick.
    /// </summary>
    public class CGameTimer : INoKeyPoolObj
    {
        public int id = -1;
        public AnimSetDisplayer owner;

        private float length;
        private float curTick;
        private float velocity = 1f;
        private bool limitGfx;
        private bool isWork;
        private bool isOver;
        private int eventIndex;
        private readonly List<TimerEvent> timerEvents = new List<TimerEvent>();

        public bool IsOver
        {
            get { return isOver; }
        }

        /// <summary>
        /// Starts the timer. The events (null for none) are taken over and released with the timer;
        /// rate scales the elapsed time. limitGfx is only kept: each GfxTimerEvent carries its limit.
        /// </summary>
        public void Init(float length, List<TimerEvent> events, float rate, bool limitGfx)
        {
            this.length = length;
            velocity = rate;
            this.limitGfx = limitGfx;
            curTick = 0f;
            eventIndex = 0;
            isWork = true;
            isOver = false;
            if (events != null)
            {
                foreach (TimerEvent evt in events)
                {
                    AddEvent(evt);
                }
            }
        }

        /// <summary>
        /// Inserts in time order, after the events of the same time. An event whose time has already
        /// passed fires at the next tick.
        /// </summary>
        public void AddEvent(TimerEvent evt)
        {
            int i = timerEvents.Count;
            while (i > eventIndex && timerEvents[i - 1].frame > evt.frame)
            {
                i--;
            }
            timerEvents.Insert(i, evt);
        }

        /// <summary>
        /// Fires every event that has come due, then ends the timer when its length has passed. An
        /// event may stop this timer; then nothing after it fires.
        /// </summary>
        public void Tick(float deltaTime)
        {
            if (!isWork)
            {
                return;
            }
            curTick += deltaTime * velocity;
            while (isWork && eventIndex < timerEvents.Count && timerEvents[eventIndex].frame <= curTick)
            {
                timerEvents[eventIndex++].OnTime();
            }
            if (isWork && length >= 0f && curTick >= length)
            {
                isWork = false;
                isOver = true;
                if (owner != null)
                {
                    owner.TimeUp();
                }
            }
        }

        /// <summary>
        /// Stops the timer for good: nothing more fires and every event is killed. A timer that has
        /// already ended is left as it is.
        /// </summary>
        public void EndWork()
        {
            if (isOver)
            {
                return;
            }
            isWork = false;
            isOver = true;
            for (int i = 0; i < timerEvents.Count; i++)
            {
                timerEvents[i].OnKilled();
            }
        }

        //------------PoolObj-------------------------
        public void reset()
        {
            for (int i = 0; i < timerEvents.Count; i++)
            {
                timerEvents[i].Release();
            }
            timerEvents.Clear();
            id = -1;
            owner = null;
            length = 0f;
            curTick = 0f;
            velocity = 1f;
            limitGfx = false;
            eventIndex = 0;
            isWork = false;
            isOver = false;
        }

        public void destory()
        {
            reset();
        }
    }
}
