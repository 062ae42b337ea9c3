/*
 * A lazily created video manager singleton. Instance calls Init when unset; Init finds or creates
 * the "VideoMgr" object, attaches this component and an AVPro MediaPlayer, and registers itself on
 * GameEngine.Instance.
 */
using UnityEngine;
using RenderHeads.Media.AVProVideo;

public class VideoManager : MonoBehaviour {

    private static VideoManager _instance;
    public RenderHeads.Media.AVProVideo.MediaPlayer m_MediaPlayer;

    public static VideoManager Instance
    {
        get {
            return _instance != null ? _instance : Init();
        }
    }

    public static VideoManager Init()
    {
        GameObject gb = GameObject.Find("VideoMgr");

        if (gb == null)
        {
            gb = new GameObject("VideoMgr");
            // Only a newly created object is kept across scene loads.
            GameObject.DontDestroyOnLoad(gb);
        }

        VideoManager cs = gb.GetComponent<VideoManager>() ?? gb.AddComponent<VideoManager>();
        GameEngine.Instance.VideoMgr = cs;
        // _instance is read back from GameEngine, so both refer to the same component.
        _instance = GameEngine.Instance.VideoMgr;

        // A MediaPlayer is added only when the field is unset.
        _instance.m_MediaPlayer = _instance.m_MediaPlayer ?? gb.AddComponent<RenderHeads.Media.AVProVideo.MediaPlayer>();
        return _instance;
    }

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }

}
