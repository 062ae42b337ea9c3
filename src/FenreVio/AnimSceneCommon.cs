/*
 * Declares shared 3D scene animation definitions: load strategies, a pairing of a strategy with a
 * default animation name, animation event kinds, and a read-only event interface.
 */
using UnityEngine;

// 3DScene动画行为定义
namespace FenreVio
{
    enum LoadStrategy
    {
        SyncLoad = 1,
        AyncLoadDefaultAnim = 2
    }

    struct AnimLoadStrategy
    {
        public LoadStrategy eStrategy;
        public string defalutAnim;
    }

    enum AnimEvent
    {
        e_AnimPlay = 0,
        e_AnimLoop,
        e_AnimStop,
    }

    interface IAnimEventStatic
    {
        float CreateTime
        {
            get;
        }
        bool GrpFlag
        {
            get;
        }

    }
}
