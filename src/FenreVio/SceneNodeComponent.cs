/*
 * Tracks one entity's membership and visibility in the scene grid. It keeps a requested visibility
 * flag, set by SetActive, and the applied state that OnLateUpdate pushes to C3DObjectManager. Grid
 * calls happen only when the node is enabled and the C3DSceneGrid singleton reports ready. A node
 * marked as target also drives the grid's target position.
 */
namespace FenreVio
{
    using UnityEngine;
    public class SceneNodeComponent
    {
        Entity m_owner;
        bool m_activeFlag = false;
        bool m_enable = false;
        bool m_activeState = false;
        bool m_isTarget = false;
        /// <summary>
        /// A value of -1 means no cell; UpdatePosition reports moves only once this is 0 or more.
        /// </summary>
        int m_cellIndex = -1;

        public SceneNodeComponent(Entity owner)
        {
            m_owner = owner;
        }

        public bool isActive
        {
            // A disabled node always reads as active; an enabled node is active if visibility is
            // either requested or still applied.
            get { return enable ? (m_activeFlag || m_activeState) : true; }
        }

        public bool activeFlag
        {
            get { return m_activeFlag || !enable; }
        }


        public Entity owner
        {
            get { return m_owner; }
        }

        public int CellIdx
        {
            get { return m_cellIndex; }
            set { m_cellIndex = value; }
        }

        public bool enable
        {
            get { return m_enable; }
            set { m_enable = value; }
        }

        public Vector3 Position
        {
            get { return m_owner != null ? m_owner.Position : Vector3.zero; }
        }

        public bool isVisitable
        {
            get { return m_owner.m_isVisitable; }
        }

        public bool isTarget
        {
            get { return m_isTarget; }
        }

        public void SetTarget(bool isTarget)
        {
            m_isTarget = isTarget;
        }

        public void SetActive(bool active)
        {
            m_activeFlag = active;
        }

        public void SetActiveState(bool active)
        {
            m_activeState = active;
        }

        public void OnLateUpdate()
        {
            // ShowObject is called once per change, and only when the request differs from what
            // was last applied.
            if (m_activeFlag != m_activeState)
            {
                C3DObjectManager.Instance.ShowObject(m_owner, m_activeFlag);
                m_activeState = m_activeFlag;
            }
        }

        public void UpdatePosition(Vector3 pos)
        {
            if (enable && Singleton<C3DSceneGrid>.instance.isReady && m_cellIndex >= 0)
            {
                Singleton<C3DSceneGrid>.instance.OnSceneNodeMove(this);
            }
            // The target position is forwarded even when the node is disabled or not yet in a
            // cell.
            if (m_isTarget)
            {
                Singleton<C3DSceneGrid>.instance.SetTargetPosition(pos);
            }
        }

        public void RemoveFromScene()
        {
            if (enable && Singleton<C3DSceneGrid>.instance.isReady)
            {
                Singleton<C3DSceneGrid>.instance.RemoveSceneNode(this);
            }
            m_isTarget = false;
        }

        public void AddToScene()
        {
            if (enable && Singleton<C3DSceneGrid>.instance.isReady)
            {
                Singleton<C3DSceneGrid>.instance.AddSceneNode(this);
                // Marks the current request as applied, so OnLateUpdate makes no ShowObject call
                // until SetActive changes the flag.
                m_activeState = m_activeFlag;
            }
        }
    }
}
