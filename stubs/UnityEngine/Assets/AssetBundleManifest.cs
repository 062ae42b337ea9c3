// Stand-in for UnityEngine.AssetBundleManifest and Hash128: the bundle list and dependencies, read from the manifest asset's text (README.md, "Asset bundle").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public class AssetBundleManifest : Object
	{
		readonly Dictionary<string, string[]> m_deps = new Dictionary<string, string[]>();
		readonly Dictionary<string, Hash128> m_hashes = new Dictionary<string, Hash128>();

		/// <summary>One line per bundle: "name: dependency dependency ...".</summary>
		internal AssetBundleManifest(string text)
		{
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Trim();
				int colon = line.IndexOf(':');
				if (colon < 0)
					continue;
				string bundle = line.Substring(0, colon).Trim();
				m_deps[bundle] = line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				// The hash is the MD5 of this manifest line, so it changes only when the bundle's
				// dependency line changes; Unity's bundle hash comes from the built bundle.
				m_hashes[bundle] = new Hash128(MD5.HashData(Encoding.UTF8.GetBytes(line)));
			}
		}

		public string[] GetDirectDependencies(string assetBundleName) => m_deps.TryGetValue(assetBundleName, out string[] d) ? (string[])d.Clone() : new string[0];

		public Hash128 GetAssetBundleHash(string assetBundleName) => m_hashes.TryGetValue(assetBundleName, out Hash128 h) ? h : default(Hash128);
	}

	public struct Hash128
	{
		readonly ulong m_u0, m_u1;

		internal Hash128(byte[] b) { m_u0 = BitConverter.ToUInt64(b, 0); m_u1 = BitConverter.ToUInt64(b, 8); }

		public bool isValid => m_u0 != 0 || m_u1 != 0;

		public override string ToString() => m_u0.ToString("x16") + m_u1.ToString("x16");
	}
}
