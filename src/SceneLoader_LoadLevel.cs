/*
 * Loads a Unity scene either synchronously or through a coroutine started on
 * GameEngine.Instance.Ep, taking an asset-bundle path when ResourcesManager uses bundles. Async
 * loads hold activation at 0.9 progress, mark the state loaded and invoke the completion callback.
 * They then wait until AllowSceneActive lets the scene finish. Only after that are the scene light
 * and quality applied and, if asked, meshes under artroot statically batched. Only one load runs
 * at a time: calls made while the state is e_loading are ignored.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;


public class SceneLoader_LoadLevel
{
    AsyncOperation m_op;
    public string m_sceneName;
    public LoadSceneCompleted m_cb;

    private Light mSceneLight;                           // 场景灯

    private LoadState _state = LoadState.e_invalid;

    public LoadState state
    {
        get { return _state; }
        set { _state = value; }
    }

    /// <summary>
    /// Clears per-load data but keeps m_sceneName; each load calls this first.
    /// </summary>
    public void reset()
    {
        _state = LoadState.e_invalid;
        m_op = null;
        m_cb = null;
        mSceneLight = null;
    }

    public bool LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
        // Returns false only when an async load is still in progress.
        if (LoadState.e_loading == _state)
        {
            return false;
        }
        reset();

        _state = LoadState.e_loading;
        m_sceneName = sceneName;
        SceneManager.LoadScene(sceneName, mode);
        _state = LoadState.e_loaded;
        return true;
    }

    /// <summary>
    ///  异步加载场景
    /// </summary>
    /// <param name="sceneName">场景名</param>
    /// <param name="isCombine">是否进行合并</param>
    /// <param name="maxVertexNum">合并的时候 顶点数量</param>
    /// <param name="mode">加载场景选项</param>
    public void AsyncLoadScene(string sceneName, bool isCombine, int maxVertexNum, LoadSceneCompleted cb, LoadSceneMode mode = LoadSceneMode.Single)
    {
        if (LoadState.e_loading == _state)
        {
            // A call made during another load is dropped without invoking cb.
            return;
        }

        reset();

        _state = LoadState.e_loading;
        m_cb = cb;

        if (ResourcesManager.Instance.useABResources)
        {
            GameEngine.Instance.Ep.StartCoroutine(LoadSceneAsyncFromAB(sceneName, isCombine, maxVertexNum, mode, this));
        }
        else
        {
            GameEngine.Instance.Ep.StartCoroutine(LoadSceneAsync(sceneName, isCombine, maxVertexNum, mode, this));
        }
    }

    IEnumerator LoadSceneAsync(string sceneName, bool isCombine, int maxVertexNum, LoadSceneMode mode, SceneLoader_LoadLevel sl)
    {
        sl.m_op = SceneManager.LoadSceneAsync(sceneName, mode);
        // With activation held back, progress stops at 0.9, so this loop ends when loading is done
        // but before the scene activates.
        sl.m_op.allowSceneActivation = false;
        while (sl.m_op.progress < 0.9f)
        {
            yield return null;
        }

        // The callback runs while the scene is still held, and isDone stays false until
        // AllowSceneActive is called.
        sl._state = LoadState.e_loaded;
        if(sl.m_cb != null)
        {
            sl.m_cb();
        }
        while (!sl.m_op.isDone)
        {
            yield return null;
        }


#region 后续处理
        PostLoadRes();
        if (isCombine)
        {
            Combine(maxVertexNum);
        }
#endregion
    }

    IEnumerator LoadSceneAsyncFromAB(string sceneName, bool isCombine, int maxVertexNum, LoadSceneMode mode, SceneLoader_LoadLevel sl)
    {
        string realPath = string.Format("assets/art/Scene/map/{0}.unity",sceneName);

        // The scene's bundle has to finish loading before SceneManager can find the scene by name.
        var r = CGame.Instance.abLoader.LoadSceneAssetBundleAsync(realPath);
        while (!r.isDone)
        {
            yield return null;
        }

        sl.m_op = SceneManager.LoadSceneAsync(sceneName, mode);
        sl.m_op.allowSceneActivation = false;
        while (sl.m_op.progress < 0.9f)
        {
            yield return null;
        }

        // The bundle is released once the scene has reached 0.9 and before activation.
        CGame.Instance.abLoader.UnloadSceneAssetBundleAsync(realPath);

        sl._state = LoadState.e_loaded;
        if (sl.m_cb != null)
        {
            sl.m_cb();
        }
        while (!sl.m_op.isDone)
        {
            yield return null;
        }


        #region 后续处理
        PostLoadRes();
        if (isCombine)
        {
            Combine(maxVertexNum);
        }
        #endregion
    }

    public void SetSceneQuality(int qualityLv)
    {
        if (mSceneLight == null)
            return;

        // Level 0 turns the light off, 1 turns it on without shadows, and 2 turns it on with hard
        // shadows; any other level leaves it unchanged.
        if (0 == qualityLv)
        {
            mSceneLight.enabled = false;
        }
        else if (1 == qualityLv)
        {
            mSceneLight.enabled = true;
            mSceneLight.shadows = LightShadows.None;
        }
        else if (2 == qualityLv)
        {
            mSceneLight.enabled = true;
            mSceneLight.shadows = LightShadows.Hard;
        }
    }

    public void PostLoadRes()
    {
        // Without a tagged light nothing is stored, so SetSceneQuality stays a no-op.
        GameObject goSceneLight = GameObject.FindGameObjectWithTag("DirectionalLight");
        if (goSceneLight == null)
            return;
        mSceneLight = goSceneLight.GetComponent<Light>();
        SetSceneQuality((int)GameSceneManager.instance.Qualitylv);
    }

    /// <summary>
    /// 合并有相同材质的物体 减少drawcall
    /// </summary>
    /// <param name="maxVertexNum">最大顶点数 如果顶点数大于这个数字 则不进行合并</param>
    private void Combine(int maxVertexNum)
    {
        //只是施加在artroot节点下的物体
        GameObject artRoot = GameObject.Find("artroot");
        if (artRoot == null)
            return;

        // Collects active scene objects and keeps those under artroot (IsChildOf also matches
        // artroot itself) that have exactly one shared material and a mesh of at most maxVertexNum
        // vertices; with 500, for example, a 600-vertex mesh is skipped.
        GameObject[] gos = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));

        if (gos == null || gos.Length < 1)
            return;

        Transform parentTrans = artRoot.transform;

        System.Collections.Generic.List<GameObject> lst = new System.Collections.Generic.List<GameObject>();
        for (int i = 0; i < gos.Length; i++)
        {
            GameObject item = gos[i];
            //跳过空的或者没有挂载在“artroot”下的物体 然后跳过tag是“NoCombine”的物体
            if (item == null || !item.transform.IsChildOf(parentTrans) || item.tag == "NoCombine")
                continue;

            MeshRenderer mr = item.GetComponent<MeshRenderer>();
            //跳过没有挂meshrender或者材质等于空或者材质数大于1的物体
            if (mr == null || mr.sharedMaterial == null || mr.sharedMaterials == null || mr.sharedMaterials.Length != 1)
                continue;

            MeshFilter mf = item.GetComponent<MeshFilter>();
            // Objects with no MeshFilter or no mesh skip the vertex check and are still kept.
            if (mf != null)
            {
                Mesh mh = mf.sharedMesh;
                if (mh != null)
                {
                    if (mh.vertexCount > maxVertexNum)
                        continue;
                }
            }

            lst.Add(item);
        }
        if (lst.Count < 1)
            return;

        gos = lst.ToArray();
        // artRoot becomes the static batch root for the kept objects.
        StaticBatchingUtility.Combine(gos, artRoot);
    }

    // 允许场景激活(对应AsyncLoadScene的allowSceneActivation = false)
    public void AllowSceneActive()
    {
        // m_op exists only after an async load has started; setting this lets the held scene
        // activate, so the coroutine reaches its post-processing.
        m_op.allowSceneActivation = true;
    }

    public delegate void LoadSceneCompleted();

}
