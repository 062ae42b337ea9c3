/*
 * Builds group-suffixed asset paths of the form path_grp and caches each result by path and group,
 * so repeated lookups return the same string without formatting again. Example: "fx/a" with group
 * 2 yields "fx/a_2". Entries are never removed.
 */
using System.Collections.Generic;

namespace FenreVio
{
    internal static class AnimEventStringCache
    {
        public static string BuildRealPath(string path, int grp)
        {
            string str = path;
            Dictionary<int, string> dic = null;

            if (!s_cache.TryGetValue(path, out dic))
            {
                str = string.Format("{0}_{1}", path, grp);
                dic = new Dictionary<int, string>();
                dic.Add(grp, str);
                s_cache.Add(path, dic);
            }
            else
            {
                if (!dic.TryGetValue(grp, out str))
                {
                    str = string.Format("{0}_{1}", path, grp);
                    dic.Add(grp, str);
                }
            }

            return str;
        }

        private static Dictionary<string, Dictionary<int, string>> s_cache
            = new Dictionary<string, Dictionary<int, string>>();
    }    
}
