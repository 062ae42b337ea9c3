// The stand-in's player loop (no Unity API): live behaviours, coroutines and the destroy queue, run in Unity's order.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		struct Pending { public Object obj; public float at; }

		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Pending> s_destroy = new List<Pending>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int s_waitSeq;
		internal static bool s_quitRequested;
		static float s_fixedAccum;
		// engine parts (async loads, animation, audio...) that advance once a frame: after Update, before coroutines resume
		internal static event Action Tick;

		internal static void Register(MonoBehaviour b) => s_behaviours.Add(b);
		internal static void Unregister(MonoBehaviour b) => s_behaviours.Remove(b);

		// a message method of the script, private or public, declared on its class or a base class
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
				if (found != null) break;
			}
			return s_methods[(type, name)] = found;
		}

		internal static bool CallMessage(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is System.Collections.IEnumerator e && !b.m_destroyed && b.gameObject.activeInHierarchy) b.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		static void CallAll(string name, bool started)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_on && !b.m_destroyed && (!started || b.m_started)) CallMessage(b, name, null);
		}

		internal static void Broadcast(string name, object arg)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (!b.m_destroyed) CallMessage(b, name, arg);
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (match(c)) c.Stop();
			s_coroutines.RemoveAll(c => c.m_done);
		}

		internal static void ResumeWaitersOf(Coroutine done)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (!c.m_done && c.m_wait == Coroutine.Wait.Routine && c.m_on == done) c.Step();
		}

		static void RunCoroutines(Coroutine.Wait phase)
		{
			int seq = s_waitSeq;
			foreach (Coroutine c in s_coroutines.ToArray())
				if (c.Ready(phase, seq)) c.Step();
			s_coroutines.RemoveAll(c => c.m_done);
		}

		internal static void QueueDestroy(Object obj, float t) => s_destroy.Add(new Pending { obj = obj, at = Time.time + t });

		static void RunDestroyQueue()
		{
			foreach (Pending p in s_destroy.ToArray())
				if (Time.time >= p.at && s_destroy.Remove(p)) Object.DestroyImmediate(p.obj);
		}

		// one frame: time, Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, destroy
		internal static void RunFrame(float deltaTime)
		{
			Time.BeginFrame(deltaTime);
			Input.BeginFrame();
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_on && !b.m_started && !b.m_destroyed) { b.m_started = true; CallMessage(b, "Start", null); }
			s_fixedAccum += Time.deltaTime;
			while (s_fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				s_fixedAccum -= Time.fixedDeltaTime;
				Time.s_inFixedStep = true;
				CallAll("FixedUpdate", true);
				Time.s_inFixedStep = false;
				RunCoroutines(Coroutine.Wait.FixedUpdate);
			}
			CallAll("Update", true);
			Tick?.Invoke();
			RunCoroutines(Coroutine.Wait.Frame);
			CallAll("LateUpdate", true);
			// OnGUI runs once a frame here; Unity calls it once per GUI event, which can be
			// several times a frame.
			CallAll("OnGUI", true);
			RunCoroutines(Coroutine.Wait.EndOfFrame);
			RunDestroyQueue();
		}

		// the scene unloads: every root GameObject not kept by DontDestroyOnLoad goes
		internal static void DestroySceneObjects()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
				if (go.transform.m_parent == null && !go.m_dontDestroy) Object.DestroyImmediate(go);
		}

		internal static void Reset()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
				if (go.transform.m_parent == null) Object.DestroyImmediate(go);
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroy.Clear();
			s_quitRequested = false;
			s_fixedAccum = 0f;
			Time.Reset();
			Input.Reset();
		}
	}
}
