// Stand-in for UnityEngine's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame,
// WaitForFixedUpdate, CustomYieldInstruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Contract with the asset side (AsyncOperation, WWW...): a yielded object implementing IWaitable keeps its
	// coroutine waiting while IsWaiting is true; so does a yielded object with a public bool isDone that is false.
	// Both are checked once a frame after Update, after PlayerLoop.Tick.
	internal interface IWaitable
	{
		bool IsWaiting { get; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, FixedUpdate, Routine, Waitable }

		internal readonly MonoBehaviour m_owner;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal Wait m_wait;
		internal int m_waitFrame, m_waitSeq;
		internal float m_until;
		internal object m_on;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_stack.Push(routine);
		}

		static PropertyInfo IsDoneProperty(object y)
		{
			PropertyInfo p = y?.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
			return p != null && p.PropertyType == typeof(bool) ? p : null;
		}
		static bool Waiting(object y) => y is IWaitable w ? w.IsWaiting : !(bool)IsDoneProperty(y).GetValue(y);

		internal void Stop() { m_done = true; m_stack.Clear(); }

		// is the coroutine ready to go on in this phase of the frame (phaseSeq: wait sequence at the start of the phase)
		internal bool Ready(Wait phase, int phaseSeq)
		{
			if (m_done) return false;
			switch (m_wait)
			{
				case Wait.Frame: return phase == Wait.Frame && Time.frameCount > m_waitFrame;
				case Wait.Seconds: return phase == Wait.Frame && Time.frameCount > m_waitFrame && Time.time >= m_until;
				case Wait.Waitable: return phase == Wait.Frame && Time.frameCount > m_waitFrame && !Waiting(m_on);
				case Wait.Routine: return ((Coroutine)m_on).m_done;
				default: return phase == m_wait && m_waitSeq <= phaseSeq;
			}
		}

		// run until the next yield that waits
		internal void Step()
		{
			while (!m_done)
			{
				if (m_stack.Count == 0) { m_done = true; break; }
				IEnumerator top = m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); break; }
				if (!more) { m_stack.Pop(); continue; }
				object y = top.Current;
				m_waitFrame = Time.frameCount;
				m_waitSeq = ++PlayerLoop.s_waitSeq;
				m_on = y;
				if (y is IEnumerator e2) { m_stack.Push(e2); continue; }
				if (y is WaitForSeconds ws) { m_wait = Wait.Seconds; m_until = Time.time + ws.m_Seconds; }
				else if (y is WaitForEndOfFrame) m_wait = Wait.EndOfFrame;
				else if (y is WaitForFixedUpdate) m_wait = Wait.FixedUpdate;
				else if (y is Coroutine c) { if (c.m_done) continue; m_wait = Wait.Routine; }
				else if (y is IWaitable || IsDoneProperty(y) != null) m_wait = Waiting(y) ? Wait.Waitable : Wait.Frame;
				else m_wait = Wait.Frame;
				return;
			}
			PlayerLoop.ResumeWaitersOf(this);
		}
	}
}
