// Stand-in for UnityEngine.Object: names, instance ids, Destroy/Instantiate/Find, and Unity's "destroyed equals null".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		HideAndDontSave = 61
	}

	public class Object
	{
		static int s_nextId;
		int m_id = ++s_nextId;
		string m_name = "";
		internal bool m_destroyed;

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => m_name;
		internal virtual void SetName(string value) { m_name = value; }
		public HideFlags hideFlags { get; set; }

		public override int GetHashCode() => m_id;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => !IsNull(exists);

		// Destroy happens at the end of the frame (or after t seconds); DestroyImmediate now.
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) PlayerLoop.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
		/// <summary>
		/// allowDestroyingAssets is ignored here, so assets are destroyed either way; Unity refuses
		/// to destroy an asset unless this flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);
		internal virtual void DestroyNow() { m_destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// For a child this stub keeps the child's whole root hierarchy; Unity keeps only root
			// GameObjects and warns when handed a child.
			if (go) go.transform.root.gameObject.m_dontDestroy = true;
		}

		// clone of this object alone (assets); GameObject/Component clone their whole hierarchy
		internal virtual Object CloneObject()
		{
			Object o = (Object)MemberwiseClone();
			o.m_id = ++s_nextId;
			return o;
		}

		public static Object Instantiate(Object original) => Instantiate(original, null, true, null, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = original.CloneObject();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject go = Cloner.CloneHierarchy(srcGo, map);
			go.name = srcGo.name + "(Clone)";
			Transform t = go.transform, st = srcGo.transform;
			if (parent != null)
			{
				t.SetParentNoNotify(parent);
				if (worldStays) { t.position = st.position; t.rotation = st.rotation; }
			}
			else { t.localPosition = st.position; t.localRotation = st.rotation; }
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			go.OnCreated();
			return map[original];
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.s_all)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
	}
}
