/*
 * Loads the meshes and materials of an entity display, either asynchronously through an
 * ObjResLoader or synchronously straight onto a GameObject. Both paths share a reference-counted
 * resource cache. LoadEntityRes gives a loader one pooled ObjResLoadInfo per distinct path, takes
 * cached assets at once and starts one async load for each uncached path; OnResLoaded then caches
 * what arrives. CheckReady reports when nothing is still loading, FlushEntityState assigns assets
 * to child renderers, and reset releases the cache references still held and returns the info
 * objects to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssetBundleSystem;

namespace FenreVio
{
    internal static class EntityResFactory
    {
        /// <summary>
        /// Shared pool of ObjResLoadInfo objects reused by every loader; alloc creates a new one
        /// when the pool yields nothing.
        /// </summary>
        static StackObjPool m_pool = new StackObjPool(100);

        static ObjResLoadInfo alloc()
        {
            ObjResLoadInfo retr = m_pool.alloc() as ObjResLoadInfo;
            if (retr == null)
                retr = new ObjResLoadInfo();
            return retr;
        }
        /// <summary>
        /// Returns false when the path has no display data. Each render entry counts one use of its
        /// mesh and one of its material, so two entries sharing a material leave one info with
        /// m_refcount 2.
        /// </summary>
        public static bool LoadEntityRes(string path, ObjResLoader loader)
        {
            EntiyDisplayStatic es = EntityDisplayStaticManager.Get(path);
            if (es == null)
                return false;
            loader.m_st = es;
            for (int i = 0; i < es.m_renderSt.Count; i++)
            {
                ObjResLoadInfo mesh = null;
                // One info object per path per loader, even when several render entries use it.
                if (!loader.m_queryDic.TryGetValue(es.m_renderSt[i].m_meshPath, out mesh))
                {
                    mesh = alloc();
                    mesh.m_lowpath = es.m_renderSt[i].m_meshPath;
                    loader.m_queryDic.Add(es.m_renderSt[i].m_meshPath, mesh);
                    loader.m_resToLoad.Add(mesh);
                }
                // On a cache hit the asset is usable at once, and one cache reference is taken for
                // this use.
                ResourceCacheInfo cacheMesh = Singleton<ResourcesCacheHandler>.instance.TryGetCache(es.m_renderSt[i].m_meshPath);
                if (cacheMesh == null)//是异步加载的途中
                {
                    // Only the first use of an uncached path starts a load. Later uses just raise
                    // m_refcount, and OnResLoaded adds their cache references when the asset
                    // arrives.
                    if (mesh.m_refcount == 0)
                    {
                        mesh.m_state = LoadState.e_loading;
                        AsyncLoadInfo meshArg = ResourcesManager.Instance.AsyncLoadResource<Mesh>(es.m_renderSt[i].m_meshPath, ".asset", LoadPriority.eHigh,
                           AssetBundleUnloadMode.Early);
                        loader.m_owner.WaitforResource(Singleton<AsyncObjectQueue>.instance, meshArg);
                    }
                }
                else
                {
                    mesh.m_state = LoadState.e_loaded;
                    mesh.m_res = cacheMesh.m_res;
                    cacheMesh.increaseReferenceCount();
                }
                // m_refcount equals the number of cache references this loader holds for the path,
                // or will hold once the load finishes.
                mesh.m_refcount ++;

                //////////material
                ObjResLoadInfo mat = null;
                if (!loader.m_queryDic.TryGetValue(es.m_renderSt[i].m_materialPath, out mat))
                {
                    mat = alloc();
                    mat.m_lowpath = es.m_renderSt[i].m_materialPath;
                    loader.m_queryDic.Add(es.m_renderSt[i].m_materialPath, mat);
                    loader.m_resToLoad.Add(mat);
                }
                // cacheMesh is reused here for the material lookup.
                cacheMesh = Singleton<ResourcesCacheHandler>.instance.TryGetCache(es.m_renderSt[i].m_materialPath);
                if (cacheMesh == null)//是异步加载的途中
                {
                    if (mat.m_refcount == 0)
                    {
                        mat.m_state = LoadState.e_loading;
                        AsyncLoadInfo matarg = ResourcesManager.Instance.AsyncLoadResource<Material>(es.m_renderSt[i].m_materialPath, ".mat", LoadPriority.eHigh,
                           AssetBundleUnloadMode.Early);
                        loader.m_owner.WaitforResource(Singleton<AsyncObjectQueue>.instance, matarg);
                    }
                }
                else
                {
                    mat.m_state = LoadState.e_loaded;
                    mat.m_res = cacheMesh.m_res;
                    cacheMesh.increaseReferenceCount();
                }
                mat.m_refcount ++;
            }
            return true;
        }

        /// <summary>
        /// Loads synchronously, caches each asset and assigns it directly, taking one cache
        /// reference for each assignment. An entry is skipped with an error log when its mesh or
        /// material cannot be loaded, and skipped silently when its child is missing.
        /// </summary>
        public static bool SyncLoadEntityRes(string path, GameObject owner)
        {
            EntiyDisplayStatic es = EntityDisplayStaticManager.Get(path);
            if (es == null)
                return false;
            for (int i = 0; i < es.m_renderSt.Count; i++)
            {
                RenderStatic rs = es.m_renderSt[i];
                GameObject render = ECUnityHelper.FindChild(owner, rs.m_ownerName);
                if (render == null)
                    continue;
                //mesh
                ResourceCacheInfo meshRes = Singleton<ResourcesCacheHandler>.instance.TryGetCache(rs.m_meshPath);
                if (meshRes == null)
                {
                    Mesh res = ResourcesManager.Instance.LoadResource<Mesh>(rs.m_meshPath, ".asset", AssetBundleSystem.AssetBundleUnloadMode.Early);
                    if (res != null)
                        meshRes = Singleton<ResourcesCacheHandler>.instance.CacheRes(rs.m_meshPath, res);
                }
                if (meshRes == null)
                {
                    UnityEngine.Debug.LogError(string.Format("entity {0} syncload mesh {1} failed!", path, rs.m_meshPath));
                    continue;
                }
                ResourceCacheInfo matRes = Singleton<ResourcesCacheHandler>.instance.TryGetCache(rs.m_materialPath);
                if (matRes == null)
                {
                    Material res = ResourcesManager.Instance.LoadResource<Material>(rs.m_materialPath, ".mat", AssetBundleSystem.AssetBundleUnloadMode.Early);
                    if (res != null)
                        matRes = Singleton<ResourcesCacheHandler>.instance.CacheRes(rs.m_materialPath, res);
                }
                if (matRes == null)
                {
                    UnityEngine.Debug.LogError(string.Format("entity {0} syncload material {1} failed!", path, rs.m_materialPath));
                    continue;
                }
                // Filter entries use MeshFilter plus MeshRenderer, and others use
                // SkinnedMeshRenderer. A missing MeshRenderer leaves the mesh assigned and counted
                // while the material is not.
                if (rs.m_isFilter)
                {
                    MeshFilter mr = render.GetComponent<MeshFilter>();
                    if (mr == null)
                        continue;
                    mr.sharedMesh = meshRes.m_res as Mesh;
                    meshRes.increaseReferenceCount();

                    MeshRenderer mrf = render.GetComponent<MeshRenderer>();
                    if (mrf == null)
                        continue;
                    mrf.sharedMaterial = matRes.m_res as Material;
                    matRes.increaseReferenceCount();
                }
                else
                {
                    SkinnedMeshRenderer mr = render.GetComponent<SkinnedMeshRenderer>();
                    if (mr == null)
                        continue;
                    mr.sharedMesh = meshRes.m_res as Mesh;
                    meshRes.increaseReferenceCount();
                    mr.sharedMaterial = matRes.m_res as Material;
                    matRes.increaseReferenceCount();
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the infos to the pool but leaves the loader's lists intact; reset clears them
        /// afterwards.
        /// </summary>
        public static void RecycleLoader(ObjResLoader loader)
        {
            for (int i = 0; i < loader.m_resToLoad.Count; i++)
            {
                m_pool.recycle(loader.m_resToLoad[i]);
            }
        }

    }
    /// <summary>
    /// Load state and use count for one asset path within one loader; reset returns every field to
    /// its default.
    /// </summary>
    internal class ObjResLoadInfo : INoKeyPoolObj
    {
        public void reset()
        {
            m_lowpath = null;
            m_res = null;
            m_state = LoadState.e_invalid;
            m_refcount = 0;
        }
        public void destory() { }
        public string m_lowpath;
        public UnityEngine.Object m_res;
        public LoadState m_state = LoadState.e_invalid;
        public int m_refcount = 0;
    }
    internal class ObjResLoader
    {
        public Entity m_owner;
        public EntiyDisplayStatic m_st;
        public List<ObjResLoadInfo> m_resToLoad = new List<ObjResLoadInfo>();
        public Dictionary<string, ObjResLoadInfo> m_queryDic = new Dictionary<string, ObjResLoadInfo>();

        public ObjResLoader(Entity owner)
        {
            m_owner = owner;
        }
        /// <summary>
        /// Failed loads are marked e_invalid rather than e_loading, so they count as finished. An
        /// empty loader is ready at once.
        /// </summary>
        public bool CheckReady()
        {
            bool retr = true;
            for (int i = 0; i < m_resToLoad.Count; i++)
            {
                if (m_resToLoad[i].m_state == LoadState.e_loading)
                {
                    return false;
                }
            }
            return retr;
        }
        /// <summary>
        /// Each render entry that is applied consumes one use of its mesh and material. When a
        /// count reaches zero the info drops m_res, so reset releases nothing for it; the cache
        /// references taken earlier are not released here. Example: a material used by two entries
        /// goes from 2 to 0. Entries skipped on a missing child or path keep their counts, and
        /// reset releases those.
        /// </summary>
        public bool FlushEntityState(GameObject owner)
        {
            if (owner == null || m_st == null)
                return false;
            for (int i = 0; i < m_st.m_renderSt.Count; i++)
            {
                RenderStatic rs = m_st.m_renderSt[i];
                GameObject render = ECUnityHelper.FindChild(owner, rs.m_ownerName);
                if (render == null)
                {
                    UnityEngine.Debug.LogError(string.Format("entity {0} sub object {1} not find!", m_owner._prefabPath, rs.m_ownerName));
                    continue;
                }
                ObjResLoadInfo mesharg = null;
                if (!m_queryDic.TryGetValue(rs.m_meshPath, out mesharg))
                {
                    UnityEngine.Debug.LogError(string.Format("{0} mesh {1} is not find!", m_owner._prefabPath, rs.m_meshPath));
                    continue;
                }
                ObjResLoadInfo matarg = null;
                if (!m_queryDic.TryGetValue(rs.m_materialPath, out matarg))
                {
                    UnityEngine.Debug.LogError(string.Format("{0} material {1} is not find!", m_owner._prefabPath, rs.m_materialPath));
                    continue;
                }
                if (rs.m_isFilter)
                {
                    MeshFilter mr = render.GetComponent<MeshFilter>();
                    if (mr != null)
                        mr.sharedMesh = mesharg.m_res as Mesh;
                    MeshRenderer mrf = render.GetComponent<MeshRenderer>();
                    if (mrf != null)
                        mrf.sharedMaterial = matarg.m_res as Material;
                }
                else
                {
                    SkinnedMeshRenderer mr = render.GetComponent<SkinnedMeshRenderer>();
                    if (mr != null)
                    {
                        mr.sharedMesh = mesharg.m_res as Mesh;
                        mr.sharedMaterial = matarg.m_res as Material;
                    }
                }
                //////////修改引用计数
                mesharg.m_refcount--;
                if (mesharg.m_refcount <= 0)
                {
                    mesharg.m_res = null;
                }
                matarg.m_refcount--;
                if (matarg.m_refcount <= 0)
                {
                    matarg.m_res = null;
                }
            }
            return true;
        }
        /// <summary>
        /// Paths not requested by this loader are ignored. On success the asset is cached and one
        /// cache reference is added per use counted so far, so m_refcount 3 gives three increments,
        /// matching the cache-hit path.
        /// </summary>
        public void OnResLoaded(AsyncLoadInfo loadinfo, bool success)
        {
            string path = loadinfo.m_path;
            ObjResLoadInfo arginfo = null;
            if (!m_queryDic.TryGetValue(path, out arginfo))
            {
                return;
            }
            if (success)
            {
                ResourceCacheInfo cacheentry = Singleton<ResourcesCacheHandler>.instance.CacheRes(arginfo.m_lowpath, loadinfo.asset);
                for (int i = 0; i < arginfo.m_refcount; i++)
                {
                    cacheentry.increaseReferenceCount();
                }
                arginfo.m_res = cacheentry.m_res;
                arginfo.m_state = LoadState.e_loaded;
            }
            else
            {
                arginfo.m_state = LoadState.e_invalid;
            }
        }

        /// <summary>
        /// Releases one cache reference for each remaining use of each asset still held. This runs
        /// before the infos go back to the pool and the lists are cleared, because it reads m_res
        /// and m_refcount.
        /// </summary>
        public void reset()
        {
            //减少真正的引用计数
            for (int i = 0; i < m_resToLoad.Count; i++)
            {
                if (m_resToLoad[i].m_res != null)
                    for (int j = 0; j < m_resToLoad[i].m_refcount; j++)
                        Singleton<ResourcesCacheHandler>.instance.decreaseReferenceCount(m_resToLoad[i].m_res);
            }
            EntityResFactory.RecycleLoader(this);
            m_resToLoad.Clear();
            m_queryDic.Clear();
            m_st = null;
        }
    }
}
