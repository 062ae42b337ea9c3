/*
 * Keeps a static registry, keyed by prefab path, of per-renderer mesh and material paths. A prefab
 * path must first be registered with RegEntitySt before RegEntityRenderInfo can add renderer
 * entries to it. Entity.ResetEntityRes asks Contains whether a prefab is listed before releasing
 * its shared meshes and materials.
 */
using System.Collections.Generic;

namespace FenreVio
{
    class RenderStatic
    {
        public bool m_isFilter;
        public string m_ownerName;
        public string m_meshPath;
        public string m_materialPath;
    }
    class EntiyDisplayStatic
    {

        public string m_prefabPath;
        public List<RenderStatic> m_renderSt = new List<RenderStatic>();
    }

    public static class EntityDisplayStaticManager
    {
        internal static Dictionary<string, EntiyDisplayStatic> m_data = new Dictionary<string, EntiyDisplayStatic>();
        /// <summary>
        /// Returns false and keeps the existing entry when the path is already registered.
        /// </summary>
        public static bool RegEntitySt(string path)
        {
            EntiyDisplayStatic st_ = null;
            if (m_data.TryGetValue(path, out st_))
            {
                return false;
            }
            st_ = new EntiyDisplayStatic();
            st_.m_prefabPath = path;
            m_data.Add(path, st_);
            return true;
        }

        /// <summary>
        /// Returns false when the prefab path was never registered. Otherwise the entry is
        /// appended, and repeated entries are kept as separate items.
        /// </summary>
        public static bool RegEntityRenderInfo(string entityPath, string ownerName, string mesh, string mat, bool isFilter)
        {
            EntiyDisplayStatic st_ = null;
            if (!m_data.TryGetValue(entityPath, out st_))
            {
                return false;
            }

            RenderStatic st_sub = new RenderStatic();
            st_sub.m_meshPath = mesh;
            st_sub.m_materialPath = mat;
            st_sub.m_ownerName = ownerName;
            st_sub.m_isFilter = isFilter;

            st_.m_renderSt.Add(st_sub);
            return true;
        }

        /// <summary>
        /// Returns null for a path that is not registered.
        /// </summary>
        internal static EntiyDisplayStatic Get(string path)
        {
            EntiyDisplayStatic st_ = null;
            if (m_data.TryGetValue(path, out st_))
            {
                return st_;
            }
            return null;
        }

        internal static bool Contains(string path)
        {
            return m_data.ContainsKey(path);
        }

        /// <summary>
        /// Empties the whole registry, after which Contains is false for every prefab.
        /// </summary>
        public static void Clear()
        {
            m_data.Clear();
        }
    }
}
