using UnityEngine;

/// <summary>
/// Plays UI sounds once each on its own source; a new sound cuts the one playing.
/// </summary>
public class CUISoundPlayer : MonoBehaviour
{
    private AudioSource m_source;

    public void Setup()
    {
        m_source = gameObject.AddComponent<AudioSource>();
        m_source.loop = false;
    }

    public void Play(string path)
    {
        AudioClip clip = ResourcesManager.Instance.LoadResource<AudioClip>(path, C2DSoundPlayer.SoundExt);
        if (clip == null)
            return;
        m_source.clip = clip;
        m_source.Play();
    }

    public void Stop()
    {
        m_source.Stop();
    }
}
