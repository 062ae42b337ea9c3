using System.Collections.Generic;
using FenreVio.AnimSet;

namespace FenreVio.AnimTimer
{
    /// <summary>
    /// Runs the game's timers; GameEngine ticks it every frame. A new timer waits in
    /// DelayAddDictionary and joins GlobalTimerDictionary at the next LateTick, where ended and
    /// stopped timers also leave. Neither dictionary changes while Tick walks the timers, so events
    /// and end handlers may create or stop timers.
    /// </summary>
    public class CGameTimerManager
    {
        private static CGameTimerManager s_instance;

        public static CGameTimerManager Instance
        {
            get { return s_instance ?? (s_instance = new CGameTimerManager()); }
        }

        /// <summary>
        /// Starts with a new, empty manager.
        /// </summary>
        public static void Init()
        {
            s_instance = new CGameTimerManager();
        }

        public Dictionary<int, CGameTimer> GlobalTimerDictionary = new Dictionary<int, CGameTimer>();
        public Dictionary<int, CGameTimer> DelayAddDictionary = new Dictionary<int, CGameTimer>();

        private readonly IDAllocer_Int32 m_IDAllocer = new IDAllocer_Int32(1);
        private readonly StackObjPool m_TimerPool = new StackObjPool(100);
        private readonly List<int> m_EndList = new List<int>();

        /// <summary>
        /// A new timer in DelayAddDictionary; it runs once InitTimer (or its own Init) has started
        /// it. owner.TimeUp is called when it ends.
        /// </summary>
        public int AllocTimer(AnimSetDisplayer owner = null)
        {
            CGameTimer timer = (m_TimerPool.alloc() as CGameTimer) ?? new CGameTimer();
            timer.id = m_IDAllocer.AllocID();
            timer.owner = owner;
            DelayAddDictionary.Add(timer.id, timer);
            return timer.id;
        }

        public void InitTimer(int id, float length, List<TimerEvent> events, float rate, bool limitGfx)
        {
            CGameTimer timer = FindTimer(id);
            if (timer != null)
            {
                timer.Init(length, events, rate, limitGfx);
            }
        }

        /// <summary>
        /// The timer fires nothing more and its events are killed; it is removed at the next
        /// LateTick. An unknown id is ignored.
        /// </summary>
        public void StopTimer(int id)
        {
            CGameTimer timer = FindTimer(id);
            if (timer != null)
            {
                timer.EndWork();
            }
        }

        public void Tick(float deltaTime)
        {
            foreach (CGameTimer timer in GlobalTimerDictionary.Values)
            {
                timer.Tick(deltaTime);
            }
        }

        /// <summary>
        /// Recycles the ended and stopped timers (their ids may be handed out again), then lets the
        /// waiting ones join.
        /// </summary>
        public void LateTick(float deltaTime)
        {
            foreach (KeyValuePair<int, CGameTimer> kv in GlobalTimerDictionary)
            {
                if (kv.Value.IsOver)
                {
                    m_EndList.Add(kv.Key);
                }
            }
            foreach (int id in m_EndList)
            {
                RecycleTimer(GlobalTimerDictionary[id]);
                GlobalTimerDictionary.Remove(id);
            }
            m_EndList.Clear();
            foreach (KeyValuePair<int, CGameTimer> kv in DelayAddDictionary)
            {
                if (kv.Value.IsOver)
                {
                    RecycleTimer(kv.Value);
                }
                else
                {
                    GlobalTimerDictionary.Add(kv.Key, kv.Value);
                }
            }
            DelayAddDictionary.Clear();
        }

        private CGameTimer FindTimer(int id)
        {
            CGameTimer timer;
            if (GlobalTimerDictionary.TryGetValue(id, out timer) || DelayAddDictionary.TryGetValue(id, out timer))
            {
                return timer;
            }
            return null;
        }

        private void RecycleTimer(CGameTimer timer)
        {
            m_IDAllocer.Collect(timer.id);
            m_TimerPool.recycle(timer);
        }
    }
}
