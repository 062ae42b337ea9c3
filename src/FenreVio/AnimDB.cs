/*
 * Static registries for animation data, filled through the Reg calls. Animation groups map state
 * enum values to name suffixes. Other tables hold initial animation sets per id, keywords that
 * make a clip additive, animation clusters with load strategies and name remapping, and crossfade
 * times per animation. Lookups return null or a default for an unknown id, except
 * GetAnimationCluster, which falls back to cluster 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace FenreVio
{
    /// <summary>
    /// A table per group indexed by StateAnimNames cast to int. It has 22 slots, so an enum value
    /// of 22 or more throws IndexOutOfRangeException on write or read.
    /// </summary>
    public class AnimGroup
    {
        public int animGrp;
        public string[] m_AnimStates = new string[22];
    }

    /// <summary>
    /// Holds a cluster's default group, its init list id, the name remap, strategies indexed by
    /// strategy index, and a map from animation name to strategy index.
    /// </summary>
    class AnimationCluster
    {
        public int defaultAnimGrp;
        public int initAnimListID;
        public Dictionary<string, string> m_AnimGrpMap = new Dictionary<string, string>();
        public AnimLoadStrategy[] m_loadStrategy ;
        public Dictionary<string,int> m_animToStrategyMap = new Dictionary<string,int>();
    }

    public class AnimDB
    {

        //动画初始化集合，原为charType, 现改为出身ID
        public static Dictionary<int, HashSet<string>> m_InitAnim = new Dictionary<int, HashSet<string>>();
        public static Dictionary<int, AnimGroup> m_Data = new Dictionary<int, AnimGroup>();

        /// <summary>
        /// The substrings that GetBlendMode checks, in registration order.
        /// </summary>
        static List<string> addtiveAnimKeyWorld = new List<string>();

        public static void Reg(int grpIdx, StateAnimNames eState, string postName)
        {
            AnimGroup v = null;
            // The group is created on first registration. Later calls overwrite one slot, so the
            // last suffix registered for a state wins.
            if (!m_Data.TryGetValue(grpIdx, out v))
            {
                v = new AnimGroup();
                v.animGrp = grpIdx;
                m_Data[grpIdx] = v;
            }
            else
            {
                v = m_Data[grpIdx];
            }
            v.m_AnimStates[(int)eState] = postName;
        }

        [NoToLuaAttribute]
        public static AnimGroup GetAnimGrp(int idx)
        {
            if (m_Data.ContainsKey(idx))
            {
                return m_Data[idx];
            }
            return null;
        }

        ///<summary>
        ///根据状态类型获得动画的简明名称
        ///</summary>
        public static string GetAnimName(StateAnimNames eState, int animGroup)
        {
            AnimGroup v = null;
            if (m_Data.TryGetValue(animGroup, out v))
            {
                // An unset slot returns null, the same as a missing group.
                return v.m_AnimStates[(int)eState];
            }
            return null;
        }

        public static void AddInitAnim(int id, string anim)
        {
            HashSet<string> hset = null;
            if (!m_InitAnim.TryGetValue(id, out hset))
            {
                hset = new HashSet<string>();
                m_InitAnim.Add(id, hset);
            }

            // The HashSet drops duplicate names.
            hset.Add(anim);
        }

        public static HashSet<string> GetInitAnimSet(int id)
        {
            HashSet<string> outV = null;
            // Returns the stored set itself, or null for an unknown id, so changes to it affect
            // later lookups.
            m_InitAnim.TryGetValue(id, out outV);
            return outV;
        }


        public static void RegAddttiveAnimKeyWorld(string str)
        {
            addtiveAnimKeyWorld.Add(str);
        }

        public static AnimationBlendMode GetBlendMode(string name)
        {
            for (int i = 0; i < addtiveAnimKeyWorld.Count; ++i)
            {
                // The first matching substring wins. Example: with "add" registered, "run_add" is
                // Additive; with no keywords, every name is Blend. A null name throws once the
                // list is non-empty.
                if (name.Contains(addtiveAnimKeyWorld[i]))
                {
                    return AnimationBlendMode.Additive;
                }
            }

            return AnimationBlendMode.Blend;
        }

        #region 新动画数据存储
        //动画名替换Map
        internal static Dictionary<int, AnimationCluster> m_AnimationClusters = new Dictionary<int, AnimationCluster>();


        public static void RegAnimationCluster(int animClusterId, int defaultAnimGrp, int loadStrategyCnt, int initAnimListID)
        { 
            // A duplicate id logs an error and keeps the first registration.
            if (m_AnimationClusters.ContainsKey(animClusterId))
            {

                UnityEngine.Debug.LogError(string.Format("reg similar AnimationCluster ID : {0}", animClusterId));
                return;
            }

            AnimationCluster animCluster = new AnimationCluster();
            animCluster.defaultAnimGrp = defaultAnimGrp;
            // SetStrategyData fills the slots later, by index.
            animCluster.m_loadStrategy = new AnimLoadStrategy[loadStrategyCnt];
            animCluster.initAnimListID = initAnimListID;

            m_AnimationClusters.Add(animClusterId, animCluster);
        }

        public static void SetStrategyData(int animClusterId, int idx, int strategy, string defalutAnim)
        {
            AnimationCluster animCluster = null;
            if (!m_AnimationClusters.TryGetValue(animClusterId, out animCluster))
            {
                return;
            }

            // An unknown cluster or out-of-range index returns with no effect. The strategy int is
            // cast without checking.
            if (animCluster.m_loadStrategy == null || idx < 0 || idx >= animCluster.m_loadStrategy.Length)
            {
                return;
            }

            animCluster.m_loadStrategy[idx].eStrategy = (LoadStrategy)strategy;
            animCluster.m_loadStrategy[idx].defalutAnim = defalutAnim;
        }

        public static void AddAnimation2Cluster(int animClusterId, string animation, int strategyIdx)
        {
            AnimationCluster animCluster = null;
            if (!m_AnimationClusters.TryGetValue(animClusterId, out animCluster))
            {
                return;
            }

            // Dictionary.Add throws ArgumentException if the same animation is added twice to one
            // cluster; an unknown cluster is ignored.
            animCluster.m_animToStrategyMap.Add(animation, strategyIdx);
        }

        #region 通过动画集合ID获取动画名
        public static void RegAnimMap(int animClusterID, string key, string value)
        {
            AnimationCluster cluster = null;
            if (!m_AnimationClusters.TryGetValue(animClusterID, out cluster))
            {
                return;
            }

            // An existing key is overwritten, so the last registration wins.
            if (cluster.m_AnimGrpMap.ContainsKey(key))
            {
                cluster.m_AnimGrpMap[key] = value;
            }
            else
            {
                cluster.m_AnimGrpMap.Add(key, value);
            }
        }

        public static string GetMappedAnim(int animClusterID, string key)
        {
            AnimationCluster cluster = null;
            if (!m_AnimationClusters.TryGetValue(animClusterID, out cluster))
            {
                return null;
            }

            string rst = null;
            cluster.m_AnimGrpMap.TryGetValue(key, out rst);
            return rst;
        }
        #endregion

        public static string GetRealAnimName(string prefix, int animClusterID, string postName)
        {
            // Falls back to postName when no mapping exists. Example: a map of "idle" to "idle_b"
            // turns "idle" into "idle_b" before it is joined with the prefix.
            string realPostName = GetMappedAnim(animClusterID, postName);
            if (realPostName != null)
            {
                postName = realPostName;
            }

            return CharacterAnimStringCache.BuildRealAnimName(prefix, postName);
        }

        [NoToLuaAttribute]
        internal static AnimationCluster GetAnimationCluster(int animSetID)
        {
            AnimationCluster animGroup = null;
            if(!m_AnimationClusters.TryGetValue(animSetID, out animGroup))
            {
                UnityEngine.Debug.LogError(string.Format("animcluster id {0} is not find!", animSetID));
                // Falls back to cluster 1, and throws KeyNotFoundException if cluster 1 is not
                // registered.
                return m_AnimationClusters[1];
            }

            return animGroup;
        }

        #endregion

        #region 存储状态动画过度时间
        public static Dictionary<string, float> m_StateAnimFadeTimes = new Dictionary<string, float>();
        public static void RegStateAnimFadeTime(string animName, float fadeTime)
        {
            // The first registration wins, unlike RegAnimMap; later ones for the same name are
            // ignored.
            if (m_StateAnimFadeTimes.ContainsKey(animName))
            {
                return;
            }

            m_StateAnimFadeTimes[animName] = fadeTime;
        }

        public static float GetStateAnimFadeTime(string animName)
        {
            float fadeTime;
            if (!m_StateAnimFadeTimes.TryGetValue(animName, out fadeTime))
            {
                // Unregistered animations get a fade time of 0.2.
                fadeTime = 0.2f;
            }

            return fadeTime;
        }
        #endregion
    }
}
