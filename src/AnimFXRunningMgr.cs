/*
 * Plays named animation sets on an owning entity and tracks the effect displayers they create,
 * keyed by displayer id. PlayAnimSet starts both the animation and a displayer, and pause and
 * restart go straight to the displayer. StopDisplayer only queues the id, so LateUpdate later
 * stops the animation, ends the effect, and then runs and clears the end callbacks.
 */
using UnityEngine;
using System;
using LuaInterface;
using System.Collections.Generic;

public class AnimFXRunningMgr
{
    public FenreVio.Entity owner;

    public Dictionary<int, AnimFXDisplayer> m_Dic = new Dictionary<int, AnimFXDisplayer>();
    public Dictionary<int, CircleFXEventHandler> m_EndEvent_Dic = new Dictionary<int, CircleFXEventHandler>();
    public List<int> m_lateUpdateList = new List<int>();

    public delegate void CircleFXEventHandler();
    public event CircleFXEventHandler CircleFXEvent;

    /// <summary>
    /// A name missing from the anim set table throws inside the try and is logged, leaving animName
    /// empty. An effect displayer is still created and registered, but no animation is played, and
    /// LateUpdate never stops one for it.
    /// </summary>
    public int PlayAnimSet(string name, float fadeTime, bool iterate = false)
    {
        string animName = string.Empty;
        try
        {
            animName = AnimSetMgr.Instance.anim_name_Dic[name].anim;
            if (animName != string.Empty)
            {
                if (name.Contains("common"))
                    animName = owner.BuildRealAnimName(animName);
                owner.PlayAnimation(animName, fadeTime);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("PlayAnimSet error, " + name + " , " + ex.Message);
        }
        AnimFXDisplayer i = AnimFXDisplayMgr.Instance.GetAnimDisplayer(this);
        i.animName = animName;
        i.PlayAnimFX(name, iterate);
        // Dictionary.Add throws if a displayer with the same id is still registered here.
        m_Dic.Add(i.id, i);
        return i.id;
    }

    public void PauseDisplayer(int id)
    {
        m_Dic[id].PauseAnimFX();
    }

    public void ReStartDisplayer(int id)
    {
        m_Dic[id].ReStartAnimFX();
    }

    /// <summary>
    /// Stopping is deferred: the id is only queued, and LateUpdate skips ids that have no
    /// registered displayer.
    /// </summary>
    public void StopDisplayer(int id)
    {
        m_lateUpdateList.Add(id);
    }

    [NoToLuaAttribute]
    public void LateUpdate(bool immediate = false)
    {
        //lateUpdate的先做停止特效， 再做调用结束回调
        foreach (int id in m_lateUpdateList)
        {
            if (m_Dic.ContainsKey(id))
            {
                AnimFXDisplayer i = m_Dic[id];
                if (i.animName != string.Empty)
                    owner.StopAnimation(i.animName);
                m_Dic[id].EndAnimFX();
            }
        }
        m_lateUpdateList.Clear();

        // With immediate set, callbacks are skipped but the table is still cleared, so they are
        // dropped rather than postponed.
        foreach (KeyValuePair<int, CircleFXEventHandler> kvp in m_EndEvent_Dic)
        {
            if (m_EndEvent_Dic[kvp.Key] != null && !immediate)
            {
                m_EndEvent_Dic[kvp.Key]();
            }
        }
        m_EndEvent_Dic.Clear();
    }
    /// <summary>
    /// Drops the owner and forgets displayers and queued stops without ending them; m_EndEvent_Dic
    /// is left as it is.
    /// </summary>
    public void Release()
    {
        owner = null;
        m_Dic.Clear();
        m_lateUpdateList.Clear();
    }
}
