/*
 * Loads a minimap icon prefab asynchronously for an entity and gives a pooled copy of it to that
 * entity's minimap. Init checks the entity and its GameObject, stores it with the type, resolves
 * the prefab path and queues a low-priority load, leaving state at e_loading. On success
 * updateForItem finishes the setup and on failure updateForBadResource logs the error; both
 * recycle the loader.
 */
using UnityEngine;
using AssetBundleSystem;
using FenreVio;

public class C3DMiniMapHolder : IAsyncObject
{
    public GameObject icon = null;

    FenreVio.Entity parent = null;
    int type;

    public LoadState state = LoadState.e_invalid;

    public C3DMiniMapHolder()
    {
    }

    protected override void updateForItem(AsyncLoadInfo loadInfo)
    {
        icon = loadInfo.asset as GameObject;
        state = LoadState.e_loaded;
        // The pooled copy and the stored type are assigned before InstantialIcon runs.
        parent.m_miniMap.m_miniMapIcon = GameObjectPool.Instance.Instantiate(icon);
        parent.m_miniMap.m_miniMapIcon.layer = 12;
        parent.m_miniMap.m_miniMapType = type;
        parent.m_miniMap.InstantialIcon();
        ResourcesManager.Instance.RecycleLoader(loadInfo);
    }

    protected override void updateForBadResource(AsyncLoadInfo loadInfo)
    {
        Debug.LogError(string.Format("load minimapIcon {0} failed !", loadInfo.m_path));
        ResourcesManager.Instance.RecycleLoader(loadInfo);
        state = LoadState.e_invalid;
    }


    // 开始初始化对象,返回对象有效性
    public bool Init(FenreVio.Entity e, int mini)
    {
        if(e == null)
        {
            return false;
        }

        if(e.gameObject == null)
        {
            return false;
        }

        parent = e;
        type = mini;

        string iconPath = CObjMiniMapManager.GetPrefabPath(mini);

        // An empty path returns false without starting any load.
        if (iconPath == string.Empty)
        {
            return false;
        }

        AsyncLoadInfo ai = ResourcesManager.Instance.AsyncLoadGameObject(
                                                                                    iconPath, 
                                                                                    LoadPriority.eLow, 
                                                                                    AssetBundleSystem.AssetBundleUnloadMode.Early,
                                                                                    false);

        // 放入等待处理队列
        this.WaitforResource(AsyncObjectQueue.instance, ai);
        state = LoadState.e_loading;
        return true;
    }


    public void reset()
    {
        // Pending waits are cancelled before parent is cleared, because updateForItem reads
        // parent.
        this.CancelAllWaitResources();

        icon = null;
        state = LoadState.e_invalid;
        parent = null;
        type = -1;
    }
}
