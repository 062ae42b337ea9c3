// Stand-in for UnityEngine.Resources: assets read from files under <Application.dataPath>/Resources (README.md, "Resources").
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path, Type systemTypeInstance)
		{
			// Only this one folder is searched, whereas Unity merges every Resources folder in the
			// project.
			string folder = Path.Combine(Application.dataPath, "Resources");
			string key = folder + "|" + path + "|" + systemTypeInstance.FullName;
			if (s_loaded.TryGetValue(key, out Object obj) && obj != null)
				return obj;
			obj = AssetFiles.LoadFromFolder(folder, path, systemTypeInstance);
			if (obj != null)
				s_loaded[key] = obj;
			return obj;
		}

		public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest(() => Load(path, type));

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Only this cache is cleared, whereas Unity unloads assets that are no longer
			// referenced.
			s_loaded.Clear();
			return new AsyncOperation();
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		readonly Func<Object> m_load;
		Object m_asset;

		internal ResourceRequest(Func<Object> load) { m_load = load; }

		public Object asset => m_asset;

		internal override bool Step()
		{
			m_asset = m_load();
			return true;
		}
	}
}
