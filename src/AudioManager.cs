/*
 * Keeps one persistent audio manager that owns a background-music player, an ambience player, a UI
 * sound player and a set of pooled 3D sound players, each 3D player reachable by an allocated
 * integer id. Setup must run before Update, the mute setters or the BGM and ambience calls,
 * because those use the players it creates. Each frame Update advances every 3D player with
 * unscaled time and drops the finished ones from both the list and the id map. Scene-load events
 * raise a flag that blocks new 3D sounds until loading ends. Two small components below hold
 * engine debug and setting values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssetBundleSystem;



// 声音播放类

/// <summary>
///  声音播放控制类
/// </summary>
[RequireComponent(typeof(AudioListener))]
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by the Instance getter and then returned on every later call.
    /// </summary>
    private static AudioManager _instance = null;

    private C2DSoundPlayer m_bgmPlayer;
    private C2DSoundPlayer m_ambPlayer;

    private CUISoundPlayer m_UIPlayer;

    private AudioManager()
    { }
    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // When an "AudioMgr" object already exists, no component is added here and the
                // instance is read from GameEngine.Instance.AudioMgr, so that field must already
                // be set; otherwise the object is created, kept across scene loads and its new
                // component stored on GameEngine.
                GameObject go = GameObject.Find("AudioMgr");
                if (go == null)
                {
                    go = new GameObject("AudioMgr");
                    GameObject.DontDestroyOnLoad(go);
                    GameEngine.Instance.AudioMgr = go.AddComponent<AudioManager>();
                }
                _instance = GameEngine.Instance.AudioMgr;
            }
            return _instance;
        }
    }

    AudioListener _listener;

    /// <summary>
    /// Used both as the pool key and as the resource path when the pool has nothing to give.
    /// </summary>
    private const string prefab3DSound = "other/Sound3DPlayer";

    // 3DSound 播放
    IDAllocer_Int32 m_Snd3DIDAllocer = new IDAllocer_Int32(1);                // 3DSound Id分配器
    /// <summary>
    /// The list and the map below always change together: Play3DSound adds to both and Update
    /// removes from both, so an id stays findable only while its player is in the list.
    /// </summary>
    List<C3DSoundPlayer> m_3DPlayers = new List<C3DSoundPlayer>();
    Dictionary<int, C3DSoundPlayer> m_Query3DPlayer = new Dictionary<int, C3DSoundPlayer>();

    private bool sceneLoadingState = false;

    //是否已经静音音乐
    bool m_isMuteSE = false;
    bool m_isMuteBGM = false;

    /// <summary>
    /// Compared with a squared distance, so this allows sounds up to 20 units from the listener.
    /// </summary>
    const float MAX_3DSOUND_SQT_DISTANCE = 400f;
    const int MAX_3DSOUND_COUNT = 25;

    const float LOWEST_FPS = 10f;

    int max3DSoundCnt = 20;
    /// <summary>
    /// Scales the volume passed to Play3DSound before it reaches the player.
    /// </summary>
    public float maxVolume = 1f;

    public bool isMuteBGM
    {
        get
        {
            return m_isMuteBGM;
        }
        set
        {
            bool _oldFlag = m_isMuteBGM;
            m_isMuteBGM = value;
            // 发生变化
            if (_oldFlag != m_isMuteBGM)
            {
                // The player is only touched when the flag really changes, so repeating the same
                // value does no work.
                m_bgmPlayer.isMute = m_isMuteBGM;
            }
        }
    }

    public string BGMName
    {
        get
        {
            if (m_bgmPlayer == null)
            {
                return String.Empty;
            }
            return m_bgmPlayer.CurrendSndPath;
        }
    }

    public string AMBName
    {
        get
        {
            if (m_ambPlayer == null)
            {
                return String.Empty;
            }
            return m_ambPlayer.CurrendSndPath;
        }
    }

    public bool isMuteSoundEffect
    {
        get
        {
            return m_isMuteSE;
        }
        set
        {
            bool _oldFlag = m_isMuteSE;
            m_isMuteSE = value;
            // 发生变化
            if (_oldFlag != m_isMuteSE)
            {
                // Mutes the ambience player; the same flag also blocks new 3D and UI sounds.
                m_ambPlayer.isMute = m_isMuteSE;
            }
        }
    }

    public void Setup() //初始化
    {
        GameObject bgmPlayer = new GameObject("BGMPlayer");
        m_bgmPlayer = bgmPlayer.AddComponent<C2DSoundPlayer>();
        DontDestroyOnLoad(bgmPlayer);
        m_bgmPlayer.m_fadeTime = 0f; //修正BGM无法及时响应停止状态问题
        m_bgmPlayer.m_playDelta = 0f;

        GameObject ambPlayer = new GameObject("AmbPlayer");
        m_ambPlayer = ambPlayer.AddComponent<C2DSoundPlayer>();
        DontDestroyOnLoad(ambPlayer);
        m_ambPlayer.m_fadeTime = 0f; //修正BGM无法及时响应停止状态问题
        m_ambPlayer.m_playDelta = 0f;
        // Only the ambience player is switched to amb mode; the BGM player keeps the default.
        m_ambPlayer.m_ambMode = true;

        GameObject uiPlayer = new GameObject("UIPlayer");
        m_UIPlayer = uiPlayer.gameObject.AddComponent<CUISoundPlayer>();
		m_UIPlayer.Setup();
        DontDestroyOnLoad(uiPlayer);

        // The manager's own listener is the default; SetLinster can move listening elsewhere.
        _listener = GetComponent<AudioListener>();

        // These two handlers set and clear sceneLoadingState, which Play3DSound checks.
        GlobalEventDispatcher.Instance.addEventListener(GlobalEvents.e_LoadScene, OnLoadScene);
        GlobalEventDispatcher.Instance.addEventListener(GlobalEvents.e_LoadSceneFinished, OnLoadSceneFinished);

    }

    private void OnLoadScene()
    {
        sceneLoadingState = true;
    }

    /// <summary>
    /// 场景加载完毕
    /// </summary>
    private void OnLoadSceneFinished()
    {
        sceneLoadingState = false;
    }

    /// <summary>
    /// 设置监听器
    /// </summary>
    /// <param name="go"></param>
    public void SetLinster(GameObject go)
    {
        // The current listener is disabled before another is enabled so only one of these
        // listeners is active; null returns listening to this object, and a target without a
        // listener gets one added.
        if (go == null)
        {
            if (_listener != null)
                _listener.enabled = false;
            _listener = GetComponent<AudioListener>();
            _listener.enabled = true;
        }
        else
        {
            if (_listener != null)
                _listener.enabled = false;
            _listener = go.GetComponent<AudioListener>();
            if (_listener == null)
            {
                _listener = go.AddComponent<AudioListener>();
            }
            _listener.enabled = true;
        }
    }


    /// <summary>
    /// update播放器
    /// </summary>
    void Update()
    {
        float deltaTime = Time.unscaledDeltaTime;
        // Walking backwards lets RemoveAt run without skipping the next player.
        for (int i = m_3DPlayers.Count - 1; i >= 0; --i)
        {
            C3DSoundPlayer player = m_3DPlayers[i];
            // A true result means the player is done, so it leaves both collections before being
            // released.
            if (player.OnUpdate(deltaTime))
            {
                m_3DPlayers.RemoveAt(i);
                m_Query3DPlayer.Remove(player.id);
                player.release();
            }
        }

        m_bgmPlayer.OnUpdate(deltaTime);
        m_ambPlayer.OnUpdate(deltaTime);
    }


    /// <summary>
    /// 播放3D音效
    /// </summary>
    /// <param name="path"></param>
    /// <param name="pos"></param>
    /// <param name="maxDistance"></param>
    /// <param name="followTarget"></param>
    /// <param name="volmue"></param>
    /// <returns></returns>
    public int Play3DSound(string path, Vector3 pos, float maxDistance = 10f, Transform followTarget = null, float volmue = 1f)
    {
        // A rejected request returns 0 rather than an id, and nothing is created.
        if (isMuteSoundEffect || sceneLoadingState || _listener == null || m_3DPlayers.Count >= MAX_3DSOUND_COUNT)
        {
            return (0);
        }

        // Example: a sound 15 units away gives 225, which plays; at 21 units it gives 441 and is
        // rejected.
        if (Vector3.SqrMagnitude(pos - _listener.transform.position) > MAX_3DSOUND_SQT_DISTANCE)
        {
            return (0);
        }

        GameObject soundNode = GameObjectPool.Instance.Instantiate(prefab3DSound);

        // On a pool miss the prefab is loaded once through ResourcesManager and the pool
        // instantiates from it.
        if (soundNode == null)
        {
            GameObject prefab = ResourcesManager.Instance.LoadGameObject(prefab3DSound, AssetBundleUnloadMode.Early, false);

            soundNode = GameObjectPool.Instance.Instantiate(prefab);
        }

        C3DSoundPlayer player = soundNode.GetComponent<C3DSoundPlayer>();

        int newID = m_Snd3DIDAllocer.AllocID();
        // Example: volmue 0.5 with maxVolume 0.8 gives the player 0.4.
        player.Init(newID, path, pos, maxDistance, volmue * maxVolume);
        player.SetFollow(followTarget);

        m_Query3DPlayer.Add(newID, player);
        m_3DPlayers.Add(player);
        return newID;
    }

    /// <summary>
    /// 判断3D音效是否正在播放
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool is3DSoundPlaying(int id)
    {
        C3DSoundPlayer player = null;
        // Unknown ids and players already removed by Update both give false.
        if (m_Query3DPlayer.TryGetValue(id, out player))
        {
            return (player.isPlaying);
        }
        return (false);
    }

    /// <summary>
    /// 停止3D音效播放
    /// </summary>
    /// <param name="id"></param>
    public void Stop3DSound(int id)
    {
        C3DSoundPlayer player = null;
        if (m_Query3DPlayer.TryGetValue(id, out player))
        {
            // Stopping does not remove the entry; removal happens only in Update once OnUpdate
            // reports the player done.
            player.Stop();
        }
    }


    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="name"></param>
    public void PlayBGM(string name)
    {
        // A fade-in of zero starts the music at once.
        m_bgmPlayer.Play(name, 0f);
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="name"></param>
    /// <param name="fadein"></param>
    public void PlayBGM(string name, float fadein)
    {
        m_bgmPlayer.Play(name, fadein);
    }

    /// <summary>
    /// 停止播放背景音乐
    /// </summary>
    /// <param name="isFadeout"></param>
    public void StopBGM(bool isFadeout)
    {
        m_bgmPlayer.Stop(isFadeout);
    }

    /// <summary>
    /// 播放氛围音乐
    /// </summary>
    /// <param name="name"></param>
    public void PlayAmb(string name)
    {
        m_ambPlayer.Play(name, 0f);
    }

    /// <summary>
    /// 播放氛围音乐
    /// </summary>
    /// <param name="name"></param>
    /// <param name="fadein"></param>
    public void PlayAmb(string name, float fadein)
    {
        m_ambPlayer.Play(name, fadein);
    }

    /// <summary>
    /// 停止播放氛围音乐
    /// </summary>
    public void StopAmb()
    {
        // Ambience always stops without a fade-out.
        m_ambPlayer.Stop(false);
    }

    /// <summary>
    /// 播放UI音效
    /// </summary>
    /// <param name="path"></param>
    public void PlayUISound(string path)
    {
        // UI sounds follow the sound-effect mute flag.
        if (isMuteSoundEffect)
        {
            return;
        }
        
        m_UIPlayer.Play(path);
    }

	public void StopUISound()
	{
		// Guards the case where Setup has not created the UI player yet.
		if( m_UIPlayer == null )
		{
			return;
		}
		m_UIPlayer.Stop();
	}

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Release()
    {
        // Releases every 3D player and resets the id allocator; background music and ambience keep
        // playing.
        foreach (var player in m_3DPlayers)
        {
            player.release();
        }
        m_Query3DPlayer.Clear();
        m_3DPlayers.Clear();
        m_Snd3DIDAllocer.Clear();

        m_UIPlayer.Stop();
    }
}

//  引擎调试开关类
public class CEngineDebug : MonoBehaviour
{
	/// <summary>
	/// Inspector-visible debug switches and graphics counters; Init sets only the move-map scale
	/// and the batch flags.
	/// </summary>
	public bool EnableZOrderLog;
	public int MusicLog;
	public bool GfxLog;
    public int GfxMeshSetNum;
    public int GfxMaxMeshSetNum;
    public int GfxVertNum;
    public int GfxMaxVertNumThisFrame;
    public int GfxMaxVertNum;
    public int GfxIdxNum;
    public int GfxMaxIdxNumThisFrame;
    public int GfxMaxIdxNum;
	public bool EnableGfxDbg;
	public bool ShowMoveMap;
	public int ShowMoveMapScale;

    public bool BatchDraw; //是否开启Unity批次合并
    public bool[] BatchDrawElements;

	public void Init()
	{
		ShowMoveMapScale = 10;

        // Init overwrites any inspector values with these eight entries.
        BatchDrawElements = new bool[]{ true, true, false, true, false, false, true, true };
	}

	public void Tick(float fDeltaTime)
	{
	}
}

/// <summary>
/// Inspector-visible engine settings; Init forces EnableGfx on and leaves the rest as they are.
/// </summary>
public class CEngineSetting : MonoBehaviour
{
	public bool SfxOn;
	public bool BloomOn;
	public bool EnableGfx;
	public int GfxLevel;
    public float GfxTickCycle;

	public void Init()
	{
		EnableGfx = true;
	}

	/// <summary>
	/// Tick has an empty body, so calling it changes nothing.
	/// </summary>
	public void Tick(float fDeltaTime)
	{
	}
}
