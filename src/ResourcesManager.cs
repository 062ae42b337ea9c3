/*
 * Lazily created singleton that fronts one ResLoaderBase, chosen by Init from useABResources, and
 * forwards each load, unload, cache and per-frame call to it. Init must run before any other
 * member, because m_resLoader stays null until then.
 */
using System;
using UnityEngine;

public class ResourcesManager
{
    private ResourcesManager()
    {
        
    }
    private static ResourcesManager _instance = null;
    public static ResourcesManager Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new ResourcesManager();
            }
            return _instance;
        }
    }

    private ResLoaderBase m_resLoader;
    /// <summary>
    /// Read by Init and by SceneLoader_LoadLevel; changing it after Init does not swap the loader
    /// already created.
    /// </summary>
    public bool useABResources;

    public void Init()
    {

        if (useABResources)
        {
            ABResourcesLoader loader = new ABResourcesLoader();
            // The bundle loader comes from CGame, so CGame.Instance must be ready before Init.
            loader.m_abLoader = CGame.Instance.abLoader;
            m_resLoader = loader;
        }
        else
        {
            m_resLoader = new ResourcesLoader();
        }
    }

    public GameObject LoadGameObject(string path, AssetBundleSystem.AssetBundleUnloadMode mode = AssetBundleSystem.AssetBundleUnloadMode.Early, bool alwaysKeep = false)
    {
        // The .prefab extension is appended here; the Resources-based loader ignores it.
        GameObject go= m_resLoader.LoadResources<GameObject>(path, ".prefab", mode, alwaysKeep);
        if (go == null)
        {
            // Only synchronous loads log a failure here; async calls return the load info for the
            // caller to check.
            Debug.LogErrorFormat("LoadResources GameObject Null, path :{0}.prefab", path);
        }
        return go;
    }

    public AsyncLoadInfo AsyncLoadGameObject(string path, LoadPriority priority,
        AssetBundleSystem.AssetBundleUnloadMode mode = AssetBundleSystem.AssetBundleUnloadMode.Early,
        bool alwaysKeep = false)
    {
        // Pair each returned info with one RecycleLoader call so its reference count can reach
        // zero and it can return to the pool.
        return m_resLoader.AsyncLoadResources<GameObject>(path, ".prefab", priority, mode, alwaysKeep);
    }

    public T LoadResource<T>(string path, string ext,
        AssetBundleSystem.AssetBundleUnloadMode mode = AssetBundleSystem.AssetBundleUnloadMode.Early,
        bool alwaysKeep = false) where T : UnityEngine.Object
    {
        T t = m_resLoader.LoadResources<T>(path, ext, mode, alwaysKeep);
        if (t == null)
        {
            Debug.LogErrorFormat("LoadResources {0} Null, path : {1}, ext : {2}", typeof(T).Name, path, ext);
        }
        return t;
    }

    public AsyncLoadInfo AsyncLoadResource<T>(string path, string ext, LoadPriority priority,
        AssetBundleSystem.AssetBundleUnloadMode mode = AssetBundleSystem.AssetBundleUnloadMode.Early,
        bool alwaysKeep = false) where T : UnityEngine.Object
    {
        return m_resLoader.AsyncLoadResources<T>(path, ext, priority, mode, alwaysKeep);
    }

    public void OnUpdate()
    {
        m_resLoader.OnUpdate();
    }

    public void ReleaseCache()
    {
        m_resLoader.ReleaseCache();
    }

    public void RecycleLoader(AsyncLoadInfo l)
    {
        m_resLoader.recycleLoader(l);
    }

    public void UnLoadResource(UnityEngine.Object obj)
    {
        m_resLoader.UnloadResources(obj);
    }

    public UnityEngine.Object GetCache(string path)
    {
        return m_resLoader.GetCache(path);
    }

    /// <summary>
    /// Sets the cap that handleWait uses on how many async loads run at once.
    /// </summary>
    public void SetMaxSyncLoadingCnt(int count)
    {
        m_resLoader.m_maxLoadingCnt = count;
    }

    public int GetMaxSyncLoadingCnt()
    {
        return m_resLoader.m_maxLoadingCnt;
    }

    public string DebugInfo(bool output)
    {
        return m_resLoader.DebugInfo(output);
    }
}
