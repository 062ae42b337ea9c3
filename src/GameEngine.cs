/*
 * Holds the game's subsystems as one static instance and drives them. Init starts them in a fixed
 * order: timers, video, audio, effects, command line, paths and network. The Begin/End tick hooks
 * pass each frame's time on to input, timers, network and inter-thread messaging. EndLateTick
 * updates the cameras, then effect players, then the late timer tick. CreateMainCamera builds both
 * cameras from resources.
 */
using LuaInterface;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenreVio;
using FenreVio.AnimTimer;

public class GameEngine
{
	/// <summary>
	/// Created when the class is first used; its field initializers touch NetwokManager, GfxManager
	/// and AnimSetMgr at that point.
	/// </summary>
	public static GameEngine Instance = new GameEngine();

	public NetwokManager Network = NetwokManager.Instance;
	public FenreVio.CMainCamera mainCamera;
	public FenreVio.CMiniMapCamera miniMapCamera;
	public FenreVio.GfxManager GfxMgr = FenreVio.GfxManager.Instance;
	public CDataManager DataMgr = new CDataManager();
	public CCommandLine CmdLine = new CCommandLine();
	public CITC Itc = new CITC();
	public AudioManager AudioMgr;
	public AnimSetMgr Anim_SetMgr = AnimSetMgr.Instance;

	public MonoBehaviour Ep;
	public VideoManager VideoMgr;

	/// <summary>
	/// An iterator, so none of this runs until the caller enumerates the result.
	/// </summary>
	public IEnumerable Init(MonoBehaviour mbEp)
	{
		Ep = mbEp;
		ANativeRuntime.Init();

		Singleton<C3DSceneGrid>.instance.ActiveRadius = GameEntry.Instance.AOIActiveRadius;
		//初始化计时器System管理系统
		CGameTimerManager.Init();
		//初始化播视频系统
		VideoManager.Init();
		AudioManager.Instance.Setup();
		//示例化我们特效的播放系统.
		FenreVio.GfxManager.Instance.Setup();

		//设置命令行系统
		CmdLine.Init();

		//初始化各种路径
		DataMgr.InitPaths();

		//初始化网络模块
		Network.Init();
		yield break;
	}

	public void CreateMainCamera()
	{
		// Returns only when both cameras exist; if only one exists, both are instantiated again.
		if (mainCamera != null && miniMapCamera!=null)
		{
			return;
		}
		GameObject objCameraCrl = GameObject.Instantiate(ResourcesManager.Instance.LoadGameObject("other/MainCamera", AssetBundleSystem.AssetBundleUnloadMode.Early,false)) as GameObject;
		// Keeps the camera object alive across scene loads.
		GameObject.DontDestroyOnLoad(objCameraCrl);

		mainCamera = objCameraCrl.GetComponent<CMainCamera>();
		mainCamera.Init();

		GameObject objMiniMapCameraCrl = GameObject.Instantiate(ResourcesManager.Instance.LoadGameObject("other/MiniMapCamera", AssetBundleSystem.AssetBundleUnloadMode.Early,false)) as GameObject;
		GameObject.DontDestroyOnLoad(objMiniMapCameraCrl);
		miniMapCamera = objMiniMapCameraCrl.GetComponent<CMiniMapCamera>();
		miniMapCamera.Init();
	}

	public void Release()
	{
		// Only the network is shut down here; the other subsystems are left as they are.
		NetwokManager.Instance.Close();
		NetwokManager.Instance.DeInit();
	}

	public void BeginTick(float fDeltaTime)
	{
		Inputer.Instance.OnUpdate(); //更新输入模块
		CGameTimerManager.Instance.Tick(fDeltaTime);
		Network.Tick(fDeltaTime);
	}

	public void EndTick(float fDeltaTime)
	{
		Itc.Tick(fDeltaTime);
	}

	public void BeginLateTick(float fDeltaTime)
	{
	}

	public void EndLateTick(float fDeltaTime)
	{
		// Cameras are updated before GfxMgr, so effects that follow a target are placed after the
		// cameras have moved in the same frame.
		if (mainCamera != null)
		{
			mainCamera.OnLateUpdate(fDeltaTime);
		}
		if (miniMapCamera!=null)
		{
			miniMapCamera.OnLateUpdate(fDeltaTime);
		}
		GfxMgr.OnLateUpdate(fDeltaTime);
		FenreVio.AnimTimer.CGameTimerManager.Instance.LateTick(fDeltaTime);
	}

	public void BeginRender()
	{

	}

	public void EndRender()
	{

	}

	public void OnApplicationPause(bool bPause)
	{
	}

	void InitUtilities()
	{

	}
}
