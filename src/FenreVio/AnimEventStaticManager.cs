/*
 * Static registry of timed effect and sound events per animation name. AddGfxEvent and
 * AddAudioEvent build an event, fetch or create the name's list through RegAnim, and insert the
 * event so the list stays sorted by CreateTime, which the executor's index walk relies on.
 * GetAnimEvents hands out that same list instance, and Release empties the map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenreVio
{
    public static class AnimEventStaticManager
    {
        /// <summary>
        /// Master switch read by AnimEventManager.OnAnimEvent; it defaults to false, so no events
        /// run until it is set. The NoToLua attribute keeps it out of the generated Lua bindings.
        /// </summary>
        [LuaInterface.NoToLua]
        public static bool enableAnimEvent = false;
        
        internal static List<IAnimEventStatic> RegAnim(string anim)
        {
            List<IAnimEventStatic> list = null;

            if (!m_AnimEventStMap.TryGetValue(anim, out list))
            {
                list = new List<IAnimEventStatic>();
                m_AnimEventStMap.Add(anim, list);
            }

            return list;
        }

        /// <summary>
        /// Returns null, without creating a list, for names never registered.
        /// </summary>
        internal static List<IAnimEventStatic> GetAnimEvents(string anim)
        {
            List<IAnimEventStatic> list = null;

            if (!m_AnimEventStMap.TryGetValue(anim, out list))
            {
                return null;
            }

            return list;
        }

        /// <summary>
        /// Lists already held by executors keep their entries; only the lookup map is cleared.
        /// </summary>
        public static void Release()
        {
            m_AnimEventStMap.Clear();
        }

        public static void AddGfxEvent(string anim, float createTime, float duration, string path,
            string mount, string offst, string euler, bool isFollow, bool grpFlag)
        {
            GfxEventStatic st = new GfxEventStatic();
            st.m_createTime = createTime;
            // Durations below 0.1 are raised to 0.1, so 0 becomes 0.1.
            st.m_duration = Mathf.Max(0.1f, duration);
            st.m_gfxPath = path;
            st.m_mountPt = mount;
            st.m_offset = ECUnityHelper.SplitVector3(offst);
            st.m_euler = ECUnityHelper.SplitVector3(euler);
            st.m_isFollow = isFollow;
            st.m_grpFlag = grpFlag;

            List<IAnimEventStatic> lst = RegAnim(anim);
            insertEvent(lst, st);
        }

        public static void AddAudioEvent(string anim, float createTime, string path,
            float volume, bool isFollow, bool grpFlag)
        {
            AudioEventStatic st = new AudioEventStatic();
            st.m_createTime = createTime;
            st.m_audioPath = path;
            st.m_volume = volume;
            st.m_isFollow = isFollow;
            st.m_grpFlag = grpFlag;

            List<IAnimEventStatic> lst = RegAnim(anim);
            insertEvent(lst, st);
        }

        /// <summary>
        /// Scans from the end and inserts after the last entry whose CreateTime is not greater than
        /// the new one. Example: times 0.2, 0.5, 1.0 plus a new 0.5 give 0.2, 0.5, new 0.5, 1.0, so
        /// equal times keep the order they were added in. An empty list, or one where every time is
        /// larger, gets the entry at index 0.
        /// </summary>
        private static void insertEvent(List<IAnimEventStatic> list, IAnimEventStatic st)
        {
            for (int idx = list.Count - 1; idx >= 0; --idx)
            {
                if (list[idx].CreateTime <= st.CreateTime)
                {
                    list.Insert(idx + 1, st);
                    return;
                }
            }
            list.Insert(0, st);
        }

        private static Dictionary<string, List<IAnimEventStatic>> m_AnimEventStMap = new Dictionary<string, List<IAnimEventStatic>>();
    }    
}
