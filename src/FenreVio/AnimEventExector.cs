/*
 * Fires timed effect and sound events while an entity's animations play. AnimEventManager keeps
 * one AnimEventExector per animation name. The executor is created on play from the shared,
 * time-sorted event list that AnimEventStaticManager registered for that name, and is rewound on a
 * later play or loop of the same name. Each OnAnimUpdate advances every executor, which plays due
 * entries through the owner entity. An executor whose list is exhausted, or whose animation stops,
 * is removed from both collections, shut down and returned to the pool.
 */
using System.Collections.Generic;

namespace FenreVio
{
    internal class AnimEventExector : INoKeyPoolObj
    {
        /// <summary>
        /// Time accumulated since the last allocation or Loop.
        /// </summary>
        private float timePass = 0.0f;
        /// <summary>
        /// Playback speed; event times are divided by it, so at 2.0 an event at 1.0 fires once
        /// timePass reaches 0.5.
        /// </summary>
        public float animRate = 1.0f;

        public List<IAnimEventStatic> stList;
        /// <summary>
        /// Index of the first entry not yet fired; earlier entries are not revisited until Loop
        /// sets it back to 0.
        /// </summary>
        public int nextIdx;
        public AnimEventManager mgr;
        public string anim;

        public bool OnUpdate(float deltaTime)
        {
            timePass += deltaTime;

            // Several entries can fire in one update when a large deltaTime passes; nextIdx ends
            // one past the last entry that fired.
            for (int idx = nextIdx; idx < stList.Count; ++idx)
            {
                IAnimEventStatic st = stList[idx];

                if (st.CreateTime / animRate <= timePass)
                {
                    nextIdx = idx + 1;

                    // Types are compared exactly, so an entry of any other IAnimEventStatic type
                    // fires nothing but still moves nextIdx past it.
                    if (st.GetType() == typeof(GfxEventStatic))
                    {
                        GfxEventStatic gfxSt = (GfxEventStatic)st;
                    
                        string path = gfxSt.m_gfxPath;

                        // With the group flag set and an area group above zero, the path gets a
                        // group suffix, e.g. "fx/hit" in group 3 becomes "fx/hit_3"; group 0 keeps
                        // the plain path.
                        if (st.GrpFlag && mgr.AreaGroup > 0)
                        {
                            path = AnimEventStringCache.BuildRealPath(gfxSt.m_gfxPath, mgr.AreaGroup);
                        }

                        mgr.owner.PlayGfx(path, gfxSt.m_mountPt, 0, gfxSt.m_offset, gfxSt.m_euler, 1f, gfxSt.m_duration, gfxSt.m_isFollow, true);
                    }
                    else if (st.GetType() == typeof(AudioEventStatic))
                    {
                        AudioEventStatic stSt = (AudioEventStatic)st;

                        string path = stSt.m_audioPath;

                        if (st.GrpFlag && mgr.AreaGroup > 0)
                        {
                            path = AnimEventStringCache.BuildRealPath(stSt.m_audioPath, mgr.AreaGroup);
                        }

                        mgr.owner.PlaySound(path, 5.0f, stSt.m_isFollow, stSt.m_volume);
                    }                    
                }                
            }

            // True once every entry has fired; the manager then drops and recycles this executor.
            return nextIdx >= stList.Count;
        }

        public void ShutDown()
        {
            reset();
        }

        /// <summary>
        /// Replays the list from the start at a new speed without reallocating.
        /// </summary>
        public void Loop(float rate)
        {
            nextIdx = 0;
            timePass = 0f;
            animRate = rate;
        }

        /// <summary>
        /// Drops the manager, list and name references and zeroes the timing, so a pooled executor
        /// starts clean when AllocExe fills it again.
        /// </summary>
        public void reset()
        {
            mgr = null;
            stList = null;
            anim = null;
            nextIdx = 0;
            timePass = 0f;
        }

        public void destory()
        {
            
        }
    }

    internal class AnimEventManager
    {
        private Entity m_owner;

        private int m_curAreaGrp = 0;

        private StackObjPool s_pool = new StackObjPool(100);

        /// <summary>
        /// One executor per animation name; m_exeBreathList holds the same executors for
        /// index-based iteration during updates.
        /// </summary>
        private Dictionary<string, AnimEventExector> m_queryExe = new Dictionary<string, AnimEventExector>();
        private List<AnimEventExector> m_exeBreathList = new List<AnimEventExector>();

        public Entity owner { get { return m_owner; } }

        public int AreaGroup
        {
            get
            {
                return m_curAreaGrp;
            }

            set
            {
                m_curAreaGrp = value;
            }
        }

        public void Init(Entity owner)
        {
            m_owner = owner;
        }

        private AnimEventExector AllocExe(string anim, float speed, List<IAnimEventStatic> stList)
        {
            AnimEventExector exe = s_pool.alloc() as AnimEventExector;
            if (exe == null) exe = new AnimEventExector();
            exe.mgr = this;
            exe.animRate = speed;
            exe.stList = stList;
            exe.nextIdx = 0;
            exe.anim = anim;

            return exe;
        }

        public void OnAnimPlay(string anim, float speed)
        {
            AnimEventExector exe = null;

            // A running executor for the same name is rewound rather than duplicated, which keeps
            // the key unique for the Add below.
            if (m_queryExe.TryGetValue(anim, out exe))
            {
                exe.Loop(speed);
                return;
            }

            List<IAnimEventStatic> lst = AnimEventStaticManager.GetAnimEvents(anim);
            // Animations with no registered events get no executor.
            if (lst == null) return;

            exe = AllocExe(anim, speed, lst);
            m_queryExe.Add(anim, exe);
            m_exeBreathList.Add(exe);
        }

        public void OnAnimStop(string anim)
        {
            AnimEventExector exe = null;

            if (!m_queryExe.TryGetValue(anim, out exe))
            {
                return;
            }

            m_queryExe.Remove(anim);
            m_exeBreathList.Remove(exe);
            exe.ShutDown();

            // ShutDown runs before recycle so the pooled executor carries no timing or references
            // into its next use.
            s_pool.recycle(exe);
        }

        public void OnAnimUpdate(float deltaTime)
        {
            // Iterates backward so RemoveAt does not shift entries not yet visited.
            for (int idx = m_exeBreathList.Count - 1; idx >= 0; --idx)
            {
                AnimEventExector exe = m_exeBreathList[idx];
                if (exe.OnUpdate(deltaTime))
                {
                    m_exeBreathList.RemoveAt(idx);
                    m_queryExe.Remove(exe.anim);
                    exe.ShutDown();

                    s_pool.recycle(exe);
                }
            }
        }

        public void OnAnimEvent(AnimEvent evt, string anim, float speed)
        {
            // Nothing is started, looped or stopped while the static switch is off.
            if (!AnimEventStaticManager.enableAnimEvent) return;

            switch (evt)
            {
                case AnimEvent.e_AnimPlay:
                    OnAnimPlay(anim, speed);
                    break;
                // A loop goes through OnAnimPlay. An executor still alive is rewound, and one that
                // already finished and was removed is allocated afresh.
                case AnimEvent.e_AnimLoop:
                    OnAnimPlay(anim, speed);
                    break;
                case AnimEvent.e_AnimStop:
                    OnAnimStop(anim);
                    break;
            }
        }
    }    
}
