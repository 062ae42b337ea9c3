// Stand-in for UnityEngine.Component and Behaviour: what is attached to a GameObject, and the enabled state.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject => m_go;
		public Transform transform => m_go?.transform;
		internal override string GetName() => m_go != null ? m_go.name : base.GetName();
		internal override void SetName(string value) { if (m_go != null) m_go.name = value; else base.SetName(value); }
		public bool CompareTag(string tag) => m_go.CompareTag(tag);

		public Component GetComponent(Type type) => m_go.GetComponent(type);
		public T GetComponent<T>() => m_go.GetComponent<T>();
		public T[] GetComponents<T>() => m_go.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();

		internal override Object CloneObject() => throw new InvalidOperationException();

		internal override void DestroyNow()
		{
			if (m_destroyed) return;
			if (this is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			if (this is Behaviour b) b.ShutDown();
			if (this is MonoBehaviour mb && mb.m_awoken) PlayerLoop.CallMessage(mb, "OnDestroy", null);
			m_go?.m_components.Remove(this);
			m_destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		internal bool m_on;

		public bool enabled
		{
			get => m_enabled;
			set { if (m_enabled == value) return; m_enabled = value; RefreshState(); }
		}

		// bring the behaviour in line with enabled and its GameObject's active state (Awake/OnEnable/OnDisable)
		internal void RefreshState()
		{
			if (m_destroyed || m_go == null) return;
			bool active = m_go.activeInHierarchy;
			if (active && this is MonoBehaviour mb0 && !mb0.m_awoken)
			{
				mb0.m_awoken = true;
				PlayerLoop.Register(mb0);
				PlayerLoop.CallMessage(mb0, "Awake", null);
				if (m_destroyed || m_go == null) return;
			}
			if (!active && this is MonoBehaviour mb1) mb1.StopAllCoroutines();
			bool on = active && m_enabled;
			if (on == m_on) return;
			m_on = on;
			if (this is MonoBehaviour mb) PlayerLoop.CallMessage(mb, on ? "OnEnable" : "OnDisable", null);
		}

		internal void ShutDown()
		{
			if (m_on)
			{
				m_on = false;
				if (this is MonoBehaviour mb) PlayerLoop.CallMessage(mb, "OnDisable", null);
			}
			if (this is MonoBehaviour m) { m.StopAllCoroutines(); PlayerLoop.Unregister(m); }
		}
	}
}
