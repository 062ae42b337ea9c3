/*
 * Owns all running affectors: a linked list sets the update order and a dictionary finds them by
 * id. PlayAlpha goes through AllocAffect, which registers the affector in both collections and in
 * the owner's holder, then configures and starts it. OnUpdate advances every affector and tears
 * down those that report completion. StopAffect, OnEntityDestory and ClearAll remove affectors
 * early. Removed affectors return to the factory pool, so a held reference must not be used after
 * its id is removed.
 */
using System;
using System.Collections.Generic;
namespace FenreVio
{
    class AffectorManager : Singleton<AffectorManager>
    {
        Dictionary<Int32, AffectorBase> m_queryDic = new Dictionary<int, AffectorBase>();
        LinkedList<AffectorBase> m_list = new LinkedList<AffectorBase>();
        IDAllocer_Int32 m_idAlloc = new IDAllocer_Int32(1);

        public void OnUpdate(float deltaTime)
        {
            var itNode = m_list.First;
            LinkedListNode<AffectorBase> preNode = null;//前一个节点
            while (itNode!= null)
            {
                var eft = itNode.Value;
                if (eft.OnUpdate(deltaTime))//返回true的话，表示该特效效果已经结束    
                {
                    // End reads m_owner and m_id, so it must run before Recycle resets those
                    // fields.
                    eft.End();//结束作用效果
                    m_list.Remove(itNode);
                    // After a removal, iteration resumes from the successor of the last kept node,
                    // or from the new head if none was kept, so no affector is skipped.
                    if (preNode == null) itNode = m_list.First;
                    else itNode = preNode.Next;
                    m_queryDic.Remove(eft.m_id);
                    AffectorFactory.Recycle(eft);
                }
                else
                {
                    preNode = itNode;
                    itNode = itNode.Next;
                }
            }
        }

        public void StopAffect(Int32 id)
        {
            AffectorBase affector = null;
            if (!m_queryDic.TryGetValue(id, out affector)) return;

            affector.End();
            // LinkedList.Remove by value searches the list from the head.
            m_list.Remove(affector);
            m_queryDic.Remove(id);
            AffectorFactory.Recycle(affector);
        }

        internal void OnEntityDestory(Int32 affID)
        {
            AffectorBase affector = null;
            // Unlike StopAffect, End is not called here, so no restore runs and the holder clears
            // its own id set.
            if (!m_queryDic.TryGetValue(affID, out affector)) return;
            m_list.Remove(affector);
            m_queryDic.Remove(affID);
            AffectorFactory.Recycle(affector);
        }

        public void ClearAll()
        {
            var iter = m_list.GetEnumerator();
            while (iter.MoveNext())
            {
                // Every affector is ended, with its restore, before it is recycled. The
                // collections are cleared only after the loop.
                iter.Current.End();
                AffectorFactory.Recycle(iter.Current);
            }
            iter.Dispose();
            m_list.Clear();
            m_queryDic.Clear();
        }

        AffectorBase AllocAffect(AffectorType t, Entity entity)
        {
            // A missing or not-ready entity gives null, which PlayAlpha turns into -1.
            if (entity == null || !entity.isReady) return null;

            AffectorBase affector = AffectorFactory.CreateAffector(t);
            if(affector == null) return null;
            affector.m_id = m_idAlloc.AllocID();
            m_queryDic.Add(affector.m_id, affector);
            m_list.AddLast(affector);

            affector.m_owner = entity;
            // The id links both ways: the manager maps it to the affector, and the holder keeps it
            // for cleanup.
            entity.m_affectorHolder.m_affectorIDList.Add(affector.m_id);
            return affector;
        }

        public Int32 PlayAlpha(Entity entity, float fadeinSecond, float toAlpha, bool restore, bool includeBinders)
        {
            AlphaAffector alpha = AllocAffect(AffectorType.alpha, entity) as AlphaAffector;
            if (alpha == null) return -1;
            alpha.m_toAlpha = toAlpha;
            // A negative duration holds the fade at m_toAlpha until StopAffect or ClearAll;
            // m_fadeout is not set here.
            alpha.m_duration = -1f;
            alpha.m_fadein = fadeinSecond;
            alpha.m_restore = restore;
            alpha.m_includeBinders = includeBinders;
            alpha.Play();
            return alpha.m_id;
        }

        public Int32 PlayAlpha(Entity entity, float fadeinPercent, float fadeoutPercent, float duration, float toAlpha, bool includeBinders)
        {
            AlphaAffector alpha = AllocAffect(AffectorType.alpha, entity) as AlphaAffector;
            if (alpha == null) return -1;
            alpha.m_toAlpha = toAlpha;
            alpha.m_duration = duration;
            // The percentages scale by duration, so fadeinPercent 0.25 with duration 4 gives a
            // one-second fade in. Restore is forced on so End puts the materials back.
            alpha.m_fadein = fadeinPercent * duration;
            alpha.m_fadeout = fadeoutPercent * duration;
            alpha.m_restore = true;
            alpha.m_includeBinders = includeBinders;
            alpha.Play();
            return alpha.m_id;
        }
        
    }
}
