/*
 * Base for timed effects that a manager drives. Play zeroes the clock and starts the effect, and
 * OnUpdate advances it on each tick. End undoes the effect when m_restore is set and unlinks it
 * from its owner's id set. reset clears the fields so a pooled instance can be reused.
 */
using System;
using UnityEngine;

namespace FenreVio
{
    abstract class AffectorBase : IPoolObj<Int32>
    {
        internal float m_timePass;
        internal float m_duration;
        internal bool m_restore;
        internal bool m_includeBinders;
        internal AffectorType m_type;
        internal Entity m_owner;
        internal Int32 m_id;

        protected abstract void RestoreImp();
        protected abstract void OnPlayImp();
        protected abstract void OnUpdateImp(float deltaTime);

        internal void Play()
        {
            m_timePass = 0;
            OnPlayImp();
        }

        //返回true表示效果结束
        internal bool OnUpdate(float deltaTime)
        {
            // The subclass update runs in both branches, but only a positive duration can end the
            // effect here. Example: with duration 2 and steps of 0.5, the fourth call returns true
            // once m_timePass reaches 2. A zero or negative duration never ends here.
            m_timePass += deltaTime;
            if (m_duration > 0)//有有效的持续时间，则计算总时间是否已经过去，如果过去了，则作用结束
            {
                OnUpdateImp(deltaTime);
                if (m_timePass >= m_duration) return true;
            }
            else
            {
                OnUpdateImp(deltaTime);
            }
            return false;
        }

        //作用结束
        internal void End()
        {
            if(m_restore)//是否效果结束，恢复原状？
                RestoreImp();
            // Removing the id keeps the owner's set in step with the effects the manager still
            // runs.
            m_owner.m_affectorHolder.m_affectorIDList.Remove(m_id);
        }

        #region IPoolObj<int>

        public virtual void reset() {
            m_id = 0;
            m_timePass = 0;
            m_duration = 0;
            m_restore = false;
            m_includeBinders = false;
            m_owner = null;
        }

        public void destory(){}

        /// <summary>
        /// The pool groups objects by this key, the affector type as an int, which is the same form
        /// AffectorFactory passes to alloc.
        /// </summary>
        public Int32 key() { return (Int32)m_type; }
        #endregion
    }
}
