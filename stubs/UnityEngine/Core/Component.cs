// Stand-in for UnityEngine.Component and Behaviour: what is attached to a GameObject, and the enabled state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject => m_go;
		public Transform transform => m_go?.transform;
		public string tag { get => m_go.tag; set => m_go.tag = value; }
		internal override string GetName() => m_go != null ? m_go.name : base.GetName();
		internal override void SetName(string value) { if (m_go != null) m_go.name = value; else base.SetName(value); }
		public bool CompareTag(string tag) => m_go.CompareTag(tag);

		public Component GetComponent(Type type) => m_go.GetComponent(type);
		public T GetComponent<T>() => m_go.GetComponent<T>();
		public Component GetComponent(string type) => m_go.GetComponent(type);
		public Component[] GetComponents(Type type) => m_go.GetComponents(type);
		public T[] GetComponents<T>() => m_go.GetComponents<T>();
		public void GetComponents<T>(List<T> results) => m_go.GetComponents(results);
		public Component GetComponentInChildren(Type t) => m_go.GetComponentInChildren(t);
		public Component GetComponentInChildren(Type t, bool includeInactive) => m_go.GetComponentInChildren(t, includeInactive);
		public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => m_go.GetComponentInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => m_go.GetComponentsInChildren(t, includeInactive);
		public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_go.GetComponentsInChildren<T>(includeInactive);
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => m_go.GetComponentsInChildren(includeInactive, result);
		public void GetComponentsInChildren<T>(List<T> results) => m_go.GetComponentsInChildren(results);
		public Component GetComponentInParent(Type t) => m_go.GetComponentInParent(t);
		public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_go.GetComponentsInParent<T>(includeInactive);

		public void SendMessage(string methodName) => m_go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_go.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_go.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => m_go.SendMessage(methodName, options);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.BroadcastMessage(methodName, parameter, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.SendMessageUpwards(methodName, value, options);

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
		public bool isActiveAndEnabled => m_on;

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
			if (this is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); PlayerLoop.Unregister(m); }
		}
	}
}
