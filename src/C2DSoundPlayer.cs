using UnityEngine;

/// <summary>
/// A looping 2D channel (AudioManager's music and ambience). Switching fades the old sound out over
/// m_fadeTime, waits m_playDelta, then plays the new one, fading it in over the given time.
/// </summary>
public class C2DSoundPlayer : MonoBehaviour
{
    /// <summary>Sounds are named without extension; this is the one their files have.</summary>
    public const string SoundExt = ".wav";

    public float m_fadeTime = 1f;
    public float m_playDelta = 0.5f;
    /// <summary>Set on the ambience channel; it plays as the music channel does.</summary>
    public bool m_ambMode;

    private AudioSource m_source;
    private string m_path = string.Empty;
    private bool m_mute;
    private float m_volume;
    private float m_fadeIn;
    private bool m_fadingOut;
    private bool m_pending;
    private float m_wait;

    /// <summary>A muted channel keeps playing at volume 0.</summary>
    public bool isMute
    {
        set
        {
            m_mute = value;
            m_source.volume = m_mute ? 0f : m_volume;
        }
    }

    /// <summary>The sound last asked for (empty after Stop), even while the previous one fades out.</summary>
    public string CurrendSndPath
    {
        get { return m_path; }
    }

    void Awake()
    {
        m_source = gameObject.AddComponent<AudioSource>();
        m_source.loop = true;
    }

    /// <summary>Asking for the sound already playing changes nothing.</summary>
    public void Play(string path, float fadeIn)
    {
        if (string.IsNullOrEmpty(path) || (path == m_path && !m_fadingOut))
            return;
        m_path = path;
        m_fadeIn = fadeIn;
        m_pending = true;
        m_fadingOut = m_source.isPlaying;
        m_wait = m_fadingOut ? m_playDelta : 0f;
        OnUpdate(0f);
    }

    public void Stop(bool fadeOut)
    {
        m_path = string.Empty;
        m_pending = false;
        m_fadingOut = fadeOut && m_source.isPlaying;
        if (!m_fadingOut)
            m_source.Stop();
    }

    public void OnUpdate(float deltaTime)
    {
        if (m_fadingOut)
        {
            m_volume = m_fadeTime > 0f ? m_volume - deltaTime / m_fadeTime : 0f;
            if (m_volume <= 0f)
            {
                m_volume = 0f;
                m_fadingOut = false;
                m_source.Stop();
            }
        }
        if (!m_fadingOut && m_pending)
        {
            m_wait -= deltaTime;
            if (m_wait <= 0f)
            {
                m_pending = false;
                AudioClip clip = ResourcesManager.Instance.LoadResource<AudioClip>(m_path, SoundExt);
                m_source.clip = clip;
                m_volume = m_fadeIn > 0f ? 0f : 1f;
                if (clip != null)
                    m_source.Play();
            }
        }
        else if (!m_fadingOut && m_volume < 1f && m_source.isPlaying)
        {
            m_volume = Mathf.Min(1f, m_volume + deltaTime / m_fadeIn);
        }
        m_source.volume = m_mute ? 0f : m_volume;
    }
}
