using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where animation clips are loaded from: "models/anim/{model prefix}/{clip name}.anim".
/// </summary>
public static class AnimationConst
{
    public const string animRootPath = "models/anim";
    public const string animExt = ".anim";
}

/// <summary>
/// Clips shared by every entity, by clip name. An Animation is given the cached clips it plays;
/// RecycleClip stops them when the Animation's object goes back to the pool.
/// </summary>
public static class AnimationClipCache
{
    static Dictionary<string, AnimationClip> m_clips = new Dictionary<string, AnimationClip>();

    public static bool Contains(string name)
    {
        return m_clips.ContainsKey(name);
    }

    public static void CacheAnimClip(string name, AnimationClip clip)
    {
        if (clip != null)
            m_clips[name] = clip;
    }

    /// <summary>
    /// False when the clip is not cached; the Animation keeps a state it already has.
    /// </summary>
    public static bool TryAddClipTo(string name, Animation anim)
    {
        AnimationClip clip;
        if (anim == null || !m_clips.TryGetValue(name, out clip))
            return false;
        if (anim[name] == null)
            anim.AddClip(clip, name);
        return true;
    }

    public static void RecycleClip(Animation anim)
    {
        if (anim != null)
            anim.Stop();
    }

    public static string DebugInfo(bool output)
    {
        string v = string.Format("AnimationClipCache count:{0}", m_clips.Count);
        foreach (string name in m_clips.Keys)
            v = string.Format("{0}\n\tname: {1}", v, name);
        if (output)
            Debug.Log(v);
        return v;
    }
}

/// <summary>
/// Loads a clip at once into AnimationClipCache.
/// </summary>
public class AnimationClipLoader
{
    public static readonly AnimationClipLoader Instance = new AnimationClipLoader();

    public bool SyncLoadAnim(string fullPath, string animName)
    {
        AnimationClip clip = ResourcesManager.Instance.LoadResource<AnimationClip>(fullPath, AnimationConst.animExt, AssetBundleSystem.AssetBundleUnloadMode.Early, false);
        if (clip == null)
        {
            Debug.LogError(string.Format("load anim {0} failed !", fullPath));
            return false;
        }
        AnimationClipCache.CacheAnimClip(animName, clip);
        return true;
    }
}
