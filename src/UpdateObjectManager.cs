/*
 * Keeps a list of IUpdater objects and drives their OnUpdate, OnLateUpdate and OnFixedUpdate,
 * deferring list changes so the list is never modified while being walked. addToUpdateList and
 * removeFromUpdateList only queue the change. BeforeUpdate, run at the start of OnUpdate, applies
 * removals first and then additions. The valid flag marks entries to skip between a removal
 * request and the next OnUpdate.
 */
using System.Collections.Generic;

public abstract class UpdateObjectManager
{
    protected LinkedList<IUpdater> m_updateList = new LinkedList<IUpdater>();
    protected LinkedList<IUpdater> m_listToRemove = new LinkedList<IUpdater>();
    protected LinkedList<IUpdater> m_addCache = new LinkedList<IUpdater>();

    public virtual void addToUpdateList(IUpdater obj)
    {
        m_addCache.AddLast(obj);
    }

    public virtual IUpdater removeFromUpdateList(IUpdater obj)
    {
		// Cleared at once so loops reaching the object before BeforeUpdate skip it; dropping it
		// from m_addCache cancels a pending add.
		obj.valid = false;
		m_listToRemove.AddLast (obj);
		m_addCache.Remove (obj);
		return obj;
    }

    protected virtual void clearUpdate()
    {
		m_updateList.Clear ();
		m_listToRemove.Clear ();
		m_addCache.Clear ();
    }

    protected virtual void BeforeUpdate(float deltaTime)
    {
        // Removals run before additions, so an object removed and re-added in the same tick stays
        // in the list and is valid again.
        if (m_listToRemove.Count > 0)
        {
            var it = m_listToRemove.GetEnumerator();
            while (it.MoveNext())
            {
                m_updateList.Remove(it.Current);
            }
            it.Dispose();
            m_listToRemove.Clear();
        }
        if (m_addCache.Count > 0)
        {
            var it = m_addCache.GetEnumerator();
            while (it.MoveNext())
            {
				it.Current.valid = true;
                // An object added twice before a tick is appended twice and updated twice per
                // frame.
                m_updateList.AddLast(it.Current);
            }
            it.Dispose();
            m_addCache.Clear();
        }
    }

    public virtual void OnUpdate(float deltaTime)
    {
        BeforeUpdate(deltaTime);
        var it = m_updateList.GetEnumerator();
        while (it.MoveNext())
        {
			if (it.Current.valid)
			{
	            it.Current.OnUpdate(deltaTime);
			}
        }
        it.Dispose();
    }

    public virtual void OnLateUpdate(float deltaTime)
    {
        // OnLateUpdate and OnFixedUpdate do not call BeforeUpdate, so queued changes take effect
        // only after the next OnUpdate.
        var it = m_updateList.GetEnumerator();
        while (it.MoveNext())
        {
			if (it.Current.valid)
			{
	            it.Current.OnLateUpdate(deltaTime);
			}
        }
        it.Dispose();
    }

    public virtual void OnFixedUpdate(float deltaTime)
    {
        var it = m_updateList.GetEnumerator();
        while (it.MoveNext())
        {
			if (it.Current.valid)
			{
	            it.Current.OnFixedUpdate(deltaTime);
			}
        }
        it.Dispose();
    }

}
