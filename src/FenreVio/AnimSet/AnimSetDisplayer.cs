/*
 * Runs one animation set's timed effects and sounds on the holder's entity. PlayAnimSet looks the
 * set up by name, turns each gfx and sfx entry into a pooled timer event, and starts a timer sized
 * by GetLongestTime. TimeUp then either replays the set or flags it for cleanup, which
 * AnimSetDisplayerHolder.LateTick carries out. reset marks a pooled instance with IsCached so that
 * late TimeUp calls do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FenreVio.AnimTimer;

namespace FenreVio.AnimSet
{
    public class AnimSetDisplayer : INoKeyPoolObj
    {
        public int id;
        public int TimerId;
        public string AnimSetName;
        public bool Iterator;
        public AnimSetDisplayerHolder OwnerHolder;
        public bool IsDirty;
        public string AnimName;
        public bool IsCached;
        public bool LimitGfx = false;
        
        /// <summary>
        /// Returns this displayer's id, or -1 when the name has no entry in anim_name_Dic, in which
        /// case the lookup's exception is logged. Each call allocates a new timer, so a replay from
        /// TimeUp gets a fresh TimerId.
        /// </summary>
        public int PlayAnimSet(string name, bool iterate = false, bool limitGfx = false)
        {
            AnimSetName = name;
            global::AnimSet animSet;
            try
            {
                animSet = AnimSetMgr.Instance.anim_name_Dic[name];
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return -1;
            }
            
            List<TimerEvent> timerEvents = CreateTimerEvent(animSet,OwnerHolder.Owner, limitGfx);
            TimerId = CGameTimerManager.Instance.AllocTimer(this);
            Iterator = iterate;
            LimitGfx = limitGfx;
            float longestTime = GetLongestTime(animSet);
            CGameTimerManager.Instance.InitTimer(TimerId,longestTime,timerEvents, 1.0f, limitGfx);


            return id;
        }

        private static List<TimerEvent> CreateTimerEvent(global::AnimSet animSet, Entity owner, bool limitGfx)
        {
            List<TimerEvent> result = TimerEventPool.Instance.allocEvtList();
            for (int i = 0; i < animSet.gfx_list.Length; i++)
            {
                result.Add(TimerEventPool.Instance.GetGfxTimerEvent(
                    animSet.gfx_list[i].param, 
                    animSet.gfx_list[i].time, limitGfx, owner));
            }
            for (int i = 0; i < animSet.sfx_list.Length; i++)
            {
                result.Add(TimerEventPool.Instance.GetSfxTimerEvent(
                    animSet.sfx_list[i].param, 
                    animSet.sfx_list[i].time,
                    owner));
            }
            return result;
        }

        public void TimeUp()
        {
            // A displayer already returned to the pool ignores the call.
            if (IsCached) return;

            // Iterating sets replay until StopAnimSet marks them dirty; after that they neither
            // replay nor flag the holder.
            if (Iterator && !IsDirty)
            {
                PlayAnimSet(AnimSetName, true, LimitGfx);
            }
            else if(!Iterator)
            {
                IsDirty = true;
                OwnerHolder.ListDirty = true;
            }
        }

        public void StopAnimSet()
        {
            if (OwnerHolder.Owner != null)
                OwnerHolder.Owner.StopAnimation(AnimName);
            CGameTimerManager.Instance.StopTimer(TimerId);
            // Only marks this displayer; it is removed on a LateTick that runs while the holder's
            // ListDirty is set.
            IsDirty = true;
        }

        /// <summary>
        /// Returns -1 as soon as any effect is infinite, or the first positive endTick it meets,
        /// checking effects before sounds. Otherwise it returns the latest of effect start plus
        /// length and sound start. Example: an effect at 0.5 lasting 2 and a sound at 3 give 3; an
        /// effect with endTick 4 gives 4 even if a later entry is infinite.
        /// </summary>
        private static float GetLongestTime(global::AnimSet set)
        {
            float time = 0f;

            foreach (GfxData gfx in set.gfx_list)
            {
                if (gfx.param.inf) return -1f;
                if(gfx.param.endTick > 0f) return gfx.param.endTick;
                if (time < gfx.time + gfx.param.length) time = gfx.time + gfx.param.length;
            }

            foreach (SfxData sfx in set.sfx_list)
            {
                if(sfx.param.endTick > 0f) return sfx.param.endTick;
                if (time < sfx.time) time = sfx.time;
            }


            return time;
        }


        public void destory()
        {
            reset();
        }

        public void reset()
        {
            id = -1;
            TimerId = -1;
            AnimSetName = string.Empty;
            Iterator = false;
            OwnerHolder = null;
            IsDirty = false;
            AnimName = string.Empty;
            // Marks the instance as pooled; AnimSetDisplayerManager.AllocDisplayer sets it back to
            // false.
            IsCached = true;
        }
    }

}
