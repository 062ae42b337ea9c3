/*
 * Builds a bundle pack in temporary folders and starts an AssetBundleLoader on it. It checks when
 * the bundles for a prefab and its dependency stone.png are closed under each unload mode, and how
 * async loads finish. The player host is reset before every loader is made.
 */
using System.IO;
using AssetBundleSystem;
using UnityEngine;
using Xunit;

[Collection("Resources")]
public class AssetBundleTests
{
    static AssetBundleLoader Loader(PackFolders f)
    {
        PlayerHost.Reset();
        var loader = new AssetBundleLoader(new GameObject("ep").AddComponent<ResTestData.Ep>());
        // Init takes the package folder under the outer root, then the inner root, and an empty
        // third argument; the test fails unless it returns true.
        Assert.True(loader.Init(Path.Combine(f.Outer, "package"), Path.Combine(f.Inner, "package"), ""));
        return loader;
    }

    [Fact]
    public void NormalModeKeepsTheBundleAndItsDependencyOpenUntilTheAssetIsUnloaded()
    {
        using (PackFolders f = new PackFolders())
        {
            string pck = ResTestData.BundlePack(f);
            AssetBundleLoader loader = Loader(f);

            Object box = loader.LoadAssetObject<GameObject>("Assets/Resources/other/box.prefab", AssetBundleUnloadMode.Normal).obj;
            Assert.Equal("box", box.name);
            Assert.False(ResTestData.IsClosed(pck, "other/box.prefab.ab"));
            Assert.False(ResTestData.IsClosed(pck, "other/stone.png.ab"));

            // The unload uses an all-lowercase path for an asset loaded as Assets/Resources/...,
            // so the test expects the lookup to ignore case.
            loader.UnloadAssetObject("assets/resources/other/box.prefab", box);
            Assert.True(box == null);
            Assert.True(ResTestData.IsClosed(pck, "other/box.prefab.ab"));
            Assert.True(ResTestData.IsClosed(pck, "other/stone.png.ab"));
        }
    }

    [Fact]
    public void EarlyModeClosesTheBundlesAtOnceAndServesTheAssetAgain()
    {
        using (PackFolders f = new PackFolders())
        {
            string pck = ResTestData.BundlePack(f);
            AssetBundleLoader loader = Loader(f);

            // No mode is given here; the bundles are expected closed right after the load, yet a
            // second load returns the very same object.
            Object box = loader.LoadAssetObject<GameObject>("assets/resources/other/box.prefab").obj;
            Assert.True(ResTestData.IsClosed(pck, "other/box.prefab.ab"));
            Assert.True(ResTestData.IsClosed(pck, "other/stone.png.ab"));
            Assert.Same(box, loader.LoadAssetObject<GameObject>("assets/resources/other/box.prefab").obj);
        }
    }

    [Fact]
    public void AsyncLoadFinishesInCoroutinesAndAMissingAssetIsDoneAtOnce()
    {
        using (PackFolders f = new PackFolders())
        {
            ResTestData.BundlePack(f);
            AssetBundleLoader loader = Loader(f);

            LoadAssetObjAsyncRequest req = loader.LoadAssetObjectAsync<GameObject>("assets/resources/other/box.prefab");
            Assert.False(req.isDone);
            // The request stays pending until frames run; five are enough for both bundles to
            // finish.
            ResTestData.Frames(5);
            Assert.True(req.isDone);
            Assert.Equal("box", req.obj.name);

            LoadAssetObjAsyncRequest missing = loader.LoadAssetObjectAsync<GameObject>("assets/resources/other/none.prefab");
            Assert.True(missing.isDone);
            Assert.Null(missing.obj);
        }
    }
}
