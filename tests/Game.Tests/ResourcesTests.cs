/*
 * Tests ResourcesManager in Resources mode and in bundle mode. Each test starts from a reset
 * player and fresh temp data, with bundles off and the manager initialised. Tick does one frame of
 * loading work: it advances the manager's loads, then lets AsyncObjectQueue pass finished loads to
 * their waiters. The tests cover the cache, shared async handles with reference counts, load
 * priority under a cap, waiter callbacks and the missing-resource path. The last test loads from
 * bundles in a pack and checks when each bundle is closed.
 */
using System.IO;
using AssetBundleSystem;
using UnityEngine;
using Xunit;

[Collection("Resources")]
public class ResourcesTests
{
    /// <summary>
    /// Records the asset name on success or the requested path on failure. It recycles the loader
    /// in both cases, so its reference is given back.
    /// </summary>
    class Waiter : IAsyncObject
    {
        public string got, bad;
        protected override void updateForItem(AsyncLoadInfo info) { got = info.asset.name; ResourcesManager.Instance.RecycleLoader(info); }
        protected override void updateForBadResource(AsyncLoadInfo info) { bad = info.m_path; ResourcesManager.Instance.RecycleLoader(info); }
    }

    public ResourcesTests()
    {
        PlayerHost.Reset();
        ResTestData.Assets();
        // The flag is set before Init; the bundle test sets it and calls Init again.
        ResourcesManager.Instance.useABResources = false;
        ResourcesManager.Instance.Init();
    }

    static void Tick()
    {
        // This order matters: loads move on first, so a load that ends this frame reaches its
        // waiter in the same Tick.
        ResourcesManager.Instance.OnUpdate();
        AsyncObjectQueue.instance.UpdateWaitResources();
    }

    [Fact]
    public void LoadsSyncAndAsyncThroughTheCacheWithSharedHandlesThenUnloads()
    {
        ResourcesManager rm = ResourcesManager.Instance;
        GameObject box = rm.LoadGameObject("test/box");
        // A synchronous load fills the cache, so an async request for the same path is already
        // loaded and hands back the same object.
        Assert.Same(box, rm.GetCache("test/box"));
        AsyncLoadInfo hit = rm.AsyncLoadGameObject("test/box", LoadPriority.eNormal);
        Assert.Equal(LoadState.e_loaded, hit.m_state);
        Assert.Same(box, hit.asset);

        AsyncLoadInfo stone = rm.AsyncLoadResource<Texture>("test/stone", ".png", LoadPriority.eNormal);
        // A second request for a loading path returns the same AsyncLoadInfo and raises its count
        // to 2 instead of starting a new load.
        Assert.Same(stone, rm.AsyncLoadResource<Texture>("test/stone", ".png", LoadPriority.eNormal));
        Assert.Equal(2, stone.m_refCount);
        ResTestData.Frames(2, Tick);
        Assert.Equal(LoadState.e_loaded, stone.m_state);
        Assert.Same(stone.asset, rm.GetCache("test/stone"));

        // Unloading drops the entry from the cache.
        rm.UnLoadResource(box);
        Assert.Null(rm.GetCache("test/box"));
        // Each recycle gives back one reference. After two, the count is 0 and the info is flagged
        // for recycling.
        rm.RecycleLoader(stone);
        rm.RecycleLoader(stone);
        Assert.Equal(0, stone.m_refCount);
        Assert.True(stone.recycleFlag);
    }

    [Fact]
    public void AHigherPriorityStartsFirstWhenTheLoadingCapIsFull()
    {
        ResourcesManager rm = ResourcesManager.Instance;
        // With a cap of one load at a time, the high-priority request is started first even though
        // the low one was asked for earlier. The low one waits and is done after three more
        // frames.
        rm.SetMaxSyncLoadingCnt(1);
        AsyncLoadInfo low = rm.AsyncLoadGameObject("test/box", LoadPriority.eLow);
        AsyncLoadInfo high = rm.AsyncLoadResource<Texture>("test/stone", ".png", LoadPriority.eHigh);
        Tick();
        Assert.Equal(LoadState.e_loading, high.m_state);
        Assert.Equal(LoadState.e_waiting, low.m_state);
        ResTestData.Frames(3, Tick);
        Assert.Equal(LoadState.e_loaded, low.m_state);
    }

    [Fact]
    public void WaitersGetTheirCallbackAndAMissingResourceTakesTheBadPath()
    {
        Waiter ok = new Waiter(), inner = new Waiter(), missing = new Waiter();
        ok.WaitforResource(AsyncObjectQueue.instance, ResourcesManager.Instance.AsyncLoadGameObject("test/box", LoadPriority.eNormal));
        // The lamp is stored under inner/test but asked for as test/lamp; the test expects it to
        // be found.
        inner.WaitforResource(AsyncObjectQueue.instance, ResourcesManager.Instance.AsyncLoadGameObject("test/lamp", LoadPriority.eNormal));
        // No such file exists, so this waiter gets the bad-resource callback with the path it
        // asked for.
        missing.WaitforResource(AsyncObjectQueue.instance, ResourcesManager.Instance.AsyncLoadGameObject("test/none", LoadPriority.eNormal));
        ResTestData.Frames(3, Tick);
        Assert.Equal("box", ok.got);
        Assert.Null(ok.bad);
        Assert.Equal("lamp", inner.got);
        Assert.Equal("test/none", missing.bad);
        Assert.True(ok.isProcessing && missing.isProcessing);
    }

    [Fact]
    public void UseABResourcesLoadsFromBundlesInPacksAndUnloadsThem()
    {
        // Disposing PackFolders at the end of the using block removes the pack folders.
        using (PackFolders f = new PackFolders())
        {
            // The pack holds box, stone and the manifest bundle; it is already opened.
            string pck = ResTestData.BundlePack(f);
            // CGame makes its loader on the engine's behaviour, which the player loop resets between tests.
            CGame.Instance.abLoader = new AssetBundleLoader(new GameObject("ep").AddComponent<ResTestData.Ep>());
            Assert.True(CGame.Instance.abLoader.Init(Path.Combine(f.Outer, "package"), Path.Combine(f.Inner, "package"), ""));
            ResourcesManager rm = ResourcesManager.Instance;
            rm.useABResources = true;
            rm.Init();

            // With Normal unload mode, loading the box leaves the stone bundle it depends on open,
            // and unloading the box closes it.
            GameObject box = rm.LoadGameObject("other/box", AssetBundleUnloadMode.Normal);
            Assert.Equal("box", box.name);
            Assert.False(ResTestData.IsClosed(pck, "other/stone.png.ab"));
            rm.UnLoadResource(box);
            Assert.Null(rm.GetCache("other/box"));
            Assert.True(ResTestData.IsClosed(pck, "other/stone.png.ab"));

            // A direct load of the stone leaves its bundle closed once the texture is returned.
            Texture stone = rm.LoadResource<Texture>("other/stone", ".png");
            Assert.Equal("stone", stone.name);
            Assert.True(ResTestData.IsClosed(pck, "other/stone.png.ab"));

            AsyncLoadInfo early = rm.AsyncLoadGameObject("other/box", LoadPriority.eNormal);
            // Async loading through bundles takes several frames; eight are enough here, and the
            // box's bundle is closed afterwards.
            ResTestData.Frames(8, Tick);
            Assert.Equal("box", early.asset.name);
            Assert.True(ResTestData.IsClosed(pck, "other/box.prefab.ab"));
            // The manager is a shared singleton, so later tests are given Resources mode back.
            rm.useABResources = false;
        }
    }
}
