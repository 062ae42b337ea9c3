/*
 * Shared base for resource loaders: a path-to-object cache with its reverse map, plus an async
 * pipeline. Queued load infos wait in _waitToLoad ordered by priority. They move to _loadingList
 * while fewer than m_maxLoadingCnt are running. When they finish they leave _queryProcessingMap
 * and, if loaded, are cached through addToCache. Reference counts let callers share one in-flight
 * load, and once a count reaches zero the info goes back to s_pool at the end of OnUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
abstract class ResLoaderBase
{

    protected Dictionary<string, UnityEngine.Object> m_cacheData = new Dictionary<string, UnityEngine.Object>();
    protected Dictionary<UnityEngine.Object, string> m_ObjToPath = new Dictionary<UnityEngine.Object, string>();

    protected List<AsyncLoadInfo> _waitToLoad = new List<AsyncLoadInfo>();
    /// <summary>
    /// Maps a path to its waiting or loading info; the path stays here from queueing until the load
    /// finishes, fails or is dropped.
    /// </summary>
    protected Dictionary<string, AsyncLoadInfo> _queryProcessingMap = new Dictionary<string, AsyncLoadInfo>();
    protected LinkedList<AsyncLoadInfo> _loadingList = new LinkedList<AsyncLoadInfo>();
    protected HashSet<AsyncLoadInfo> _toRecycle = new HashSet<AsyncLoadInfo>();

    protected HashSet<UnityEngine.Object> m_AlwaysKeepData = new HashSet<UnityEngine.Object>();

    protected StackObjPool s_pool = new StackObjPool(100);

    public int m_maxLoadingCnt = 30;

    #region ResourceBase API
    public abstract T LoadResources<T>(string path, string ext, AssetBundleSystem.AssetBundleUnloadMode mode = AssetBundleSystem.AssetBundleUnloadMode.Early, bool alwaysKeep = false) where T : UnityEngine.Object;
    public abstract AsyncLoadInfo AsyncLoadResources<T>(string path, string ext, LoadPriority priority, AssetBundleSystem.AssetBundleUnloadMode mode = AssetBundleSystem.AssetBundleUnloadMode.Early, bool alwaysKeep = false) where T : UnityEngine.Object;
    public abstract void UnloadResources(UnityEngine.Object obj);
    public abstract void ReleaseCache();

    /// <summary>
    /// Called each frame; pool returns happen last, so infos finished this frame are recycled only
    /// after both passes are done.
    /// </summary>
    public void OnUpdate()
    {
        handleWait();

        traversalLoaders();

        var itr = _toRecycle.GetEnumerator();
        while (itr.MoveNext())
        {
            s_pool.recycle(itr.Current);
        }
        _toRecycle.Clear();
    }

    public void recycleLoader(AsyncLoadInfo loader)
    {
        // Each holder of the info releases it once; the last release sets the recycle flag.
        if ((--loader.m_refCount) == 0)
        {
            loader.recycleFlag = true;
            // 如果正在异步加载，则自动回收会在加载好后进行
            if (loader.m_path == null || !_queryProcessingMap.ContainsKey(loader.m_path))
            {
                _toRecycle.Add(loader);
            }
        }
    }

    protected void insertWait(AsyncLoadInfo loader)
    {
        int index = 0;
        var itr = _waitToLoad.GetEnumerator();
        while (itr.MoveNext())
        {
            var li = itr.Current;
            // Keeps the queue sorted with higher priority first, and a new entry goes after all
            // entries of equal or higher priority; for example, inserting priority 2 into
            // [3,2,2,1] puts it at index 3.
            if (li.m_loadPriority < loader.m_loadPriority)
            {
                break;
            }
            index++;
        }
        _waitToLoad.Insert(index, loader);
    }

    private void handleWait()
    {
        if (_waitToLoad.Count == 0)
        {
            return;
        }
        // With the default cap of 30 and 28 loads running, at most 2 waiting infos start this
        // frame.
        while (m_maxLoadingCnt - _loadingList.Count > 0 && _waitToLoad.Count > 0)
        {
            var loader = _waitToLoad[0];
            _waitToLoad.RemoveAt(0);
            // An info released while still waiting is dropped without loading.
            if (loader.recycleFlag)
            {
                // 因为不会调用到OnUpdate，只能在这里清理
                _queryProcessingMap.Remove(loader.m_path);
                _toRecycle.Add(loader);
            }
            else if (loader.DoLoad())
            {
                _loadingList.AddLast(loader);
            }
            else
            {
                _queryProcessingMap.Remove(loader.m_path);
                Debug.LogError(string.Format("load asset failed ! path : {0}", loader.m_path));
            }
        }
    }

    private void traversalLoaders()
    {
        var node = _loadingList.First;
        LinkedListNode<AsyncLoadInfo> nextNode = null;
        while (node != null)
        {
            var info = node.Value;
            if (info.OnUpdate())
            {
                _loadingList.Remove(node);
                // nextNode is never assigned, so after each removal the walk restarts at the first
                // node.
                if (nextNode == null)
                {
                    node = _loadingList.First;
                }
                else
                {
                    node = nextNode.Next;
                }

                _queryProcessingMap.Remove(info.m_path);

                if (info.m_state == LoadState.e_loaded)
                {
                    addToCache(info);
                }

                if (info.recycleFlag)
                {
                    _toRecycle.Add(info);
                }
            }
            else
            {
                node = node.Next;
            }
        }
    }

    #endregion

    #region helper
    public UnityEngine.Object GetCache(string path)
    {
        UnityEngine.Object res = null;
        if (m_cacheData.TryGetValue(path, out res))
        {
            return res;
        }

        return null;
    }
    #endregion

    protected AsyncLoadInfo GetLoadingLoadInfo(string path)
    {
        AsyncLoadInfo info = null;
        if (_queryProcessingMap.TryGetValue(path, out info))
        {
            // Joining a load cancels any pending recycle and counts the new holder.
            info.recycleFlag = false;
            ++info.m_refCount;
            return info;
        }

        return null;
    }

    protected virtual void addToCache(AsyncLoadInfo loadinfo)
    {
        // Dictionary.Add throws if the path or the object is already cached.
        m_cacheData.Add(loadinfo.m_path, loadinfo.asset);
        m_ObjToPath.Add(loadinfo.asset, loadinfo.m_path);
        if (loadinfo.m_alwaysKeep)
        {
            m_AlwaysKeepData.Add(loadinfo.asset);
        }
    }

    public virtual string DebugInfo(bool output)
    {
        string info = "ResourcesCache";

        var dataItr = m_cacheData.GetEnumerator();
        while (dataItr.MoveNext())
        {
            info = string.Format("{0}\n\tpath: {1}", info, dataItr.Current.Key);
        }

        if (output) Debug.Log(info);

        return info;
    }
}
