// Part of the Resources and AssetBundle stand-ins: the plain prefab text format (README.md, "Prefab").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	internal static class Prefab
	{
		/// <summary>Builds the GameObject hierarchy that the text describes; its root is named after the asset. Like a
		/// prefab asset it is outside the scene and its behaviours do not wake; Instantiate makes a live copy.</summary>
		internal static GameObject Parse(string text, string assetName)
		{
			var stack = new List<KeyValuePair<int, GameObject>>();
			var refs = new List<Action>();
			GameObject root = null;
			foreach (string raw in text.Replace("\r", "").Split('\n'))
			{
				string line = raw.TrimStart(' ', '\t');
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				int indent = raw.Length - line.Length;
				while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent)
					stack.RemoveAt(stack.Count - 1);
				GameObject parent = stack.Count > 0 ? stack[stack.Count - 1].Value : null;
				if (line.StartsWith("GameObject "))
				{
					var go = new GameObject(line.Substring(11).Trim());
					if (parent != null)
						go.transform.SetParent(parent.transform, false);
					else if (root == null)
						(root = go).SetActive(false);
					else
						throw new FormatException("prefab " + assetName + ": a second root " + go.name);
					stack.Add(new KeyValuePair<int, GameObject>(indent, go));
				}
				else if (line.StartsWith("component ") && parent != null)
				{
					string[] parts = line.Substring(10).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					Type type = FindType(parts[0]) ?? throw new FormatException("prefab " + assetName + ": no type " + parts[0]);
					object target = type == typeof(GameObject) ? parent : (object)(parent.GetComponent(type) ?? parent.AddComponent(type));
					for (int i = 1; i < parts.Length; i++)
					{
						int eq = parts[i].IndexOf('=');
						SetMember(target, parts[i].Substring(0, eq), parts[i].Substring(eq + 1), refs, () => root);
					}
				}
				else
					throw new FormatException("prefab " + assetName + ": cannot read line: " + line);
			}
			if (root == null)
				return null;
			foreach (Action set in refs)
				set();
			root.name = assetName;
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
				GameObject.s_all.Remove(t.gameObject);
			root.m_active = true;
			return root;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = asm.GetType(name);
				if (t != null)
					return t;
			}
			return null;
		}

		static void SetMember(object target, string member, string value, List<Action> refs, Func<GameObject> root)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			Type type = target.GetType();
			FieldInfo field = null;
			for (Type t = type; field == null && t != null; t = t.BaseType)
				field = t.GetField(member, flags);
			PropertyInfo prop = field == null ? type.GetProperty(member, flags) : null;
			if (field == null && (prop == null || !prop.CanWrite))
				throw new FormatException("prefab: " + type.FullName + " has no member " + member);
			Type memberType = field != null ? field.FieldType : prop.PropertyType;
			Action<object> set = v => { if (field != null) field.SetValue(target, v); else prop.SetValue(target, v); };
			if (value.StartsWith("@"))
				refs.Add(() => set(Reference(root(), value.Substring(1), memberType)));
			else
				set(Convert(value, memberType));
		}

		/// <summary>@path names an object of the same prefab by its path from the root ("@" alone is the root).</summary>
		static object Reference(GameObject root, string path, Type type)
		{
			Transform t = path.Length == 0 ? root.transform : root.transform.Find(path);
			if (t == null)
				throw new FormatException("prefab: no child " + path);
			return type == typeof(GameObject) ? t.gameObject : (object)t.GetComponent(type);
		}

		static object Convert(string value, Type type)
		{
			if (type == typeof(string))
				return value;
			if (type.IsEnum)
				return Enum.Parse(type, value);
			if (type.IsPrimitive)
				return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			if (type.IsValueType)
			{
				// A struct of floats (Vector3, Color...) from comma-separated values in field order.
				object box = Activator.CreateInstance(type);
				FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
				string[] vals = value.Split(',');
				for (int i = 0; i < vals.Length; i++)
					fields[i].SetValue(box, float.Parse(vals[i], CultureInfo.InvariantCulture));
				return box;
			}
			throw new FormatException("prefab: cannot set a " + type.Name + " from " + value);
		}
	}
}
