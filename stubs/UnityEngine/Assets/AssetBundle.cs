// Stand-in for UnityEngine.AssetBundle: a plain bundle format read from a file at an offset (README.md, "Asset bundle").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		static readonly HashSet<string> s_open = new HashSet<string>();

		readonly string m_file, m_key;
		readonly List<string> m_names = new List<string>();
		readonly List<long> m_starts = new List<long>(), m_lengths = new List<long>();
		readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

		AssetBundle(string file, string key) { m_file = file; m_key = key; }

		/// <summary>
		/// crc is ignored here, whereas Unity checks the bundle against a nonzero crc and fails the
		/// load when they differ.
		/// </summary>
		public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
		{
			string key = Path.GetFullPath(path) + "@" + offset;
			if (s_open.Contains(key))
			{
				Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
				return null;
			}
			var ab = new AssetBundle(path, key);
			if (!ab.ReadIndex((long)offset))
			{
				Debug.LogError("Unable to read header from archive file: " + path);
				return null;
			}
			s_open.Add(key);
			ab.name = Path.GetFileName(path);
			return ab;
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc, ulong offset) => new AssetBundleCreateRequest(() => LoadFromFile(path, crc, offset));

		/// <summary>Index: "AssetBundle", then one line "length name" per asset, an empty line, then the contents in index order.</summary>
		bool ReadIndex(long offset)
		{
			if (!File.Exists(m_file))
				return false;
			using (var fs = File.OpenRead(m_file))
			{
				fs.Position = offset;
				if (ReadLine(fs) != "AssetBundle")
					return false;
				var lengths = new List<long>();
				for (string line = ReadLine(fs); !string.IsNullOrEmpty(line); line = ReadLine(fs))
				{
					int sp = line.IndexOf(' ');
					lengths.Add(long.Parse(line.Substring(0, sp)));
					m_names.Add(line.Substring(sp + 1));
				}
				long pos = fs.Position;
				foreach (long len in lengths)
				{
					m_starts.Add(pos);
					m_lengths.Add(len);
					pos += len;
				}
				return pos <= fs.Length;
			}
		}

		static string ReadLine(Stream s)
		{
			var bytes = new List<byte>();
			for (int b = s.ReadByte(); b != '\n'; b = s.ReadByte())
			{
				if (b < 0)
					return bytes.Count == 0 ? null : Encoding.UTF8.GetString(bytes.ToArray());
				bytes.Add((byte)b);
			}
			return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
		}

		byte[] Read(int i)
		{
			using (var fs = File.OpenRead(m_file))
			{
				fs.Position = m_starts[i];
				var buf = new byte[m_lengths[i]];
				fs.ReadExactly(buf);
				return buf;
			}
		}

		/// <summary>An asset is found by its full name or by its file name without extension, ignoring case.</summary>
		int IndexOf(string name)
		{
			for (int i = 0; i < m_names.Count; i++)
				if (string.Equals(m_names[i], name, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetFileNameWithoutExtension(m_names[i]), name, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		public Object LoadAsset(string name, Type type)
		{
			int i = IndexOf(name);
			if (i < 0)
				return null;
			string key = m_names[i] + "|" + type.FullName;
			if (m_loaded.TryGetValue(key, out Object obj) && obj != null)
				return obj;
			obj = AssetFiles.FromBytes(Path.GetFileNameWithoutExtension(m_names[i]), Path.GetExtension(m_names[i]), () => Read(i), type);
			if (obj != null)
				m_loaded[key] = obj;
			return obj;
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(() => new[] { LoadAsset(name, type) });

		public Object[] LoadAllAssets() => m_names.Where(n => !IsScene(n)).Select(n => LoadAsset(n, typeof(Object))).Where(o => o != null).ToArray();

		public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest(LoadAllAssets);

		static bool IsScene(string name) => name.EndsWith(".unity", StringComparison.OrdinalIgnoreCase);

		public string[] GetAllAssetNames() => m_names.Where(n => !IsScene(n)).ToArray();

		public string[] GetAllScenePaths() => m_names.Where(IsScene).ToArray();

		/// <summary>Closes the bundle; with true the assets loaded from it are destroyed too.</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object obj in m_loaded.Values)
					DestroyImmediate(obj, true);
			m_loaded.Clear();
			s_open.Remove(m_key);
			m_names.Clear();
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		readonly Func<AssetBundle> m_load;

		internal AssetBundleCreateRequest(Func<AssetBundle> load) { m_load = load; }

		public AssetBundle assetBundle { get; private set; }

		internal override bool Step()
		{
			assetBundle = m_load();
			return true;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		readonly Func<Object[]> m_load;

		internal AssetBundleRequest(Func<Object[]> load) { m_load = load; }

		Object[] m_assets;

		public Object asset => m_assets != null && m_assets.Length > 0 ? m_assets[0] : null;

		internal override bool Step()
		{
			m_assets = m_load();
			return true;
		}
	}
}
