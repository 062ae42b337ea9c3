// Part of the UnityEngine stand-in: Object.Instantiate's copy of a GameObject hierarchy (no Unity API): components and their serialized fields, with
// references to objects inside the copied hierarchy pointed at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
#pragma warning disable SYSLIB0050 // IsSerializable/IsNotSerialized: Unity's own serialization rules

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			var pairs = new List<(Component, Component)>();
			GameObject go = CloneNode(src, map, pairs);
			foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
			return go;
		}

		static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name);
			go.m_active = src.activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			go.hideFlags = src.hideFlags;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyLocal(src.transform);
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_go = go;
				if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.enabled;
				go.m_components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in src.transform.m_children)
				CloneNode(child.gameObject, map, pairs).transform.SetParentNoNotify(go.transform);
			return go;
		}

		// engine components keep all their fields; scripts their public and [SerializeField] fields, as Unity serializes them
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || !engine && !(ScriptField(f) && Serializable(f.FieldType))) continue;
					f.SetValue(to, Copy(f.GetValue(from), map, depth));
				}
			}
		}

		// Unity's serializer creates a script's fields of a [Serializable] class (and theirs, some levels deep)
		internal static void CreateSerializedFields(object obj, int depth = 0)
		{
			// Stops after eight nested levels (depth 0 to 7) in this stub, while Unity's
			// serializer goes down to ten levels.
			if (depth > 7) return;
			for (Type t = obj.GetType(); t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					Type ft = f.FieldType;
					if (!ScriptField(f) || !Serializable(ft) || !ft.IsClass || ft.IsArray || ft.IsGenericType || ft.Assembly == typeof(object).Assembly
						|| typeof(Object).IsAssignableFrom(ft) || f.GetValue(obj) != null) continue;
					object value = Activator.CreateInstance(ft, true);
					f.SetValue(obj, value);
					CreateSerializedFields(value, depth + 1);
				}
		}

		// a script's field that Unity serializes: public or [SerializeField], neither [NonSerialized] nor readonly
		static bool ScriptField(FieldInfo f) =>
			!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericType) return false;
			// Any struct passes here, while Unity serializes a script's own struct only when it is
			// marked [Serializable].
			return t.IsValueType || t.IsSerializable;
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case string _: return v;
				case Array a:
				{
					var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
					return r;
				}
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
				{
					var r = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) r.Add(Copy(e, map, depth));
					return r;
				}
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || depth > 7 || !t.IsSerializable && !t.IsValueType) return v;
			object copy = s_memberwiseClone.Invoke(v, null);
			if (!t.IsPrimitive && t.Namespace != "UnityEngine") CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
