/*
 * Describes one scene grid cell: grid coordinates, linked node components, bounds points and an
 * active flag.
 */
using System.Collections.Generic;
using UnityEngine;


namespace FenreVio
{
    // 场景格子
    struct C3DSceneCell
    {
        public int m_posX;
        public int m_posY;

        public LinkedList<SceneNodeComponent> m_nodeList;

        public Vector3[] m_Bounds;

        public bool m_activeState;
    }
}
