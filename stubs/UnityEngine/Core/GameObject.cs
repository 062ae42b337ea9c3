// Stand-in for UnityEngine.GameObject: a node of the scene holding a Transform and components, with tag, layer and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_all = new List<GameObject>();
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_dontDestroy;
		internal bool m_active = true;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			Init(name);
			if (components != null)
				foreach (Type t in components) AddComponent(t);
		}

		void Init(string name)
		{
			SetName(name);
			var t = new Transform();
			t.m_go = this;
			m_components.Add(t);
			s_all.Add(this);
		}

		public Transform transform => (Transform)m_components[0];
		public GameObject gameObject => this;
		/// <summary>
		/// Any int is kept as the layer here; Unity accepts only 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is taken as a tag here and null becomes Untagged; Unity rejects a tag that is
		/// not defined in the project's tag list.
		/// </summary>
		public string tag { get => m_tag; set => m_tag = value ?? "Untagged"; }
		public bool CompareTag(string tag) => m_tag == tag;
		public bool isStatic { get; set; }

		public bool activeSelf => m_active;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_parent)
					if (!t.m_go.m_active) return false;
				return !m_destroyed;
			}
		}
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			transform.RefreshActive();
		}

		// the GameObject came into being (new, AddComponent, Instantiate): wake its behaviours
		internal void OnCreated() => transform.RefreshActive();

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return transform;
			foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type req = ((RequireComponent)a).m_Type0;
				if (GetComponent(req) == null) AddComponent(req);
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_go = this;
			if (c is MonoBehaviour) Cloner.CreateSerializedFields(c);
			m_components.Add(c);
			if (c is Behaviour b) b.RefreshState();
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => Collect<T>(typeof(T), false, false, false);
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = Collect<Component>(type, true, false, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
		public T[] GetComponentsInChildren<T>() => Collect<T>(typeof(T), true, false, false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(typeof(T), true, false, includeInactive);
		public Component GetComponentInParent(Type type)
		{
			Component[] all = Collect<Component>(type, false, true, false);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

		T[] Collect<T>(Type type, bool children, bool parents, bool includeInactive)
		{
			var found = new List<T>();
			if (children) CollectDown(transform, type, includeInactive, found);
			else if (parents)
			{
				for (Transform t = transform; t != null; t = t.m_parent)
					if (includeInactive || t.m_go.activeInHierarchy) AddOwn(t.m_go, type, found);
			}
			else AddOwn(this, type, found);
			return found.ToArray();
		}
		static void CollectDown<T>(Transform t, Type type, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.m_go.activeInHierarchy) return;
			AddOwn(t.m_go, type, found);
			foreach (Transform c in t.m_children.ToArray()) CollectDown(c, type, includeInactive, found);
		}
		static void AddOwn<T>(GameObject go, Type type, List<T> found)
		{
			foreach (Component c in go.m_components)
				if (type.IsInstanceOfType(c)) found.Add((T)(object)c);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour mb) any |= PlayerLoop.CallMessage(mb, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in s_all.ToArray())
				{
					if (go.transform.m_parent != null || go.name != rootName || !go.activeInHierarchy) continue;
					Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
					if (t != null && t.m_go.activeInHierarchy) return t.m_go;
				}
				return null;
			}
			foreach (GameObject go in s_all)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			s_all.FindAll(go => go.m_tag == tag && go.activeInHierarchy).ToArray();

		internal override Object CloneObject() => throw new InvalidOperationException();

		internal override void DestroyNow()
		{
			if (m_destroyed) return;
			Transform t = transform;
			var all = new List<GameObject>();
			foreach (Transform c in t.GetComponentsInChildren<Transform>(true)) all.Add(c.m_go);
			foreach (GameObject go in all)
				foreach (Component c in go.m_components.ToArray())
					if (c is Behaviour b) b.ShutDown();
			foreach (GameObject go in all)
				foreach (Component c in go.m_components.ToArray())
					if (c is MonoBehaviour mb && mb.m_awoken) PlayerLoop.CallMessage(mb, "OnDestroy", null);
			t.SetParentNoNotify(null);
			foreach (GameObject go in all)
			{
				foreach (Component c in go.m_components) c.m_destroyed = true;
				go.m_destroyed = true;
				s_all.Remove(go);
			}
		}
	}
}
