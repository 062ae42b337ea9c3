using System;
using System.Collections;
using System.IO;
using System.Xml;
using LANRAREL;
using LuaInterface;
using UnityEngine;

// Token: 0x0200064A RID: 1610
public class GameEntry : MonoBehaviour
{
	// Token: 0x04002229 RID: 8745
	public static GameEntry Instance;

	// Token: 0x0400222A RID: 8746
	public int Android_Low_systemMemorySize = 2000;

	// Token: 0x0400222B RID: 8747
	public int Android_Low_graphicsMemorySize = 300;

	// Token: 0x0400222C RID: 8748
	public int Android_Low_AvailMemory = 400;

	// Token: 0x0400222D RID: 8749
	public int Battle_Low_FPS = 15;

	// Token: 0x0400222E RID: 8750
	public bool isAllocConsole;

	// Token: 0x0400222F RID: 8751
	public bool DebugDraw;

	// Token: 0x04002230 RID: 8752
	public int AOIActiveRadius = 1;

	// Token: 0x04002231 RID: 8753
	public bool UseResourceUIPath;

	// Token: 0x04002232 RID: 8754
	public bool NoProgramUpdate;

	// Token: 0x04002233 RID: 8755
	public bool NoDataUpdate;

	// Token: 0x04002234 RID: 8756
	public bool UnpackedDataOk;

	// Token: 0x04002235 RID: 8757
	public string OuterDataParentFullPath;

	// Token: 0x04002236 RID: 8758
	public bool DisableNetwork;

	// Token: 0x04002237 RID: 8759
	public bool AutoQuality;

	// Token: 0x04002238 RID: 8760
	public bool PrintDebugInfo;

	// Token: 0x04002239 RID: 8761
	public bool PrintMonoHeapInfo;

	// Token: 0x0400223A RID: 8762
	public bool isDataPoolReadFromDpc;

	// Token: 0x0400223B RID: 8763
	public bool EnableCharacterCombine = true;

	// Token: 0x0400223C RID: 8764
	public bool useABResources;

	// Token: 0x0400223D RID: 8765
	public bool Android_LogMemoryInfo;

	// Token: 0x0400223E RID: 8766
	public bool IsLowFPS_Device;

	// Token: 0x0400223F RID: 8767
	public bool EnableSDKDebugMode;

	// Token: 0x04002240 RID: 8768
	[NonSerialized]
	public string streamingAssetsPath;

	// Token: 0x04002241 RID: 8769
	[NonSerialized]
	public string resBase;

	// Token: 0x04002242 RID: 8770
	[NonSerialized]
	public string programVer;

	// Token: 0x04002243 RID: 8771
	[NonSerialized]
	public string clientId;

	// Token: 0x04002244 RID: 8772
	[NonSerialized]
	public string deviceID;

	// Token: 0x04002245 RID: 8773
	private int isPlayerKickout;

	// Token: 0x04002246 RID: 8774
	private int isPlayerConnected;

	// Token: 0x04002247 RID: 8775
	private int isPlayerConnecting;

	// Token: 0x04002248 RID: 8776
	private int isPlayerOutDate;

	// Token: 0x04002249 RID: 8777
	private int isPlayerTimeOutClear;

	// Token: 0x0400224A RID: 8778
	private bool isPlayerReload;

	// Token: 0x0400224B RID: 8779
	private int OnAuthFailed;

	// Token: 0x0400224C RID: 8780
	private int isServerMaintaining;

	// Token: 0x0400224D RID: 8781
	private string serverMaintaingString = string.Empty;

	// Token: 0x0400224E RID: 8782
	private LuaFunction _ServerFunc;

	// Token: 0x0400224F RID: 8783
	private LuaFunction _ServerKickout;

	// Token: 0x04002250 RID: 8784
	private LuaFunction _ServerReload;

	// Token: 0x04002251 RID: 8785
	private LuaFunction _ServerAuthFail;

	// Token: 0x04002252 RID: 8786
	private e_InitStep m_eInitStep;

	// Token: 0x04002253 RID: 8787
	private float m_fDeltaTime;

	// Token: 0x04002254 RID: 8788
	private ObbPathUtility _obbPathUtility = new ObbPathUtility();

	// Token: 0x06004E03 RID: 19971 RVA: 0x0027A108 File Offset: 0x00278308
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		this.streamingAssetsPath = Application.streamingAssetsPath;
		this._obbPathUtility.Start();
		long availMemory = CNative.GetAvailMemory();
		if (availMemory > 0L)
		{
			Debug.Log(string.Format("Android App Heap AvailMemory:{0} B", availMemory));
			// availMemory is in bytes; with the default of 400 MB, anything under 419,430,400 B
			// logs a warning.
			if (availMemory / 1024L / 1024L < (long)this.Android_Low_AvailMemory)
			{
				Debug.LogError("Warning:Low AvailMemory Device!");
				Debug.LogError(string.Format("AvailMemory:{0} MB", availMemory / 1024L / 1024L));
			}
		}
		GameEntry.Instance = this;
		GameEngine.Instance.DataMgr.UnpackedDataOk = this.UnpackedDataOk;
		if (!string.IsNullOrEmpty(this.OuterDataParentFullPath))
		{
			GameEngine.Instance.DataMgr.OuterDataParentFullPath = this.OuterDataParentFullPath;
		}
		// The DPC data pool is read only in an editor; player builds always turn it off.
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.LinuxEditor)
		{
			DataPoolMgr.Instance.isReadDPC = false;
		}
		else
		{
			DataPoolMgr.Instance.isReadDPC = this.isDataPoolReadFromDpc;
		}
		CharacterConst.CHAR_MESH_COMBINE = this.EnableCharacterCombine;
		ResourcesManager.Instance.useABResources = this.useABResources;
		UIResourcesManager.Instance.useABResources = this.useABResources;
		base.StartCoroutine(this.co_Init());
		double num = (double)Environment.TickCount / 1000.0;
		// LastResumeTime starts 10 s before now, so IsJustResumed, with its 4 s window, is false
		// at startup.
		EntryPointCache.LastResumeTime = (EntryPointCache.LastUpdateTime = num) - 10.0;
	}

	// Token: 0x06004E04 RID: 19972 RVA: 0x0027A2C9 File Offset: 0x002784C9
	private void Start()
	{
		BuglyAgent.EnableExceptionHandler();
		CFps.Start();
	}

	// Token: 0x06004E05 RID: 19973 RVA: 0x0027A2D8 File Offset: 0x002784D8
	private void Update()
	{
		CFps.Update();
		this.UpdateEntryPointCache();
		this._obbPathUtility.Update();
		if (this.Android_LogMemoryInfo)
		{
			CNative.LogAndroidMemoryDebugInfo(this.Android_LogMemoryInfo, Time.frameCount % 60 == 0);
		}
		this.m_fDeltaTime = Time.deltaTime;
		// Engine ticks wrap the game tick, so CGame ticks between BeginTick and EndTick.
		if (this.m_eInitStep >= e_InitStep.Engine)
		{
			GameEngine.Instance.BeginTick(this.m_fDeltaTime);
		}
		if (this.m_eInitStep >= e_InitStep.Game)
		{
			CGame.Instance.Tick(this.m_fDeltaTime);
		}
		if (this.m_eInitStep >= e_InitStep.Engine)
		{
			GameEngine.Instance.EndTick(this.m_fDeltaTime);
		}
	}

	// Token: 0x06004E06 RID: 19974 RVA: 0x0027A385 File Offset: 0x00278585
	private void FixedUpdate()
	{
		// Queued network events reach Lua only after the game is initialized, since LuaClient has
		// to exist.
		if (this.m_eInitStep >= e_InitStep.Game)
		{
			CGame.Instance.FixedTick(Time.deltaTime);
			this.UpdatePlayerStatus();
		}
	}

	// Token: 0x06004E07 RID: 19975 RVA: 0x0027A3B0 File Offset: 0x002785B0
	private void LateUpdate()
	{
		if (this.m_eInitStep >= e_InitStep.Engine)
		{
			GameEngine.Instance.BeginLateTick(this.m_fDeltaTime);
		}
		if (this.m_eInitStep >= e_InitStep.Game)
		{
			CGame.Instance.LateTick(this.m_fDeltaTime);
		}
		if (this.m_eInitStep >= e_InitStep.Engine)
		{
			GameEngine.Instance.EndLateTick(this.m_fDeltaTime);
		}
	}

	// Token: 0x06004E08 RID: 19976 RVA: 0x0027A401 File Offset: 0x00278601
	private void OnDestroy()
	{
	}

	// Token: 0x06004E09 RID: 19977 RVA: 0x0027A403 File Offset: 0x00278603
	private void PlayLogoMovie()
	{
		Handheld.PlayFullScreenMovie("movie/logo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
	}

	// Token: 0x06004E0A RID: 19978 RVA: 0x0027A410 File Offset: 0x00278610
	private IEnumerator co_Init()
	{
		Debug.Log(" in co Init");
		// -1 keeps the screen from sleeping during loading and play.
		Screen.sleepTimeout = -1;
		foreach (object i in GameEngine.Instance.Init(this))
		{
			yield return i;
		}
		// Engine ticking starts only after engine init has finished yielding.
		this.m_eInitStep = e_InitStep.Engine;
		SGScreenConfig.init();
		if (!ObbPathUtility.isObbPathReady)
		{
			string path = Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath, "patcher/config/game_ver.sw");
			if (File.Exists(path))
			{
				string[] array = File.ReadAllLines(path);
				// Without the OBB path ready, a version file whose second line is not the base
				// version is deleted.
				if (array.Length > 1 && array[1] != "base:0.0.1")
				{
					File.Delete(path);
				}
			}
		}
		// Either a platform config entry or the inspector flag turns updates off.
		GameUpdateManager.instance.noResourceUpdate = (PlatformConfig.GetConfig("no_resource_update") != null || this.NoDataUpdate);
		GameUpdateManager.instance.noProgramUpdate = (PlatformConfig.GetConfig("no_program_update") != null || this.NoProgramUpdate);
		foreach (object i2 in GameUpdateManager.instance.UpdateCoroutine())
		{
			yield return i2;
		}
		this.m_eInitStep = e_InitStep.Update;
		CGame.Instance.Init();
		// The step goes to Game before the scene, animation and camera setup below, so Update
		// ticks CGame during those calls.
		this.m_eInitStep = e_InitStep.Game;
		GameSceneManager.instance.Init();
		if (GameEngine.Instance.Anim_SetMgr.Init())
		{
			GameEngine.Instance.Anim_SetMgr.Convet2StaticData();
		}
		GameEngine.Instance.CreateMainCamera();
		MonoHeap.PrintMonoHeapInfo("InitFinish", false, 0L);
		this.resBase = ResourceUpdate.LoadResBaseVersion().ToString();
		this.programVer = ProgramUpdate.GetProgramCurrentVersion().ToString();
		XmlNode program_id;
		PlatformConfig.GetAllConfig(out program_id);
		this.clientId = program_id.Value;
		this.deviceID = BuglyInit.GetDeviceID();
		yield break;
	}

	// Token: 0x06004E0B RID: 19979 RVA: 0x0027A42C File Offset: 0x0027862C
	private void OnApplicationQuit()
	{
		CPatcher.instance.Release();
		// Release runs in reverse init order: Lua and game first, then engine.
		if (this.m_eInitStep >= e_InitStep.Game)
		{
			LuaClient.Instance.Release();
			CGame.Instance.Release();
		}
		if (this.m_eInitStep >= e_InitStep.Engine)
		{
			GameEngine.Instance.Release();
		}
	}

	// Token: 0x06004E0C RID: 19980 RVA: 0x0027A47E File Offset: 0x0027867E
	private void OnApplicationPause(bool pauseStatus)
	{
		Debug.Log(string.Format("****** game pause state: {0}", pauseStatus));
		Connection.GetInstance().Pause(pauseStatus);
		CGame.Instance.OnApplicationPause(pauseStatus);
		GameEngine.Instance.OnApplicationPause(pauseStatus);
	}

	// Token: 0x06004E0D RID: 19981 RVA: 0x0027A4B8 File Offset: 0x002786B8
	private void OnApplicationFocus(bool focusStatus)
	{
	}

	// Token: 0x06004E0E RID: 19982 RVA: 0x0027A4BA File Offset: 0x002786BA
	public void KickoutPlayer(int reason)
	{
		// These setters only store a flag; UpdatePlayerStatus sends it to Lua on the next
		// FixedUpdate, on the main thread.
		this.isPlayerKickout = reason;
	}

	// Token: 0x06004E0F RID: 19983 RVA: 0x0027A4C3 File Offset: 0x002786C3
	public void ReloadScene()
	{
		this.isPlayerReload = true;
	}

	// Token: 0x06004E10 RID: 19984 RVA: 0x0027A4CC File Offset: 0x002786CC
	public void ConnectServer(int reason)
	{
		// Each code from 1 to 4 has its own slot, so different events in one frame are all
		// delivered; other codes are dropped.
		if (reason == 1)
		{
			this.isPlayerConnected = reason;
		}
		else if (reason == 2)
		{
			this.isPlayerConnecting = reason;
		}
		else if (reason == 3)
		{
			this.isPlayerOutDate = reason;
		}
		else if (reason == 4)
		{
			this.isPlayerTimeOutClear = reason;
		}
	}

	// Token: 0x06004E11 RID: 19985 RVA: 0x0027A509 File Offset: 0x00278709
	public void MaintainServer(int reason, string str)
	{
		this.isServerMaintaining = reason;
		this.serverMaintaingString = str;
	}

	// Token: 0x06004E12 RID: 19986 RVA: 0x0027A519 File Offset: 0x00278719
	public void authFail()
	{
		this.OnAuthFailed = 1;
	}

	// Token: 0x06004E13 RID: 19987 RVA: 0x0027A524 File Offset: 0x00278724
	private void UpdatePlayerStatus()
	{
		if (this.isPlayerKickout != 0)
		{
			// Each flag is cleared before its Lua call so the event fires only once.
			int num = this.isPlayerKickout;
			this.isPlayerKickout = 0;
			Debug.Log("NET_KICKOUT");
			if (this._ServerKickout == null)
			{
				// Lua functions are looked up the first time they are needed and then cached.
				this._ServerKickout = LuaClient.Instance.Lua.GetFunction("NetworkCmdEventMgr.ServerKickOut", true);
			}
			this._ServerKickout.Call<int>(num);
		}
		if (this.isPlayerConnected != 0)
		{
			int num2 = this.isPlayerConnected;
			this.isPlayerConnected = 0;
			Debug.Log("NET_SERVER_CONNECTED");
			if (this._ServerFunc == null)
			{
				this._ServerFunc = LuaClient.Instance.Lua.GetFunction("NetworkCmdEventMgr.ServerFunc", true);
			}
			this._ServerFunc.Call<int>(num2);
		}
		if (this.isPlayerConnecting != 0)
		{
			int num3 = this.isPlayerConnecting;
			this.isPlayerConnecting = 0;
			Debug.Log("NET_SERVER_CONNECTING");
			if (this._ServerFunc == null)
			{
				this._ServerFunc = LuaClient.Instance.Lua.GetFunction("NetworkCmdEventMgr.ServerFunc", true);
			}
			this._ServerFunc.Call<int>(num3);
		}
		if (this.isPlayerOutDate != 0)
		{
			int num4 = this.isPlayerOutDate;
			this.isPlayerOutDate = 0;
			Debug.Log("NET_SERVER_CLIENT_OUTDATE");
			if (this._ServerFunc == null)
			{
				this._ServerFunc = LuaClient.Instance.Lua.GetFunction("NetworkCmdEventMgr.ServerFunc", true);
			}
			this._ServerFunc.Call<int>(num4);
		}
		if (this.isPlayerTimeOutClear != 0)
		{
			int num5 = this.isPlayerTimeOutClear;
			this.isPlayerTimeOutClear = 0;
			Debug.Log("NET_SERVER_CLIENT_TIMEOUT_CLEAR");
			if (this._ServerFunc == null)
			{
				this._ServerFunc = LuaClient.Instance.Lua.GetFunction("NetworkCmdEventMgr.ServerFunc", true);
			}
			this._ServerFunc.Call<int>(num5);
		}
		if (this.isServerMaintaining != 0)
		{
			int num6 = this.isServerMaintaining;
			this.isServerMaintaining = 0;
			Debug.Log("NET_SERVER_MAINTAINING");
			if (this._ServerFunc == null)
			{
				this._ServerFunc = LuaClient.Instance.Lua.GetFunction("NetworkCmdEventMgr.ServerFunc", true);
			}
			this._ServerFunc.Call<int>(num6);
		}
		if (this.isPlayerReload)
		{
			this.isPlayerReload = false;
			Debug.Log("NET_SERVER_RELOAD");
			if (this._ServerReload == null)
			{
				this._ServerReload = LuaClient.Instance.Lua.GetFunction("NetworkCmdEventMgr.Reload", true);
			}
			this._ServerReload.Call();
		}
		if (this.OnAuthFailed != 0)
		{
			this.OnAuthFailed = 0;
			if (this._ServerAuthFail == null)
			{
				this._ServerAuthFail = LuaClient.Instance.Lua.GetFunction("NetworkCmdEventMgr.AuthFailed", true);
			}
			this._ServerAuthFail.Call();
		}
	}

	// Token: 0x06004E14 RID: 19988 RVA: 0x0027A7CC File Offset: 0x002789CC
	private void UpdateEntryPointCache()
	{
		double num = (double)Environment.TickCount / 1000.0;
		double num2 = num - EntryPointCache.LastUpdateTime;
		// An update gap over 4 s counts as a resume, for example a frame at 105.0 s after one at
		// 100.0 s.
		bool flag = num2 > 4.0;
		if (flag)
		{
			Debug.Log("EntryPoint just resumed after " + (int)num2 + " s");
			EntryPointCache.LastResumeTime = num;
		}
		EntryPointCache.LastUpdateTime = num;
	}

	// Token: 0x06004E15 RID: 19989 RVA: 0x0027A830 File Offset: 0x00278A30
	public int GetAndroidNetWorkStyle()
	{
		AndroidJavaObject androidJavaObject = PRIBERENPlatformManager.clsUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		int result = androidJavaObject.CallStatic<int>("GetNetWorkState", new object[0]);
		return result;
	}

	// Token: 0x06004E16 RID: 19990 RVA: 0x0027A85F File Offset: 0x00278A5F
	private void OnReceiveAndroidMemoryWarning()
	{
		Debug.Log("Android:Receive Memory Warning");
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}
}
