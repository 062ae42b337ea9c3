using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

// Resources, bundles, audio and scenes share the player loop, the packs and the managers' singletons: run alone.
[CollectionDefinition("Resources", DisableParallelization = true)]
public class ResourcesCollection { }

/// <summary>The data these tests load, made in a temp folder: Resources files and a pack of asset bundles.</summary>
public static class ResTestData
{
    public class Ep : MonoBehaviour { }

    static string Repo([CallerFilePath] string file = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));

    /// <summary>A dataPath whose Resources hold the shipped other/*.prefab, test/box.prefab, inner/test/lamp.prefab, test/stone.png and sound/*.wav.</summary>
    public static string Assets()
    {
        string root = Path.Combine(Path.GetTempPath(), "res-tests-" + Guid.NewGuid().ToString("N"));
        string res = Path.Combine(root, "Resources");
        Directory.CreateDirectory(Path.Combine(res, "other"));
        foreach (string file in Directory.GetFiles(Path.Combine(Repo(), "Assets", "Resources", "other")))
            File.Copy(file, Path.Combine(res, "other", Path.GetFileName(file)));
        Write(res, "test/box.prefab", "GameObject box\n  GameObject lid\n");
        Write(res, "inner/test/lamp.prefab", "GameObject lamp\n");
        Write(res, "test/stone.png", "png");
        Wav(res, "sound/bgm1.wav", 10f);
        Wav(res, "sound/bgm2.wav", 10f);
        Wav(res, "sound/click.wav", 0.5f);
        Wav(res, "sound/hit.wav", 1f);
        PlayerHost.Setup(root, Path.Combine(root, "persistent"));
        return root;
    }

    static void Write(string dir, string name, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, name)));
        File.WriteAllText(Path.Combine(dir, name), text);
    }

    /// <summary>A silent 8 kHz, 8-bit mono WAV file of the given seconds.</summary>
    static void Wav(string dir, string name, float seconds)
    {
        int size = (int)(8000 * seconds);
        var w = new BinaryWriter(new MemoryStream());
        w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + size); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
        w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
        w.Write(Encoding.ASCII.GetBytes("data")); w.Write(size); w.Write(new byte[size]);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, name)));
        File.WriteAllBytes(Path.Combine(dir, name), ((MemoryStream)w.BaseStream).ToArray());
    }

    /// <summary>A bundle in the engine stand-in's plain format.</summary>
    static string Bundle(params (string name, string text)[] assets)
    {
        var b = new StringBuilder("AssetBundle\n");
        foreach (var a in assets)
            b.Append(Encoding.UTF8.GetByteCount(a.text)).Append(' ').Append(a.name).Append('\n');
        b.Append('\n');
        foreach (var a in assets)
            b.Append(a.text);
        return b.ToString();
    }

    /// <summary>
    /// The pack other.pck in the outer data, opened: box.prefab depends on stone.png, and the manifest
    /// bundle. Returns the pack's file.
    /// </summary>
    public static string BundlePack(PackFolders f)
    {
        string dir = Path.Combine(f.Root, "bundles", "other");
        Write(dir, "box.prefab.ab", Bundle(("assets/resources/other/box.prefab", "GameObject box\n  GameObject lid\n")));
        Write(dir, "stone.png.ab", Bundle(("assets/resources/other/stone.png", "png")));
        Write(dir, "assetbundles.ab", Bundle(("AssetBundleManifest",
            "assets/resources/other/box.prefab: assets/resources/other/stone.png\nassets/resources/other/stone.png:\n")));
        string pck = f.MakePack(f.Outer, "other", dir);
        Assert.True(PackFolders.Open("other", false));
        return pck;
    }

    /// <summary>True when the bundle is not open: it can be opened (and is closed again).</summary>
    public static bool IsClosed(string pck, string fileInPck)
    {
        int isInner;
        int offset = AFileWrapper.exp_af_GetFileOffset(fileInPck, null, 0, out isInner);
        AssetBundle ab = AssetBundle.LoadFromFile(pck, 0, (ulong)offset);
        if (ab == null)
            return false;
        ab.Unload(false);
        return true;
    }

    public static void Frames(int n, Action each = null)
    {
        for (int i = 0; i < n; i++)
        {
            PlayerHost.RunFrame(0.1f);
            if (each != null)
                each();
        }
    }
}
