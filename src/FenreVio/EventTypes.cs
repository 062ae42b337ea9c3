/*
 * Static data for animation-triggered events, one for a visual effect and one for an audio clip.
 * Each exposes its creation time and group flag through the IAnimEventStatic properties. As
 * structs they are copied on assignment, so changing a copy leaves the original unchanged.
 */
using UnityEngine;

namespace FenreVio
{
    struct GfxEventStatic : IAnimEventStatic
    {
        public float m_createTime;
        public float m_duration;
        public string m_gfxPath;
        public string m_mountPt;
        public Vector3 m_offset;
        public Vector3 m_euler;

        //悬挂关联标记(指定当前消息所在的组ID)
        public bool m_grpFlag;
        //是否绑定动画，跟随移动
        public bool m_isFollow;

        #region IAnimEventStatic
        /// <summary>
        /// Read-only passthroughs of the fields.
        /// </summary>
        public float CreateTime { get { return m_createTime; } }
        public bool GrpFlag { get { return m_grpFlag; } }
        #endregion
    }

    struct AudioEventStatic : IAnimEventStatic
    {
        public float m_createTime;
        public string m_audioPath;

        public bool m_isFollow;

        public float m_volume;

        //悬挂关联标记(指定当前消息所在的组ID)
        public bool m_grpFlag;

        #region IAnimEventStatic
        public float CreateTime { get { return m_createTime; } }
        public bool GrpFlag { get { return m_grpFlag; } }
        #endregion
    }   
}
