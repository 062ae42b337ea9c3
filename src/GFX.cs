/*
 * Data records for an effect and for a sound, each holding a data string, a time value and a
 * parameter object of the matching kind.
 */
using UnityEngine;

using Assets.Scripts.Game3D;
    ////////////////////////////////////////////////
    /// 特效数据结构
    ////////////////////////////////////////////////
public class GfxData
{
    public string data;
    public float time;
    public OutLivedGFXParam param;
}
////////////////////////////////////////////
// 声音系统播放数据定义
////////////////////////////////////////////
public class SfxData
{   
    public string data;
    public float time;
    public OutLivedSoundParam param;
}
