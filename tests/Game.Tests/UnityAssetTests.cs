using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

// Resources, asset bundles and async loads of the engine stand-in (formats in README.md).
[Collection("Player loop")]
public class UnityAssetTests
{
    static string DataDir([CallerFilePath] string file = "") => Path.Combine(Path.GetDirectoryName(file), "Data");

    public UnityAssetTests()
    {
        PlayerHost.Reset();
        PlayerHost.Setup(Path.Combine(DataDir(), "Assets"), Path.Combine(Path.GetTempPath(), "unity-asset-tests"));
    }

    [Fact]
    public void PrefabFromResourcesStaysInertUntilInstantiated()
    {
        Assert.Null(Resources.Load("Scene/Missing", typeof(GameObject)));
        var prefab = Resources.Load<GameObject>("Scene/AmbientLight");
        Assert.Equal(new Color(1, 0, 0, 1), prefab.GetComponent<AmbientLightColorAnimator>().ambientSkyColor);
        Transform sun = prefab.transform.Find("Sun");
        Assert.Equal(LightShadows.Hard, sun.GetComponent<Light>().shadows);
        Assert.Equal(new Vector3(0, 10, 0), sun.position);

        RenderSettings.ambientSkyColor = Color.black;
        PlayerHost.RunFrame(0.02f);
        Assert.Equal(Color.black, RenderSettings.ambientSkyColor);

        var go = (GameObject)Object.Instantiate(prefab);
        PlayerHost.RunFrame(0.02f);
        Assert.Equal(new Color(1, 0, 0, 1), RenderSettings.ambientSkyColor);
        Assert.Equal(new Color(0, 0, 1, 1), RenderSettings.ambientGroundColor);
        Assert.NotSame(sun, go.transform.Find("Sun"));
    }

    static long AppendBundle(Stream pack, params (string name, string text)[] assets)
    {
        long offset = pack.Position;
        var index = new StringBuilder("AssetBundle\n");
        foreach (var a in assets)
            index.Append(Encoding.UTF8.GetByteCount(a.text)).Append(' ').Append(a.name).Append('\n');
        index.Append('\n');
        foreach (var a in assets)
            index.Append(a.text);
        byte[] bytes = Encoding.UTF8.GetBytes(index.ToString());
        pack.Write(bytes, 0, bytes.Length);
        return offset;
    }

    [Fact]
    public void BundleAtAnOffsetLoadsWithTheDependencyItsManifestNames()
    {
        string file = Path.Combine(Path.GetTempPath(), "unity-asset-tests.pck");
        long manifestAt, sharedAt, uiAt;
        using (var pack = File.Create(file))
        {
            pack.Write(new byte[] { 1, 2, 3 }, 0, 3);
            manifestAt = AppendBundle(pack, ("AssetBundleManifest", "manifest:\nshared:\nui/panel: shared\n"));
            sharedAt = AppendBundle(pack, ("assets/ui/atlas.png", "png"));
            uiAt = AppendBundle(pack, ("assets/ui/panel.prefab", "GameObject panel\n  GameObject label\n"), ("assets/ui/hello.txt", "hello"));
        }

        AssetBundle manifestBundle = AssetBundle.LoadFromFile(file, 0, (ulong)manifestAt);
        var manifest = (AssetBundleManifest)manifestBundle.LoadAsset("AssetBundleManifest", typeof(AssetBundleManifest));
        Assert.Equal(new[] { "shared" }, manifest.GetDirectDependencies("ui/panel"));
        Assert.True(manifest.GetAssetBundleHash("shared").isValid);
        Assert.False(manifest.GetAssetBundleHash("other").isValid);

        AssetBundle shared = AssetBundle.LoadFromFile(file, 0, (ulong)sharedAt);
        AssetBundle ui = AssetBundle.LoadFromFile(file, 0, (ulong)uiAt);
        Assert.Null(AssetBundle.LoadFromFile(file, 0, (ulong)uiAt));
        Assert.Equal(new[] { "assets/ui/panel.prefab", "assets/ui/hello.txt" }, ui.GetAllAssetNames());
        Assert.Equal("atlas", shared.LoadAsset("atlas", typeof(Texture)).name);
        var panel = (GameObject)ui.LoadAsset("assets/ui/panel.prefab", typeof(GameObject));
        Assert.Equal("label", panel.transform.GetChild(0).name);
        Assert.Equal("hello", ((TextAsset)ui.LoadAsset("hello", typeof(TextAsset))).text);
        Assert.Null(ui.LoadAsset("hello", typeof(GameObject)));

        ui.Unload(true);
        Assert.True(panel == null);
        Assert.NotNull(AssetBundle.LoadFromFile(file, 0, (ulong)uiAt));
    }

    class Loader : MonoBehaviour
    {
        public readonly List<string> log = new List<string>();
        IEnumerator Start()
        {
            ResourceRequest req = Resources.LoadAsync("Scene/AmbientLight", typeof(GameObject));
            log.Add("asked " + Time.frameCount + " " + req.isDone);
            yield return req;
            log.Add("loaded " + Time.frameCount + " " + req.asset.name);
        }
    }

    [Fact]
    public void CoroutineWaitsForAnAsyncLoad()
    {
        Loader l = new GameObject("loader").AddComponent<Loader>();
        PlayerHost.RunFrame(0.02f);
        PlayerHost.RunFrame(0.02f);
        Assert.Equal(new[] { "asked 1 False", "loaded 2 AmbientLight" }, l.log);
    }
}
