// Stand-in for UnityEngine.MonoBehaviour: script base class with coroutines; the player loop calls its messages.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		/// <summary>
		/// Only the IEnumerator form exists in this stub; Unity also accepts a method name.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_destroyed || m_go == null || !m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			PlayerLoop.s_coroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopAllCoroutines() => PlayerLoop.StopCoroutines(c => c.m_owner == this);
	}
}
