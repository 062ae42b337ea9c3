/*
 * Runs callbacks after a given number of frames. DoItDelay takes a pooled NoParamDelayTask, stamps
 * it with the current frame count and a fresh id, and stores it in a linked list for ordered
 * scanning and in a dictionary for removal by id. OnUpdate, called once per frame, fires each task
 * whose wait has elapsed, unlinks it and returns it to the pool keyed by its TaskType.
 */
using System.Collections.Generic;

namespace FenreVio
{
	public enum TaskType
	{
		noparam,
	}
	abstract class DelayTaskBase : IPoolObj<int>
	{
		public int m_id;	//Task Id
		public TaskType m_taskType;		//Task Type
		public int m_delayFrame = 0;	//等待帧数
		public int m_addFrame = 0;		//加入时的帧数

		public int key()
		{
			return (int)this.m_taskType;
		}

		public void destory()
		{

		}

		/// <summary>
		/// 调用延时回调
		/// </summary>
		public abstract void callDelayMethod();

		/// <summary>
		/// 重置
		/// </summary>
		public abstract void reset();

	}

	class NoParamDelayTask : DelayTaskBase
	{
		//回掉方法类型
		public delegate void DelayMethod();
		public DelayMethod m_method;

		public NoParamDelayTask()
		{
			this.m_taskType = TaskType.noparam;
		}

		public override void callDelayMethod()
		{
			if (m_method != null)
			{
				m_method();
			}
		}

		public override void reset()
		{
			this.m_method = null;
			this.m_delayFrame = 0;
			this.m_addFrame = 0;
		}
	}

	/// <summary>
	/// 调度系统
	/// 调度系统的实现，是基于帧的概念。所有任务执行都是基于他在调度器中的对象执行的时间帧。
	/// </summary>
	class DelayTaskManager : Singleton<DelayTaskManager>
	{
		private ObjArrayPool _taskPool = new ObjArrayPool(1, 50);
		private LinkedList<DelayTaskBase> _tasks = new LinkedList<DelayTaskBase>();
		private Dictionary<int, DelayTaskBase> _queryDic = new Dictionary<int, DelayTaskBase>();
		private IDAllocer_Int32 _id_alloc = new IDAllocer_Int32(1);

		/// <summary>
		/// 执行一个延时无参数的方法
		///		直到这个调度器移除任务之前，这个任务都是一直运行的，可循环使用
		/// </summary>
		/// <param name="method"></param>
		/// <param name="delayFrame"></param>
		public int DoItDelay(NoParamDelayTask.DelayMethod method, int delayFrame)
		{
			// A task fires when frameCount minus m_addFrame reaches m_delayFrame. Added at frame
			// 100 with delay 3, it runs on the first OnUpdate at frame 103 or later; with delay 0
			// it runs on the next OnUpdate, even in the same frame. Each task runs once, after
			// which its id is no longer known.
			var temp = this.alloc<NoParamDelayTask>(TaskType.noparam);
			temp.m_method = method;
			temp.m_delayFrame = delayFrame;
			temp.m_addFrame = UnityEngine.Time.frameCount;

			temp.m_id = _id_alloc.AllocID();
			_tasks.AddLast(temp);
			_queryDic.Add(temp.m_id, temp);
			return temp.m_id;
		}

		public void RemoveTask(int id)
		{
			//移除任务
			DelayTaskBase task = null;
			// Unknown ids and ids whose task has already fired are ignored.
			if (!_queryDic.TryGetValue(id, out task))
			{
				return;
			}
			_queryDic.Remove(id);
			this._tasks.Remove(task);
			_taskPool.recycle(task);
		}

		public void OnUpdate()
		{
			//执行任务，和管理所有任务
			int currentFrame = UnityEngine.Time.frameCount;
			LinkedListNode<DelayTaskBase> node = this._tasks.First;
			// The last node is captured before scanning, so tasks added by callbacks during this
			// pass wait for the next OnUpdate. The loop also stops if a callback removed that
			// node.
			LinkedListNode<DelayTaskBase> endNode = this._tasks.Last;
			LinkedListNode<DelayTaskBase> lastNode = null;
			while (node != null)
			{
				DelayTaskBase task = node.Value;
				bool isEnd = node == endNode;
				if (currentFrame - task.m_addFrame >= task.m_delayFrame)
				{
					// The node is unlinked before the callback runs, so a RemoveTask on this id
					// from inside the callback is ignored.
					this._tasks.Remove(node);
					this._queryDic.Remove(task.m_id);
					task.callDelayMethod();
					if (lastNode == null)
						node = this._tasks.First;
					else
						node = lastNode.Next;
					_taskPool.recycle(task);
				}
				else
				{
					node = node.Next;
				}
				if (isEnd || endNode.List == null)
					break;
			}
		}

		public void Clear()
		{
			foreach (DelayTaskBase t in this._tasks)
				this._taskPool.recycle(t);

			this._tasks.Clear();
			this._queryDic.Clear();
		}

		private T alloc<T>(TaskType t) where T : DelayTaskBase, new()
		{
			// The pool is keyed by TaskType. A miss, or a pooled object of another class, yields
			// null, and a new task is built.
			T task = _taskPool.alloc((int)t) as T;
			if (task == null)
			{
				task = new T();
			}
			return task;
		}
	}
}
