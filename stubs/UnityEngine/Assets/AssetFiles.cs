// Part of the Resources and AssetBundle stand-ins: turns a file's bytes into an asset by its extension (README.md, "Resources").
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class AssetFiles
	{
		/// <summary>The asset for &lt;folder&gt;/&lt;path&gt;.* that fits the type, or null when no such file is there.</summary>
		internal static Object LoadFromFolder(string folder, string path, Type type)
		{
			string dir = Path.GetDirectoryName(Path.Combine(folder, path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir, name + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) != name)
					continue;
				Object obj = FromBytes(name, Path.GetExtension(file), () => File.ReadAllBytes(file), type);
				if (obj != null)
					return obj;
			}
			return null;
		}

		/// <summary>The asset of a file named name+ext, or null when its kind does not fit the type.</summary>
		internal static Object FromBytes(string name, string ext, Func<byte[]> read, Type type)
		{
			Type kind = KindOf(ext.ToLowerInvariant()) ?? type;
			if (!type.IsAssignableFrom(kind))
				return null;
			Object obj;
			if (kind == typeof(GameObject))
				obj = Prefab.Parse(Encoding.UTF8.GetString(read()), name);
			else if (kind == typeof(TextAsset))
				obj = new TextAsset(read());
			else if (kind == typeof(AssetBundleManifest))
				obj = new AssetBundleManifest(Encoding.UTF8.GetString(read()));
			else if (kind == typeof(AudioClip))
				obj = new AudioClip { length = ext.ToLowerInvariant() == ".wav" ? WavLength(read()) : 0f };
			else if (!kind.IsAbstract && typeof(Object).IsAssignableFrom(kind) && !typeof(Component).IsAssignableFrom(kind) && kind.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				obj = (Object)Activator.CreateInstance(kind, true);
			else
				return null;
			obj.name = name;
			return obj;
		}

		/// <summary>A WAV file's seconds from its RIFF header: the "data" chunk's size over the byte rate (0 if not a WAV).</summary>
		static float WavLength(byte[] b)
		{
			if (b.Length < 44 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF")
				return 0f;
			int byteRate = BitConverter.ToInt32(b, 28);
			for (int pos = 12; pos + 8 <= b.Length; pos += 8 + BitConverter.ToInt32(b, pos + 4))
				if (Encoding.ASCII.GetString(b, pos, 4) == "data")
					return byteRate > 0 ? (float)BitConverter.ToInt32(b, pos + 4) / byteRate : 0f;
			return 0f;
		}

		static Type KindOf(string ext)
		{
			switch (ext)
			{
				case ".prefab": return typeof(GameObject);
				case ".txt": case ".bytes": case ".xml": case ".lua": case ".json": case ".csv": case ".html": case ".htm": case ".yaml": case ".fnt":
					return typeof(TextAsset);
				case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": case ".bmp": return typeof(Texture2D);
				case ".wav": case ".mp3": case ".ogg": case ".aif": return typeof(AudioClip);
				case ".mat": return typeof(Material);
				case ".shader": return typeof(Shader);
				case ".anim": return typeof(AnimationClip);
				case ".mesh": return typeof(Mesh);
				case ".ttf": case ".otf": return typeof(Font);
				default: return null;
			}
		}
	}
}
