/*
 * Serializable record tying an id and name to an animation clip plus its effect and sound lists.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimSet
{
    public int id;
    public string name;
    public string anim;
    public GfxData[] gfx_list;
    public SfxData[] sfx_list;

    public AnimSet()
    {
    }
}
