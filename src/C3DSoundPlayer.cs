using UnityEngine;

/// <summary>
/// One positional sound, on an instance of the prefab "other/Sound3DPlayer" (an AudioSource and this).
/// AudioManager ticks it until it ends, then releases it back to the GameObjectPool.
/// </summary>
public class C3DSoundPlayer : MonoBehaviour
{
    public int id;

    private AudioSource m_source;
    private Transform m_follow;
    private bool m_following;

    public bool isPlaying
    {
        get { return m_source != null && m_source.isPlaying; }
    }

    /// <summary>Plays the sound once at pos; maxDistance is the distance beyond which it is not heard.</summary>
    public void Init(int id, string path, Vector3 pos, float maxDistance, float volume)
    {
        this.id = id;
        transform.position = pos;
        m_source = GetComponent<AudioSource>();
        m_source.maxDistance = maxDistance;
        m_source.loop = false;
        m_source.volume = volume;
        m_source.clip = ResourcesManager.Instance.LoadResource<AudioClip>(path, C2DSoundPlayer.SoundExt);
        if (m_source.clip != null)
            m_source.Play();
    }

    /// <summary>The sound moves with target (null: stays where it started).</summary>
    public void SetFollow(Transform target)
    {
        m_follow = target;
        m_following = target != null;
    }

    /// <summary>True once the sound has ended or was stopped; a sound whose target is destroyed stops.</summary>
    public bool OnUpdate(float deltaTime)
    {
        if (m_following)
        {
            if (m_follow == null)
                Stop();
            else
                transform.position = m_follow.position;
        }
        return !isPlaying;
    }

    public void Stop()
    {
        if (m_source != null)
            m_source.Stop();
    }

    public void release()
    {
        Stop();
        if (m_source != null)
            m_source.clip = null;
        m_follow = null;
        m_following = false;
        GameObjectPool.Instance.Recycle(gameObject);
    }
}
