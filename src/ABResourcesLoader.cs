/*
 * Loads Unity assets from asset bundles through an AssetBundleLoader, turning a short resource
 * path plus extension into a full bundle asset path under assets/resources. Synchronous loads go
 * straight to the bundle loader. Async loads are queued as pooled ASyncABResourcesLoadInfo
 * objects; the base class's OnUpdate drives them and hands the results back through addToCache.
 * Each cached object is recorded in the base cache, the base reverse map and a reverse map to its
 * full path. UnloadResources and ReleaseCache use those maps to drop the entries and return the
 * object to the bundle loader.
 */
using System;
using UnityEngine;
using AssetBundleSystem;
using System.Collections.Generic;

class ABResourcesLoader : ResLoaderBase
{
    /// <summary>
    /// Must be set before any load; ResourcesManager.Init assigns it from CGame.
    /// </summary>
    public AssetBundleLoader m_abLoader;

    /// <summary>
    /// 同步加载的资源路径
    /// </summary>
    private HashSet<string> m_syncPath = new HashSet<string>();

    /// <summary>
    /// 对象到实际加载路径的反查表
    /// </summary>
    private Dictionary<UnityEngine.Object, string> m_objToRealpath=new Dictionary<UnityEngine.Object, string>();

    public ABResourcesLoader()
    {
    }

    #region ResLoader API

    public override T LoadResources<T>(string path, string ext, 
        AssetBundleUnloadMode mode = AssetBundleUnloadMode.Early, bool alwaysKeep = false)
    {
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogError("sync load res by null path");
            return null;
        }

        UnityEngine.Object obj = null;
        // A cache hit returns the object cast to T, so a cached object of another type yields
        // null.
        if (m_cacheData.TryGetValue(path, out obj))
        {
            return obj as T;
        }

        // A path already queued or loading asynchronously is refused here rather than loaded a
        // second time.
        if (_queryProcessingMap.ContainsKey(path))
        {
            Debug.LogError(string.Format("{0} is async loading",path));
            return null;
        }

        // For example, path ui/icon with ext .prefab becomes assets/resources/ui/icon.prefab.
        string realpath = string.Format("assets/resources/{0}{1}",path,ext);

        var asset = m_abLoader.LoadAssetObject<T>(realpath, mode);
        T res = asset.obj as T;

        if (res != null)
        {
            addObjToCache(res, path, realpath, alwaysKeep);
        }

        return res;
    }

    public override AsyncLoadInfo AsyncLoadResources<T>(string path, string ext, LoadPriority priority,
        AssetBundleSystem.AssetBundleUnloadMode mode = AssetBundleSystem.AssetBundleUnloadMode.Early,
        bool alwaysKeep = false)
    {
        ASyncABResourcesLoadInfo loadinfo = null;

        if (string.IsNullOrEmpty(path))
        {
            Debug.LogError("async load res by null path");
            loadinfo = allocLoader();
            loadinfo.m_state = LoadState.e_invalid;
            return loadinfo;
        }

        string realpath = string.Format("assets/resources/{0}{1}", path, ext);

        // 缓存中已经存在
        var tRes = GetCache(path);
        // A cache hit still gets a fresh load info, already in the e_loaded state and never
        // queued, so callers handle both cases through the same kind of object.
        if (tRes != null)
        {
            loadinfo = allocLoader();
            loadinfo.m_path = path;
            loadinfo.m_realPath = realpath;
            loadinfo.m_state = LoadState.e_loaded;
            loadinfo.m_loadPriority = priority;
            loadinfo.m_alwaysKeep = alwaysKeep;
            loadinfo.m_assetType = typeof(T);
            loadinfo.asset = tRes;
            loadinfo.loader = m_abLoader;
            loadinfo.m_refCount = 1;
            loadinfo.abUnloadMode = mode;
            return loadinfo;
        }

        // 正在异步加载的任务
        loadinfo = GetLoadingLoadInfo(path) as ASyncABResourcesLoadInfo;
        // An in-flight load is shared, and GetLoadingLoadInfo has already raised its reference
        // count for this caller.
        if (loadinfo != null)
        {
            return loadinfo;
        }

        // new load
        loadinfo = allocLoader();
        loadinfo.m_path = path;
        loadinfo.m_realPath = realpath;
        loadinfo.m_state = LoadState.e_waiting;
        loadinfo.m_loadPriority = priority;
        loadinfo.m_alwaysKeep = alwaysKeep;
        loadinfo.loader = m_abLoader;
        loadinfo.m_assetType = typeof(T);
        loadinfo.m_refCount = 1;
        loadinfo.abUnloadMode = mode;
        insertWait(loadinfo);
        // Registering the path makes later async calls join this load and makes sync loads of the
        // same path refuse.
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
            string path = m_ObjToPath[obj];
            m_cacheData.Remove(path);
            m_ObjToPath.Remove(obj);
            m_AlwaysKeepData.Remove(obj);

            // Both reverse maps are filled together by addObjToCache, so an object found in
            // m_ObjToPath is expected to have a full path here too.
            string realPath = m_objToRealpath[obj];
            m_objToRealpath.Remove(obj);

            // addObjToCache puts every cached full path into m_syncPath, so the synchronous unload
            // is chosen whenever the path is still present there.
            if (m_syncPath.Remove(realPath))
            {
                m_abLoader.UnloadAssetObject(realPath, obj);
            }
            else
            {
                m_abLoader.UnloadAssetObjectAsync(realPath, obj);
            }
        }
    }

    private ASyncABResourcesLoadInfo allocLoader()
    {
        var res = s_pool.alloc() as ASyncABResourcesLoadInfo;
        if (res == null)
        {
            res = new ASyncABResourcesLoadInfo();
        }

        return res;
    }

    public override void ReleaseCache()
    {
        List<string> tmp = new List<string>();
        // Keys are collected in tmp and removed after the loop because a dictionary cannot be
        // changed while it is being enumerated; objects in m_AlwaysKeepData stay cached.
        var itr = m_cacheData.GetEnumerator();
        while (itr.MoveNext())
        {
            UnityEngine.Object obj = itr.Current.Value;
            if (m_AlwaysKeepData.Contains(obj)) continue;
            string k = itr.Current.Key;
            tmp.Add(k);

            // 清理缓存和资源
            string realPath = m_objToRealpath[obj];
            m_ObjToPath.Remove(obj);
            m_objToRealpath.Remove(obj);

            if (m_syncPath.Remove(realPath))
            {
                m_abLoader.UnloadAssetObject(realPath, obj);
            }
            else
            {
                m_abLoader.UnloadAssetObjectAsync(realPath, obj);     
            }
        }

        foreach (var key in tmp)
        {
            m_cacheData.Remove(key);
        }
        tmp.Clear();

        // Runs after the bundle objects are released, so Unity can free assets that nothing
        // references any more.
        Resources.UnloadUnusedAssets();
    }

    #endregion

    protected override void addToCache(AsyncLoadInfo loadinfo)
    {
        var oinfo = loadinfo as ASyncABResourcesLoadInfo;
        addObjToCache(oinfo.asset, oinfo.m_path, oinfo.m_realPath, oinfo.m_alwaysKeep);
    }

    private void addObjToCache(UnityEngine.Object obj, string lowPath, string realPath, bool alwaysKeep)
    {
        try
        {
            // Dictionary.Add throws on a duplicate path or object; the catch logs it with the
            // path, and any adds made before the failing one stay in place.
            m_cacheData.Add(lowPath, obj);
            m_ObjToPath.Add(obj, lowPath);
            m_objToRealpath.Add(obj, realPath);

            m_syncPath.Add(realPath);

            if (alwaysKeep) m_AlwaysKeepData.Add(obj);
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("{0} {1}", e.Message, lowPath));
        }
    }
}
