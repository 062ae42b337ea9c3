/*
 * Loads assets with Unity's Resources API, using the path without an extension, and keeps them in
 * the base cache. Async requests go through the base queue as pooled AsyncResourcesLoadInfo
 * objects. Unloading only drops cache entries and leaves freeing the assets to
 * Resources.UnloadUnusedAssets.
 */
using System;
using UnityEngine;

class ResourcesLoader : ResLoaderBase
{

    public ResourcesLoader()
    {
    }

    public override T LoadResources<T>(string path, string ext, AssetBundleSystem.AssetBundleUnloadMode mode = AssetBundleSystem.AssetBundleUnloadMode.Early, bool alwaysKeep = false)
    {
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogError("sync load res by null path");
            return null;
        }

        UnityEngine.Object obj = null;
        if (m_cacheData.TryGetValue(path, out obj))
        {
            return obj as T;
        }

        // A path already loading asynchronously returns null without an error log.
        if (_queryProcessingMap.ContainsKey(path))
        {
            return null;
        }

        // ext and mode are not used here; if the direct path misses, the inner folder is tried, so
        // ui/icon falls back to inner/ui/icon.
        T res = Resources.Load<T>(path);
        if (res == null)
        {
            res = Resources.Load<T>(string.Format("inner/{0}", path));
        }

        if (res != null)
        {
            // Add throws if the same object is already cached under another path.
            m_cacheData.Add(path, res);
            m_ObjToPath.Add(res, path);
            if (alwaysKeep) m_AlwaysKeepData.Add(res);
        }

        return res;
    }

    public override AsyncLoadInfo AsyncLoadResources<T>(string path, string ext, LoadPriority priority,
        AssetBundleSystem.AssetBundleUnloadMode mode = AssetBundleSystem.AssetBundleUnloadMode.Early,
        bool alwaysKeep = false)
    {
        AsyncResourcesLoadInfo loadinfo = null;
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogError("async load res by null path");
            loadinfo = allocLoader();
            loadinfo.m_path = path;
            loadinfo.m_state = LoadState.e_invalid;
            return loadinfo;
        }

        // 缓存中已经存在
        var tRes = GetCache(path);
        // A cache hit gets an info that is already in the e_loaded state and is never queued.
        if (tRes != null)
        {
            loadinfo = allocLoader();
            loadinfo.m_path = path;
            loadinfo.m_state = LoadState.e_loaded;
            loadinfo.m_loadPriority = priority;
            loadinfo.m_alwaysKeep = alwaysKeep;
            loadinfo.m_assetType = typeof(T);
            loadinfo.asset = tRes;
            loadinfo.m_refCount = 1;
            return loadinfo;
        }

        // 正在异步加载的任务
        loadinfo = GetLoadingLoadInfo(path) as AsyncResourcesLoadInfo;
        if (loadinfo != null)
        {
            return loadinfo;
        }

        // new load
        loadinfo = allocLoader();
        loadinfo.m_path = path;
        loadinfo.m_state = LoadState.e_waiting;
        loadinfo.m_loadPriority = priority;
        loadinfo.m_assetType = typeof(T);
        loadinfo.m_refCount = 1;
        loadinfo.m_alwaysKeep = alwaysKeep;
        insertWait(loadinfo);
        _queryProcessingMap.Add(path, loadinfo);
        return loadinfo;
    }

    public override void UnloadResources(UnityEngine.Object obj)
    {
        if (obj == null)
        {
            Debug.LogError("unloadresources by a null obj");
            return;
        }

        if (m_ObjToPath.ContainsKey(obj))
        {
            // Only the cache entries are removed; the asset itself is freed later by
            // Resources.UnloadUnusedAssets if nothing else references it.
            m_cacheData.Remove(m_ObjToPath[obj]);
            m_ObjToPath.Remove(obj);
            m_AlwaysKeepData.Remove(obj);
        }
    }

    private AsyncResourcesLoadInfo allocLoader()
    {
        var res = s_pool.alloc() as AsyncResourcesLoadInfo;
        if (res == null)
        {
            res = new AsyncResourcesLoadInfo();
        }

        return res;
    }

    public override void ReleaseCache()
    {
        // Drops every cache entry whether or not it is in m_AlwaysKeepData, then lets Unity free
        // unreferenced assets.
        m_cacheData.Clear();
        m_ObjToPath.Clear();

        Resources.UnloadUnusedAssets();
    }
}
