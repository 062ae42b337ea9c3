// Stand-in for UnityEngine.AsyncOperation: work finished by the player loop over the next frames; coroutines wait while isDone is false.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction, IWaitable
	{
		static readonly List<AsyncOperation> s_pending = new List<AsyncOperation>();

		static AsyncOperation() { PlayerLoop.Tick += UpdateAll; }

		internal AsyncOperation() { s_pending.Add(this); }

		public bool isDone { get; private set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;

		bool IWaitable.IsWaiting => !isDone;

		/// <summary>One frame of work; true when the operation has finished.</summary>
		internal virtual bool Step() => true;

		/// <summary>Once a frame, after Update and the coroutines.</summary>
		internal static void UpdateAll()
		{
			foreach (AsyncOperation op in s_pending.ToArray())
			{
				if (!op.Step())
					continue;
				op.isDone = true;
				op.progress = 1f;
				s_pending.Remove(op);
			}
		}
	}
}
