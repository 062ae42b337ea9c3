/// <summary>
/// Tracks the pending loads an object waits on and the queue that polls them. WaitforResource
/// inserts each AsyncLoadInfo in ascending m_loadPriority order, after any of equal priority, so
/// priorities [1,1,3] plus a new 1 give index 2, and it registers the object with the queue. Each
/// UpdateWaitResources pass calls UpdateforWait. That method walks the list backward so RemoveAt
/// skips nothing, drops loads that reached e_loaded or e_invalid, and hands each one to
/// updateForItem or updateForBadResource. When an object's list empties, the queue unlinks it and
/// clears its m_queue.
/// </summary>
public abstract class IAsyncObject
{
	protected System.Collections.Generic.List<AsyncLoadInfo> m_waitResources = new System.Collections.Generic.List<AsyncLoadInfo>();
	public AsyncObjectQueue m_queue;

	protected bool m_isReady = false;
	public bool isProcessing
	{
		get { return m_waitResources.Count == 0; }
	}
	public virtual bool isReady
	{
		get
		{
			return m_isReady;
		}

	}

	/// <summary>
	/// 设置当前类需要等待的资源
	/// </summary>
	public virtual void WaitforResource(AsyncObjectQueue theQueue, AsyncLoadInfo loadInfo)
	{
		int index = 0;
		foreach (AsyncLoadInfo info in m_waitResources)
		{
			if (info.m_loadPriority > loadInfo.m_loadPriority)
			{
				break;
			}
			++index;
		}
		m_waitResources.Insert(index, loadInfo);
		if (theQueue != null)
		{
			this.m_queue = theQueue;
			theQueue.AddAyncObject(this);
		}
		m_isReady = false;
	}

	/// <summary>
	/// 当前等待的资源是否还可以继续等待
	/// </summary>
	public virtual bool UpdateforWait()
	{
		for (int i = m_waitResources.Count - 1; i >= 0; i--)
		{
			AsyncLoadInfo info = m_waitResources[i];
			if (info.m_state == LoadState.e_loaded || info.m_state == LoadState.e_invalid)
			{
				m_waitResources.RemoveAt(i);
				if (info.m_state == LoadState.e_loaded)
				{
					updateForItem(info);
				}
				else
				{
					updateForBadResource(info);
				}
			}
		}
		return m_waitResources.Count == 0;
	}

	public virtual void CancelWaitResources(AsyncLoadInfo loadInfo)
	{
		m_waitResources.Remove(loadInfo);
		// m_isReady only turns true here or in CancelAllWaitResources. UpdateforWait emptying the
		// list does not set it.
		this.m_isReady = m_waitResources.Count == 0;
	}

	public virtual void CancelAllWaitResources()
	{
		m_waitResources.Clear();
		m_isReady = true;
	}

	protected abstract void updateForItem(AsyncLoadInfo loadInfo);
	protected abstract void updateForBadResource(AsyncLoadInfo loadInfo);
}

public class AsyncObjectQueue : Singleton<AsyncObjectQueue>
{
	private System.Collections.Generic.LinkedList<IAsyncObject> m_asyncObjList = new System.Collections.Generic.LinkedList<IAsyncObject>();

	public AsyncObjectQueue()
	{
	}

	public void AddAyncObject(IAsyncObject obj)
	{
		m_asyncObjList.AddLast(obj);
	}

	public void RemoveAyncObject(IAsyncObject obj)
	{
		m_asyncObjList.Remove(obj);
	}

	/// <summary>
	///DoUpdate中调用这个函数
	/// </summary>
	public void UpdateWaitResources()
	{
		var node = m_asyncObjList.First;
		System.Collections.Generic.LinkedListNode<IAsyncObject> lastNode = null;
		while (node != null)
		{
			IAsyncObject theObject = node.Value;

			// lastNode stays null, so after a removal the walk restarts from the list head.
			// Objects still waiting are polled again in the same pass.
			if (theObject.UpdateforWait())
			{
				theObject.m_queue = null;
				m_asyncObjList.Remove(node);
				if (lastNode == null)
					node = m_asyncObjList.First;
				else
					node = lastNode.Next;
			}
			else
			{
				node = node.Next;
			}
		}
	}
}
