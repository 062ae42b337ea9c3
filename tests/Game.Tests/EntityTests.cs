using System;
using System.IO;
using System.Runtime.CompilerServices;
using FenreVio;
using LuaInterface;
using UnityEngine;
using Xunit;

[Collection("AFileWrapper")]
public class EntityTests
{
    static string Assets([CallerFilePath] string file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../Assets"));
    }

    // A 64 x 64 scene (8 x 8 cells) with the hero prefab's clips registered and Lua running.
    static C3DObjectManager Scene()
    {
        PlayerHost.Setup(Assets(), Path.Combine(Path.GetTempPath(), "entity-tests"));
        AFileWrapper.exp_af_CloseAllFilePackages();
        AFileWrapper.exp_af_SetBaseDir(string.Empty);
        AFileWrapper.exp_af_SetBackupBaseDir(Path.Combine(Assets(), "StreamingAssets/data"));
        Assert.True(LuaClient.Instance.Init());
        ResourcesManager.Instance.Init();
        AnimDB.RegAnimationCluster(1, 1, 0, 0);
        AnimDB.Reg(1, StateAnimNames.idle, "idle");
        AnimDB.Reg(1, StateAnimNames.walk, "walk");
        C3DSceneGrid.instance.OnSceneLoaded(64, 64);
        return C3DObjectManager.Instance;
    }

    static void Done()
    {
        C3DObjectManager.Instance.ClearAll();
        C3DSceneGrid.instance.Clear();
        LuaCallBackHolder.Release();
        LuaClient.Instance.Release();
    }

    // One game frame in CGame's order.
    static void Tick(float dt = 0.1f)
    {
        PlayerHost.RunFrame(dt);
        ResourcesManager.Instance.OnUpdate();
        AsyncObjectQueue.instance.UpdateWaitResources();
        C3DObjectManager.Instance.OnUpdate(dt);
        DelayTaskManager.instance.OnUpdate();
        C3DSceneGrid.instance.OnLateupdate();
        C3DObjectManager.Instance.OnLateUpdate(dt);
    }

    static C3DCharacter Player(C3DObjectManager mgr, Vector3 pos)
    {
        C3DCharacter player = mgr.CreateCharacter(1, (int)ObjectType.e_Player, "models/character/hero", pos);
        player.SetTarget(true);
        player.UpdateSceneNode();
        for (int i = 0; i < 10 && !player.isReady; i++)
            Tick();
        Assert.True(player.isReady);
        return player;
    }

    [Fact]
    public void ACharacterStoppingAtAPointArrivesTurnedAndIdles()
    {
        C3DObjectManager mgr = Scene();
        try
        {
            C3DCharacter player = Player(mgr, new Vector3(4, 0, 4));
            Assert.Same(player, MainPlayerController.Instance.GetChar());
            player.angleSpeed = 10f;
            player.StopMoveTo(new Vector3(8, 0, 4), 2f, 90);
            Assert.True(player.isMoving);
            for (int i = 0; i < 30; i++)
                Tick();
            Assert.False(player.isMoving);
            Assert.Equal(new Vector3(8, 0, 4), player.gameObject.transform.position);
            Assert.Equal(90f, player.angleY, 3);
            Assert.True(player.gameObject.GetComponent<Animation>()["hero_idle"].enabled);
        }
        finally { Done(); }
    }

    [Fact]
    public void AnEntityIsInTheVisibleListsOnlyWhileNearTheTarget()
    {
        C3DObjectManager mgr = Scene();
        try
        {
            LuaState lua = LuaClient.Instance.Lua;
            lua.DoString("function VisibleRoles() local n = 0 for k, v in pairs(VisableRoleTable) do if v ~= 0 then n = n + 1 end end return n end");
            Func<int> roles = () => (int)lua.GetFunction("VisibleRoles").Invoke<double>();
            C3DCharacter player = Player(mgr, new Vector3(4, 0, 4));
            C3DCharacter other = mgr.CreateCharacter(2, (int)ObjectType.e_character, "models/character/hero", new Vector3(60, 0, 60));
            Tick();
            Assert.Equal(1, roles());
            Assert.Null(other.gameObject);

            other.Position = new Vector3(10, 0, 10);
            for (int i = 0; i < 10 && other.gameObject == null; i++)
                Tick();
            Assert.Equal(2, roles());
            Assert.Equal(2, C3DSceneGrid.instance.visiter.Count);
            Assert.NotNull(other.gameObject);

            player.Position = new Vector3(60, 0, 60);
            Tick();
            Assert.Equal(1, roles());
            Assert.False(other.gameObject.activeSelf);
        }
        finally { Done(); }
    }

    [Fact]
    public void ABinderIsPutAtItsMountPointAndTakenOff()
    {
        C3DObjectManager mgr = Scene();
        try
        {
            C3DCharacter player = Player(mgr, new Vector3(4, 0, 4));
            player.Bind("models/weapon/sword", "weapon", 7, 1f);
            Transform mount = player.GetMountPoint("weapon", 0);
            for (int i = 0; i < 10 && mount.childCount == 0; i++)
                Tick();
            Transform sword = Assert.Single(new[] { mount.GetChild(0) });
            Assert.StartsWith("sword", sword.name);
            Assert.Equal(Vector3.zero, sword.localPosition);

            player.Unbind("weapon");
            Assert.Equal(0, mount.childCount);
            Assert.False(sword.gameObject.activeSelf);
        }
        finally { Done(); }
    }
}
