/*
 * Drives the entity layer through a full game setup. Scene points the file layer at the assets,
 * starts Lua and the resource managers, registers animation cluster 1 and loads the grid. Each
 * test then creates objects through the object manager and advances time with Tick. Done, called
 * from finally, clears the managers, the grid, the static display registrations and Lua, so the
 * next Scene starts empty. Player is the common path to a ready main character. The tests cover
 * stopping at a point, readiness after a clip that won't load, visibility by distance, binders,
 * equipment parts, and the same calls made from Lua.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using FenreVio;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs tests that share a named collection one at a time, which matters because Scene and
/// Done reset static file, Lua and manager state.
/// </summary>
[Collection("AFileWrapper")]
public class EntityTests
{
    /// <summary>
    /// CallerFilePath is filled in at compile time with this source file's path, so the result
    /// doesn't depend on the working directory; tests/Game.Tests/EntityTests.cs resolves to
    /// tests/Game.Tests/../../Assets, the Assets folder two levels up.
    /// </summary>
    static string Assets([CallerFilePath] string file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../Assets"));
    }

    // A 64 x 64 scene (8 x 8 cells) with the hero prefab's clips registered and Lua running.
    static C3DObjectManager Scene()
    {
        PlayerHost.Setup(Assets(), Path.Combine(Path.GetTempPath(), "entity-tests"));
        // Closing every package first drops whatever an earlier test left open before the base
        // directories are set again.
        AFileWrapper.exp_af_CloseAllFilePackages();
        AFileWrapper.exp_af_SetBaseDir(string.Empty);
        // This is the same StreamingAssets/data folder that HelperBehaviourTests hands to the file
        // layer before starting Lua.
        AFileWrapper.exp_af_SetBackupBaseDir(Path.Combine(Assets(), "StreamingAssets/data"));
        // Asserting here makes a failed Lua start stop the test at its cause instead of at a later
        // nil lookup.
        Assert.True(LuaClient.Instance.Init());
        ResourcesManager.Instance.Init();
        UIResourcesManager.Instance.Init();
        // Only cluster 1 exists by default, with three clips; tests that need another cluster
        // register it themselves.
        AnimDB.RegAnimationCluster(1, 1, 0, 0);
        AnimDB.Reg(1, StateAnimNames.idle, "idle");
        AnimDB.Reg(1, StateAnimNames.walk, "walk");
        AnimDB.Reg(1, StateAnimNames.ride_idle, "ride_idle");
        C3DSceneGrid.instance.OnSceneLoaded(64, 64);
        return C3DObjectManager.Instance;
    }

    static void Done()
    {
        // Objects are cleared before the grid that tracks them, and Lua callbacks are released
        // before the Lua client itself.
        C3DObjectManager.Instance.ClearAll();
        C3DSceneGrid.instance.Clear();
        EntityDisplayStaticManager.Clear();
        EquipDisplayStaticManager.Clear();
        LuaCallBackHolder.Release();
        LuaClient.Instance.Release();
    }

    // One game frame: the player loop, then CGame's tick and late tick as GameEntry runs them.
    static void Tick(float dt = 0.1f)
    {
        // The default 0.1 s makes 30 ticks equal 3 s of game time and 5 ticks 0.5 s.
        PlayerHost.RunFrame(dt);
        CGame.Instance.Tick(dt);
        CGame.Instance.LateTick(dt);
    }

    static C3DCharacter Player(C3DObjectManager mgr, Vector3 pos, int animClusterID = 1)
    {
        // Always object id 1 of type e_Player on the hero prefab; the cluster can be overridden
        // for the clip-failure test.
        C3DCharacter player = mgr.CreateCharacter(1, (int)ObjectType.e_Player, "models/character/hero", pos, 0f, true, animClusterID);
        // Marking it as the target makes it the character the grid measures visibility from, and
        // the one MainPlayerController returns.
        player.SetTarget(true);
        player.UpdateSceneNode();
        // Loading spans frames, so the loop ticks up to ten times and the assert fails the test if
        // the character is still not ready.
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

            // A facing other than the way there is kept through the turn toward the point.
            player.StopMoveTo(new Vector3(8, 0, 8), 2f, 180);
            // The second path runs along +z (yaw 0) but asks for 180, so the asserted angle shows
            // the requested facing wins.
            for (int i = 0; i < 30; i++)
                Tick();
            Assert.Equal(180f, player.angleY, 3);
        }
        finally { Done(); }
    }

    [Fact]
    public void ACharacterWhoseClipFailsToLoadStillGetsReady()
    {
        C3DObjectManager mgr = Scene();
        try
        {
            // Cluster 7 gets a single init animation under a name the test expects not to load;
            // Player's ready assert is the check.
            AnimDB.RegAnimationCluster(7, 1, 0, 7);
            AnimDB.AddInitAnim(7, "none");
            Player(mgr, new Vector3(4, 0, 4), 7);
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
            // Lua numbers reach C# as double, hence Invoke<double> and the int cast; entries equal
            // to 0 are not counted as visible.
            lua.DoString("function VisibleRoles() local n = 0 for k, v in pairs(VisableRoleTable) do if v ~= 0 then n = n + 1 end end return n end");
            Func<int> roles = () => (int)lua.GetFunction("VisibleRoles").Invoke<double>();
            C3DCharacter player = Player(mgr, new Vector3(4, 0, 4));
            // With 64 units over 8 cells, each cell is 8 units: (4,4) is cell (0,0) and (60,60) is
            // cell (7,7). The far character is counted out and gets no game object yet.
            C3DCharacter other = mgr.CreateCharacter(2, (int)ObjectType.e_character, "models/character/hero", new Vector3(60, 0, 60));
            Tick();
            Assert.Equal(1, roles());
            Assert.Null(other.gameObject);

            // (10,10) falls in cell (1,1), next to the player's cell, so the character becomes
            // visible and its model loads within up to ten ticks.
            other.Position = new Vector3(10, 0, 10);
            for (int i = 0; i < 10 && other.gameObject == null; i++)
                Tick();
            Assert.Equal(2, roles());
            Assert.Equal(2, C3DSceneGrid.instance.visiter.Count);
            Assert.NotNull(other.gameObject);

            // Moving the target away reverses it: the other character leaves the count and its
            // object is deactivated, not destroyed, since its activeSelf can still be read.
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
            // The mount has no child until the sword loads over later ticks.
            player.Bind("models/weapon/sword", "weapon", 7, 1f);
            Transform mount = player.GetMountPoint("weapon", 0);
            for (int i = 0; i < 10 && mount.childCount == 0; i++)
                Tick();
            // Assert.Single on a one-element array only takes the first child; the loop above
            // guarantees there is one.
            Transform sword = Assert.Single(new[] { mount.GetChild(0) });
            Assert.StartsWith("sword", sword.name);
            Assert.Equal(Vector3.zero, sword.localPosition);

            // The same bind again keeps the live attachment; a clone rebuilds it at its scale.
            player.Bind("models/weapon/sword", "weapon", 7, 1f);
            Assert.Same(sword, mount.GetChild(0));
            // The clone, id 2, gets its own sword loaded on its own mount; it is destroyed before
            // the unbinds so only the player's sword is checked.
            C3DCharacter twin = (C3DCharacter)mgr.Clone(2, player, true);
            Transform twinMount = twin.GetMountPoint("weapon", 0);
            for (int i = 0; i < 10 && twinMount.childCount == 0; i++)
                Tick();
            Assert.Equal(new Vector3(1f, 1f, 1f), twinMount.GetChild(0).localScale);
            mgr.DestoryObj(twin);

            // A mount with no slot is not bound, so there is nothing to take off.
            player.Unbind("no-such-mount");
            player.Unbind("weapon");
            Assert.Equal(0, mount.childCount);
            // After Unbind the sword is detached and deactivated, and its object still exists.
            Assert.False(sword.gameObject.activeSelf);
        }
        finally { Done(); }
    }

    [Fact]
    public void AnEquipmentPartTakesItsSlotEmptiesTheCoveredOnesAndIsTakenOff()
    {
        C3DObjectManager mgr = Scene();
        try
        {
            // The hero's parts are registered with mesh and material paths, and the armor is
            // declared to cover slots 1 and 2.
            EntityDisplayStaticManager.RegEntitySt("models/character/hero");
            EntityDisplayStaticManager.RegEntityRenderInfo("models/character/hero", "hero_torso", "models/mesh/hero_torso", "models/mat/hero", false);
            EntityDisplayStaticManager.RegEntityRenderInfo("models/character/hero", "hero_legs", "models/mesh/hero_legs", "models/mat/hero", false);
            EquipDisplayStaticManager.RegEquipSt("hero_armor", 1);
            EquipDisplayStaticManager.RegEquipRenderInfo("hero_armor", 0, 1, "models/mesh/hero_armor_torso", "models/mat/hero_armor", 2, "1,2");
            C3DCharacter player = Player(mgr, new Vector3(4, 0, 4));
            Func<string, SkinnedMeshRenderer> part = name => player.gameObject.transform.Find(name).GetComponent<SkinnedMeshRenderer>();
            SkinnedMeshRenderer torso = part("hero_torso"), legs = part("hero_legs"), hair = part("hero_hair");
            Assert.Equal("hero_torso", torso.sharedMesh.name);

            player.PutOnEquip(0, "", "armor", 6); // slots 1 (torso) and 2 (legs)
            // Right after PutOnEquip nothing has changed; the swap happens over the next ticks.
            Assert.Equal("hero_torso", torso.sharedMesh.name);
            for (int i = 0; i < 3; i++)
                Tick();
            // The covering part takes the armor mesh, material and a bone chain rooted at Spine;
            // the other covered slot is emptied, mesh and root bone alike, and an uncovered part
            // such as hair keeps Bip01.
            Assert.Equal("hero_armor_torso", torso.sharedMesh.name);
            Assert.Equal("hero_armor", torso.sharedMaterial.name);
            Assert.Equal("Spine", torso.rootBone.name);
            Assert.Equal(new[] { "Bip01", "Spine" }, Array.ConvertAll(torso.bones, b => b.name));
            Assert.Null(legs.sharedMesh);
            Assert.Null(legs.rootBone);
            Assert.Equal("Bip01", hair.rootBone.name);

            // Taking the equipment off restores the registered mesh, material and root bone at
            // once, without ticking.
            player.PutOffEquip(0);
            Assert.Equal("hero_torso", torso.sharedMesh.name);
            Assert.Equal("hero", torso.sharedMaterial.name);
            Assert.Equal("Bip01", torso.rootBone.name);
            Assert.Equal("hero_legs", legs.sharedMesh.name);
        }
        finally { Done(); }
    }

    // The game's Lua drives the entities through the wraps: it registers display data, creates a
    // player, a vehicle and a dynamic object, moves the player, rides, equips, binds and destroys.
    const string Jobs = @"
events = {}
local function heard(what) return function(e) events[#events + 1] = what .. ' ' .. tostring(e) .. ' ' .. e.m_logicID end end
OnEntityCreateReady = heard('ready')
OnEntityDestroy = heard('destroy')
RoleManager.MoveStopCallback = function(id) events[#events + 1] = 'stop ' .. id end
local M = FenreVio.C3DObjectManager.Instance

function Create()
  local E = FenreVio.EntityDisplayStaticManager
  E.RegEntitySt('models/character/hero')
  E.RegEntityRenderInfo('models/character/hero', 'hero_torso', 'models/mesh/hero_torso', 'models/mat/hero', false)
  FenreVio.EquipDisplayStaticManager.RegEquipSt('hero_armor', 1)
  FenreVio.EquipDisplayStaticManager.RegEquipRenderInfo('hero_armor', 0, 1, 'models/mesh/hero_armor_torso', 'models/mat/hero_armor', 2, '1,2')
  hero = M:CreateCharacter(1, 3, 'models/character/hero', {x = 4, y = 0, z = 4}, 0, true, 1)
  hero:SetTarget(true)
  hero:UpdateSceneNode()
  horse = M:CreateVehicle(10, 'models/vehicle/horse', {x = 10, y = 0, z = 4}, 0, nil, 1, true)
  M:CreateDynamicObject(20, 2, 'models/object/chest', {x = 8, y = 0, z = 8}, 0, true, function() events[#events + 1] = 'chest' end)
end

function Move()
  hero.angleSpeed = 10
  hero:StopMoveTo({x = 8, y = 0, z = 4}, 10, 90)
end

function RideEquipBind()
  hero:RideOn(horse, 'saddle', true)
  hero:PutOnEquip(0, '', 'armor', 2)
  hero:Bind('models/weapon/sword', 'weapon', 7, 1)
end

function Heard() return table.concat(events, ', ') end

function Destroy()
  hero:RideOff()
  M:DestoryObj(10, 12)
  M:DestoryObj(20, 2)
  M:DestoryObj(1, 3)
end
";

    [Fact]
    public void LuaCreatesMovesRidesEquipsBindsAndDestroysEntitiesThroughTheWraps()
    {
        C3DObjectManager mgr = Scene();
        try
        {
            LuaState lua = LuaClient.Instance.Lua;
            lua.DoString(Jobs);
            // Each step calls a global Lua function and then ticks five times (0.5 s) so loads and
            // moves can complete before the asserts.
            Action<string> run = name => { lua.GetFunction(name).Call(); for (int i = 0; i < 5; i++) Tick(); };
            run("Create");
            C3DCharacter hero = mgr.GetChar(1);
            C3DVehicle horse = mgr.GetVehicle(10);
            Assert.True(hero.isReady && horse.isReady && mgr.GetObj(20).isReady);
            Assert.Same(hero, MainPlayerController.Instance.GetChar());

            run("Move");
            Assert.Equal(new Vector3(8, 0, 4), hero.gameObject.transform.position);

            run("RideEquipBind");
            Assert.Same(horse, hero.Ride);
            Assert.Same(horse.GetMountPoint("saddle", 0), hero.gameObject.transform.parent);
            Assert.Equal("hero_armor_torso", hero.gameObject.transform.Find("hero_torso").GetComponent<SkinnedMeshRenderer>().sharedMesh.name);
            Assert.StartsWith("sword", hero.GetMountPoint("weapon", 0).GetChild(0).name);

            run("Destroy");
            Assert.Null(hero.Ride);
            Assert.Null(mgr.GetChar(1));
            Assert.Null(mgr.GetVehicle(10));
            Assert.Null(mgr.GetObj(20));
            string[] heard = lua.GetFunction("Heard").Invoke<string>().Split(", ");
            // Ordinal sort puts "chest" ahead of the "ready" entries. The rest keep call order:
            // the move's stop callback, then the sword binder reporting with the hero's logic id
            // 1. Destroy follows, where the binder goes before its character.
            Array.Sort(heard, 0, 4, StringComparer.Ordinal); // the three loads finish in any order
            Assert.Equal(new[] { "chest", "ready FenreVio.C3DCharacter 1", "ready FenreVio.C3DDynamicObject 20", "ready FenreVio.C3DVehicle 10",
                "stop 1", "ready FenreVio.C3DBinder 1", "destroy FenreVio.C3DVehicle 10", "destroy FenreVio.C3DDynamicObject 20",
                "destroy FenreVio.C3DBinder 1", "destroy FenreVio.C3DCharacter 1" }, heard);
        }
        finally { Done(); }
    }
}
