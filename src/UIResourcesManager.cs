using System;
using UnityEngine;
using AssetBundleSystem;

public class UIResourcesManager
{
    /// <summary>
    /// Stays null until Init runs, and every method below dereferences it, so Init must be called
    /// before any load, update or cache call.
    /// </summary>
    private ResLoaderBase m_resLoader;
	/// <summary>
	/// Read only inside Init, so changing it afterwards has no effect until Init is called again.
	/// </summary>
	public bool useABResources = false;

    static UIResourcesManager _instance = null;

    UIResourcesManager() { }

    /// <summary>
    /// Creates the single instance lazily on first access; the private constructor makes this
    /// getter the only way to obtain one.
    /// </summary>
    public static UIResourcesManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIResourcesManager();
            }
            return _instance;
        }
    }

    public void Init() 
    {
		if (useABResources) 
		{
			ABResourcesLoader loader = new ABResourcesLoader ();
			// The asset-bundle loader reuses the game's shared abLoader rather than creating its
			// own.
			loader.m_abLoader = CGame.Instance.abLoader;
			m_resLoader = loader;
		} 
		else 
		{
			m_resLoader = new ResourcesLoader ();
			// This loading-count limit of 10 is set only on the Resources-folder path; the
			// asset-bundle loader keeps its own default.
			m_resLoader.m_maxLoadingCnt = 10;
		}
		
    }
    
    public GameObject LoadUIGameObject(string path)
    {
        // The public UI loads use AssetBundleUnloadMode.Normal, while the private generic helpers
        // below pass Early.
        return m_resLoader.LoadResources<GameObject>(path, ".prefab", AssetBundleUnloadMode.Normal, false);
    }

    public Texture LoadUITexture(string path)
    {
        return m_resLoader.LoadResources<Texture>(path, ".png", AssetBundleUnloadMode.Normal, false);
    }

    public AsyncLoadInfo AsyncUILoadGameObject(string path, LoadPriority priority)
    {
        return m_resLoader.AsyncLoadResources<GameObject>(path, ".prefab", priority, AssetBundleUnloadMode.Normal, false);
    }

    T LoadResource<T>(string path, string ext) where T: UnityEngine.Object
    {
        return m_resLoader.LoadResources<T>(path, ext, AssetBundleUnloadMode.Early, false);
    }

    AsyncLoadInfo AsyncLoadResource<T>(string path, string ext, LoadPriority priority) where T : UnityEngine.Object
    {
        return m_resLoader.AsyncLoadResources<T>(path, ext, priority, AssetBundleUnloadMode.Early, false);
    }

    public void OnUpdate()
    {
        m_resLoader.OnUpdate();
    }

    public void ReleaseCache() 
    {
        m_resLoader.ReleaseCache();
    }

    /// <summary>
    /// Returns a finished AsyncLoadInfo to the underlying loader.
    /// </summary>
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

}
