/*
 * Caches "prefix_anim" strings in a two-level dictionary keyed by the hash codes of prefix and
 * anim, so that repeated lookups skip string.Format. BuildRealAnimName checks the outer map and
 * then the inner one, and on a miss it builds the name and registers it through Reg.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenreVio
{
    public static class CharacterAnimStringCache
    {
        static Dictionary<int, Dictionary<int, string>> m_CacheData = new Dictionary<int, Dictionary<int, string>>();

        public static void Reg(int prefix,int post,string realName)
        {
            Dictionary <int,string> infos= null;
            if (!m_CacheData.TryGetValue(prefix,out infos))
            {
                infos = new Dictionary<int, string>();
                m_CacheData.Add(prefix, infos);
            }
            // Dictionary.Add throws if this post key is already in the inner map for the prefix.
            infos.Add(post, realName);
        }

        public static string BuildRealAnimName(string prefix, string anim)
        {
            // A null argument returns null and caches nothing.
            if (prefix == null || anim == null)
                return null;

            int hprefix = prefix.GetHashCode();
            int hpost = anim.GetHashCode();

            string realName = null;
            Dictionary<int, string> infos = null;
            if (!m_CacheData.TryGetValue(hprefix,out infos))
            {
                realName = buildRealAnimName(prefix, anim);
                Reg(hprefix, hpost, realName);
                return realName;
            }

            if (infos.TryGetValue(hpost,out realName))
            {
                return realName;
            }

            realName = buildRealAnimName(prefix, anim);
            Reg(hprefix, hpost, realName);
            return realName;
        }

        static string buildRealAnimName(string prefix, string animName)
        {
            // "hero" with "idle" gives "hero_idle".
            return string.Format("{0}_{1}", prefix, animName);
        }
    }
}
