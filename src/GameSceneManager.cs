using FenreVio;
using LuaInterface;

/// <summary>
/// Loads the game's scenes for Lua (Util.LoadScene, SetSceneQuality, ClearScene) through its
/// SceneLoader_LoadLevel. A scene is named by its map id: once "900" has loaded, the path finder
/// holds map 900 and the scene grid covers that map's size.
/// </summary>
public class GameSceneManager : Singleton<GameSceneManager>
{
    private SceneLoader_LoadLevel m_loader;
    private string m_sceneName;
    private LuaFunction m_cb;

    /// <summary>The scene light's level: low is off, middle without shadows, high with hard shadows.</summary>
    public QualityLevel Qualitylv = QualityLevel.high;

    public void Init()
    {
        m_loader = new SceneLoader_LoadLevel();
        UnityEngine.Debug.Log("GameSceneManager ready");
    }

    /// <summary>
    /// Loads asynchronously; e_LoadScene is dispatched now, e_LoadSceneFinished and then cb once the
    /// scene's data is in and it is let to activate. A call while a scene is loading is ignored.
    /// </summary>
    public void LoadScene(string name, bool isCombine, int maxVertexNum, LuaFunction cb)
    {
        if (m_loader.state == LoadState.e_loading)
            return;
        m_sceneName = name;
        m_cb = cb;
        GlobalEventDispatcher.Instance.dispatchEvent(GlobalEvents.e_LoadScene);
        m_loader.AsyncLoadScene(name, isCombine, maxVertexNum, OnSceneLoaded);
    }

    private void OnSceneLoaded()
    {
        int mapId;
        if (int.TryParse(m_sceneName, out mapId) && CGamePathFinder.LoadMapData(mapId))
        {
            C3DSceneGrid.instance.OnSceneLoaded(CGamePathFinder.GetMapWidth(), CGamePathFinder.GetMapHeight());
        }
        m_loader.AllowSceneActive();
        GlobalEventDispatcher.Instance.dispatchEvent(GlobalEvents.e_LoadSceneFinished);

        LuaFunction cb = m_cb;
        m_cb = null;
        if (cb != null)
        {
            cb.Call();
            cb.Dispose();
        }
    }

    public void SetSceneQuality(int lv)
    {
        Qualitylv = (QualityLevel)lv;
        m_loader.SetSceneQuality(lv);
    }

    /// <summary>Empties the scene grid; the next scene's load fills it again.</summary>
    public void ClearScene()
    {
        C3DSceneGrid.instance.Clear();
        m_sceneName = null;
    }
}
