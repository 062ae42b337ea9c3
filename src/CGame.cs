using System;
using System.Text;
using System.IO;
using UnityEngine;
using AssetBundleSystem;

using FenreVio;
using AnonymousEvent;

public class CGame
{
    private static CGame instance = new CGame();

    // LUA 
    protected LuaClient luaClient = null;

    public AssetBundleLoader abLoader = new AssetBundleLoader(GameEngine.Instance.Ep);

    // ExpansionPackManager
    public ExpansionPackManager ExpansionPackMgr = new ExpansionPackManager();

    // EC ExpansionPackNotify
    public ECExpansionPackNotify ExpansionPackNotify = new ECExpansionPackNotify();

    // ServerManager
    public ServerManager serverMgr = new ServerManager();

    // 匿名事件managmr
    public AnonymousEventManager AnonymousEventManager = new AnonymousEventManager();
    public CGameSession GameSession = new CGameSession();

    private CGame() {}

    public static CGame Instance
    {
        get
        {
            return instance;
        }
    }

    public bool Init()
    {
        if (!InitAFilePacks())
        {
            Debug.Log("Init File Packs Error");
        }
        else
        {
            string local_package_path = GameEngine.Instance.DataMgr.InnerDataFullPath.Replace('\\', '/') + "/package";

            string obb_package_path = String.Empty;
            // android STREAMING_ASSETS should also check .pck files
#if UNITY_ANDROID && !UNITY_EDITOR
            local_package_path = Application.streamingAssetsPath + "/" + GameEngine.Instance.DataMgr.InnerDataPath + "/package";
            if (ObbPathUtility.isObbPathReady)
            {
                obb_package_path = ObbPathUtility.RawObbPath;
            }
#endif
            abLoader.Init(GameEngine.Instance.DataMgr.OuterDataFullPath.Replace('\\', '/') + "/package", local_package_path, obb_package_path);
        }

        ExpansionPackMgr.Init();

        ExpansionPackNotify.Init();

        ResourcesManager.Instance.Init();
        UIResourcesManager.Instance.Init();

        if (serverMgr.Init())
        {
            serverMgr.UpdateServerList();
        }
        else
        {
            Debug.Log(string.Format("Failed to Init Server Mgr"));
        }

        PreLoadRes();
        LoadShaders();
        GameInit();

        return true;
    }

    public bool Tick(float deltaTime)
    {
        GameTick(deltaTime);
        ResourcesManager.Instance.OnUpdate();
        UIResourcesManager.Instance.OnUpdate();
        AsyncObjectQueue.instance.UpdateWaitResources();
        BuildingUpdateMgr.instance.Update();

        return true;
    }

    public bool FixedTick(float deltaTime)
    {
        GameFixedTick(deltaTime);

        return true;
    }

    public bool LateTick(float deltaTime)
    {
        GameLateTick(deltaTime);

        return true;
    }

    public bool Release()
    {
        GameRelease();
        //释放资源
        ExpansionPackNotify.Release();
        ReleaseAFilePacks();

        return true;
    }

    public void GameEventNotice(GAME_EVENT_TYPE eventType, object obj)
    {
    }

    public void GameInit()
    {
        if (!LuaClient.Instance.Init())
        {
            Debug.LogError("LuaClient Init Error!");
        }

        if (!DataPoolMgr.Instance.Init())
        {
            Debug.LogError("DataPoolMgr Init Error!");
        }

        C3DObjectManager.Instance.Init();
    }

    public void GameTick(float deltaTime)
    {
        GameSession.Tick(deltaTime);
        MainPlayerController.Instance.OnUpdate(deltaTime);
        C3DObjectManager.Instance.OnUpdate(deltaTime);
        CUI3DObjectManager.Instance.OnUpdate(deltaTime);
        LuaClient.Instance.Tick();
        // 全局影响器
        AffectorManager.instance.OnUpdate(deltaTime);

        DelayTaskManager.instance.OnUpdate();
    }

    public void GameLateTick(float deltaTime)
    {
        C3DSceneGrid.instance.OnLateupdate();
        MainPlayerController.Instance.OnLateUpdate(deltaTime);
        C3DObjectManager.Instance.OnLateUpdate(deltaTime);
        CUI3DObjectManager.Instance.OnLateUpdate(deltaTime);
        LuaClient.Instance.LateTick();
    }

    public void GameFixedTick(float deltaTime)
    {
        LuaClient.Instance.FixTick();
    }

    public void GameRelease()
    {
        DataPoolMgr.Instance.Release();

        MainPlayerController.Instance.Destory();
        RenderEffectSystem.materialPool.ReleaseCache();
        GameObjectPool.Instance.ReleaseAll();
        // 一定要放在最后
        ResourcesManager.Instance.ReleaseCache();
    }

    // 客户端结束
    public void Exit()
    {
        LuaCallBackHolder.Release();
        ResourcesWaiterHolder.Release();
        LuaClient.Instance.Release();            
        Application.Quit ();
    }

    public void	OnApplicationPause(bool pauseStatus)
    {
        LuaClient.Instance.OnApplicationPause(pauseStatus);
    }

    private void PreLoadRes()
    {
        ResourcesManager.Instance.LoadGameObject("other/PreloadResHolder", AssetBundleUnloadMode.Normal, true);
    }

    private bool ReleaseShaders()
    {
        return true;
    }
    private void LoadShaders()
    {
        ResourcesManager.Instance.LoadGameObject("other/ShadersHolder", AssetBundleUnloadMode.Normal, true);
        try {
            Shader.WarmupAllShaders();
        } catch (Exception) {
            Debug.LogWarning("Failed to warm up all shaders");
        }
    }

    // AFileImage func...
    private bool InitAFilePacks()
    {
        string[,] package_names = new string[,]{ {"configs", "package/configs.pck"} , 
                                                 {"datapool", "package/datapool.pck"},
                                                 {"gfx", "package/gfx.pck"}          , 
                                                 {"models", "package/models.pck"}    , 
                                                 {"audio", "package/audio.pck"}      , 
                                                 {"other", "package/other.pck"}      , 
                                                 {"shader", "package/shader.pck"}    , 
                                                 {"lua", "package/lua.pck"}          , 
                                                 {"ui", "package/ui.pck"}            , 
                                                 {"scene", "package/scene.pck"}        };

        AFileWrapper.exp_af_SetAlgorithmID(161);
        AFileWrapper.exp_af_SetUnity3dLZMA(false);
        AFileWrapper.exp_af_SetBaseDir(GameEngine.Instance.DataMgr.OuterDataFullPath);
        AFileWrapper.exp_af_SetBackupBaseDir(GameEngine.Instance.DataMgr.InnerDataFullPath);
        AFileWrapper.exp_af_SetKeepFullPath(false);


        int artWaresLength = package_names.GetLength(0);
        for (int i = 0; i < artWaresLength; i++)
        {
            AString packageName = new AString(package_names[i, 1], true);
            AString packageIndicator = new AString(package_names[i, 0], true);

            if (!AFileWrapper.exp_af_OpenFilePackage(packageName.AnsiStr, packageName.Length, packageIndicator.AnsiStr, packageIndicator.Length))
            {
                Debug.Log( String.Format("Failed to Open Package:{0}", packageName));
                // 打补丁无法启动的bug
                if (!GameEngine.Instance.DataMgr.UnpackedDataOk)
                {
                    Debug.LogError(String.Format("Failed to open: {0}", packageName));
                    // 删除game_ver.sw；防止在模拟器和真机切换过程中失败；模拟器的data目录下存在该文件；拷贝了一次datapool
                    string game_ver_sw_path = Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath, "patcher/config/game_ver.sw");
                    if (File.Exists(game_ver_sw_path))
                    {
                        File.Delete(game_ver_sw_path);
                    }
                    return false;
                }
            }

            if (!AFileWrapper.exp_af_OpenBackupFilePackage(packageName.AnsiStr, packageName.Length, packageIndicator.AnsiStr, packageIndicator.Length))
            {
                Debug.Log(String.Format("Failed to Open Backup Package:{0}", packageName));
            }
        }

        CGamePathFinder.InitMapDataPool();

        return true;
    }

    // AFileImage func...
    private void ReleaseAFilePacks()
    {
        CGamePathFinder.Release();
        AFileWrapper.exp_af_CloseAllFilePackages();
    }

    // load separate file in outer data
    public byte[] LoadSepFile(string file)
    {
        string filePath = Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath, file);
        byte[] bytes;

        if (File.Exists(filePath))
        {
            bytes = File.ReadAllBytes(filePath);
        }
        else
            bytes = new byte[0];

        return bytes;
    }

    public void WriteSepFile(string file, string str)
    {
        string filePath = Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath, file);
        FileStream file_stream = null;

        try
        {
            file_stream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
        } catch (Exception)
        {
        }

        if (file_stream != null)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
            file_stream.Write(bytes, 0, bytes.Length);
            file_stream.Close();
        }
    }
}
