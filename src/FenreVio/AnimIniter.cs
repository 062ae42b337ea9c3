/*
 * Prepares the animation clips listed for an entity before they are attached to its Animation
 * component. Init sorts each listed name into one of two groups: clips already in
 * AnimationClipCache, which are queued directly for adding, and paths still to load. The caller
 * then loads through DoSyncLoad or DoAsyncLoad, polls CheckReady, and finally calls
 * AddAllClipToAnimation. Loaded clips are cached and queued under the clip's own name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenreVio
{
    internal class AnimIniter
    {
        /// <summary>
        /// Pending load paths; CheckReady is true only when this set is empty.
        /// </summary>
        HashSet<string> m_animPathToLoad = new HashSet<string>();
        List<string> m_animToAdd = new List<string>();

        public void Init(int initAnimListID, string prefix)
        {
            Reset();

            HashSet<string> set = AnimDB.GetInitAnimSet(initAnimListID);
            // An unknown list id leaves both collections empty, so CheckReady is immediately true.
            if (set == null) return;

            HashSet<string>.Enumerator it = set.GetEnumerator();

            while (it.MoveNext())
            {
                string anim = it.Current;

                if (AnimationClipCache.Contains(anim))
                {
                    m_animToAdd.Add(anim);
                    continue;
                }

                // For instance, a root of "anim", prefix "hero" and name "run" would give
                // "anim/hero/run".
                m_animPathToLoad.Add(string.Format("{0}/{1}/{2}", AnimationConst.animRootPath, prefix, anim));
            }

            it.Dispose();
        }

        public void AddAllClipToAnimation(Animation animPlayer)
        {
            if (animPlayer == null) return;

            List<string>.Enumerator it = m_animToAdd.GetEnumerator();
            while (it.MoveNext())
            {
                AnimationClipCache.TryAddClipTo(it.Current, animPlayer);
            }
            it.Dispose();
            // The queue is emptied so a later call adds only clips gathered since then.
            m_animToAdd.Clear();
        }

        public void OnAnimClipLoaded(AnimationClip ac, string path)
        {
            // A failed load passes no clip; its path still leaves the set, as in DoSyncLoad.
            if (ac != null)
            {
                AnimationClipCache.CacheAnimClip(ac.name, ac);
                m_animToAdd.Add(ac.name);
            }
            m_animPathToLoad.Remove(path);
        }

        public bool CheckReady()
        {
            return m_animPathToLoad.Count == 0;
        }

        public void Reset()
        {
            m_animPathToLoad.Clear();
            m_animToAdd.Clear();
        }

        /// <summary>
        /// Only requests each load; a path leaves the set when OnAnimClipLoaded receives it.
        /// </summary>
        public void DoAsyncLoad(IAsyncObject owner)
        {
            HashSet<string>.Enumerator it = m_animPathToLoad.GetEnumerator();
            while (it.MoveNext())
            {
                string path = it.Current;
                AsyncLoadInfo info = ResourcesManager.Instance.AsyncLoadResource<AnimationClip>(
                       it.Current, AnimationConst.animExt, LoadPriority.eHigh, AssetBundleSystem.AssetBundleUnloadMode.Early, false);
                owner.WaitforResource(Singleton<AsyncObjectQueue>.instance, info);
            }
            it.Dispose();
        }

        public void DoSyncLoad()
        {
            HashSet<string>.Enumerator it = m_animPathToLoad.GetEnumerator();
            while (it.MoveNext())
            {
                string path = it.Current;
                AnimationClip ac = ResourcesManager.Instance.LoadResource<AnimationClip>(it.Current, AnimationConst.animExt, AssetBundleSystem.AssetBundleUnloadMode.Early, false);

                if (ac != null)
                {
                    string animName = ac.name;
                    AnimationClipCache.CacheAnimClip(animName, ac);
                    m_animToAdd.Add(animName);
                }
                else
                {
                    Debug.LogError(string.Format("load anim {0} failed !", path));
                }
            }
            it.Dispose();

            // Failed loads are logged, but their paths are dropped too, so CheckReady reports
            // ready after this call.
            m_animPathToLoad.Clear();
        }
    }
}
