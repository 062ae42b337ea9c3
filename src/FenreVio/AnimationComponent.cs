/*
 * Loads the animation clips listed in an animation set asynchronously and adds them to a Unity
 * Animation player. Readiness is tracked by a count of pending loads. Init looks the set up by
 * m_animSetID, so that field must be set before Init runs. It then queues one load per listed clip
 * and sets the count. Each loaded or failed resource lowers the count, and FlushReadyState marks
 * the component ready at zero. GetRealAnim maps a requested name through the set's replacement map
 * and then applies the model prefix.
 */
using UnityEngine;
using MorePersistence;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace FenreVio
{
    //动画数据结构
    public class AnimationStatic
    {
        public int defaultAnimGrp;
        public List<string> m_animList = new List<string>();           // 动画列表

        public Dictionary<string, string> m_AnimGrpMap = new Dictionary<string, string>();       // 动画替换列表
    };

    //动画组件
    internal class AnimationComponent : IAsyncObject
    {
        public int m_animSetID;                                      // 动画集ID

        public UnityEngine.Animation m_animPlayer;                  // 动画播放组件
        public AnimationStatic m_set;                                // 动画数据
        public string m_prefix;                                      // 模型动画名字前缀

        private int _loadingAnimCount = 0;                       // 正在加载的动画数量

        public int defaultAnimGroup
        {
            get
            {
                // With no set assigned yet, group 1 is reported.
                return m_set == null ? 1 : m_set.defaultAnimGrp;
            }
        }

        //初始化动画信息
        public void Init(string prefabPath, string prefix, Animation animPlayer)
        {
            m_animPlayer = animPlayer;
            m_prefix = prefix;

            // 从动画集合中获取动画包含列表
            m_set = AnimDB.GetAnimationSet(m_animSetID);

            // 角色动画还没准备好，等待加载需要的动画资源
            if (m_set.m_animList.Count <= 0)
            {
                m_isReady = true;
            }
            else
            {
                foreach (var animPath in m_set.m_animList)
                {
                    // For example, prefabPath "chars/hero" and animPath "run" give
                    // "assets/resources/chars/hero/run".
                    string path = string.Format("assets/resources/{0}/{1}", prefabPath, animPath);
                    AsyncLoadInfo loadInfo = ResourcesManager.Instance.AsyncLoadResource<UnityEngine.AnimationClip>(path, ".anim", LoadPriority.eNormal);
                    this.WaitforResource(Singleton<AsyncObjectQueue>.instance, loadInfo);
                }
            }

            // An empty clip list gives zero here, so FlushReadyState marks the component ready at
            // once.
            _loadingAnimCount = m_set.m_animList.Count;
            FlushReadyState();
        }

        protected override void updateForItem(AsyncLoadInfo loadInfo)
        {
            UnityEngine.AnimationClip anim = loadInfo.asset as UnityEngine.AnimationClip;
            // The clip is registered under its own asset name, not under the path it was listed
            // with.
            m_animPlayer.AddClip(anim, anim.name);

            ResourcesManager.Instance.RecycleLoader(loadInfo);
            --_loadingAnimCount;
            FlushReadyState();
        }

        protected override void updateForBadResource(AsyncLoadInfo loadInfo)
        {
            Debug.LogError(string.Format("load anim {0} failed !", loadInfo.m_path));
            ResourcesManager.Instance.RecycleLoader(loadInfo);
            // A failed load still counts as finished, so one bad clip cannot keep the component
            // from becoming ready.
            --_loadingAnimCount;
            FlushReadyState();
        }

        //刷新准备状态
        private void FlushReadyState()
        {
            m_isReady = false;
            if (_loadingAnimCount == 0)
            {
                m_isReady = true;
            }
        }

        //获取真正的动画
        public string GetRealAnim(string postAnim)
        {
            string newAnim = postAnim;
            string mixAnim = null;
            // A name missing from the map, or a null set, passes through unchanged.
            if (m_set != null && m_set.m_AnimGrpMap.TryGetValue(newAnim, out mixAnim))
                newAnim = mixAnim;

            return CharacterAnimStringCache.BuildRealAnimName(m_prefix, newAnim);
        }
        

        //重置动画信息
        public void Reset()
        {
            // m_prefix is left as it was.
            m_animSetID = 0;
            m_animPlayer = null;
            m_set = null;
            _loadingAnimCount = 0;
        }

        //拷贝
        public void CopyFrom(AnimationComponent ac)
        {
            // Only the prefix, set ID and set are copied; the player and the pending count keep
            // their current values.
            m_prefix = ac.m_prefix;
            m_animSetID = ac.m_animSetID;
            m_set = ac.m_set;
        }
    }
}
