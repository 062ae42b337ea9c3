/*
 * Runs single components inside the player loop: Util.CallLuaMethod on a freshly started Lua
 * state, AuxLine outlines over a loaded map, ECM merging child skinned meshes, CombineMesh's UV
 * atlas layout, and ECMAnimationEvent placing and reusing effect objects. The constructor resets
 * PlayerHost before each test. The shared collection keeps these tests from running alongside
 * ChatTests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using LuaFramework;
using UnityEngine;
using Xunit;

// The helper behaviours and Util's Lua call, in the player loop.
[Collection("Player loop")]
public class HelperBehaviourTests
{
    /// <summary>
    /// Resolves from the source file's compile-time path, like Assets in EntityTests, so the
    /// working directory doesn't matter.
    /// </summary>
    static string LuaData([CallerFilePath] string file = "") => Path.Combine(Path.GetDirectoryName(file), "../../Assets/StreamingAssets/data");

    public HelperBehaviourTests() => PlayerHost.Reset();

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // Setting parent keeps world position; both objects start at the origin, so it matches a
        // local parent here.
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void CallLuaMethodCallsModuleDotFuncAndGivesNullForAMissingOne()
    {
        AFileWrapper.exp_af_CloseAllFilePackages();
        AFileWrapper.exp_af_SetBaseDir(string.Empty);
        AFileWrapper.exp_af_SetBackupBaseDir(LuaData());
        Assert.True(LuaClient.Instance.Init());
        // Sum returns two values, so the call gives a two-element array, with the Lua number
        // arriving as double 5.0.
        LuaClient.Instance.Lua.DoString("Panel = { Sum = function(a, b) return a + b, 'done' end }");

        object[] ret = Util.CallLuaMethod("Panel", "Sum", 2, 3);
        Assert.Equal(new object[] { 5.0, "done" }, ret);
        // A function missing from the module yields null instead of an exception.
        Assert.Null(Util.CallLuaMethod("Panel", "None"));
        LuaClient.Instance.Release();
    }

    [Fact]
    public void AuxLineOutlinesRedCellsInRedAndBlueOnlyCellsInBlueEachSecond()
    {
        // Map 900: red cells 4, 24, 34 and 54; cell 37 is blue.
        Assert.True(CGamePathFinder.InitMapDataPool());
        Assert.True(CGamePathFinder.LoadMapData(900));
        new GameObject("aux").AddComponent<AuxLine>();
        // Four 0.25 s frames add up to one second of updates.
        for (int i = 0; i < 4; i++)
            PlayerHost.RunFrame(0.25f);

        MeshRenderer[] lines = Object.FindObjectsOfType<MeshRenderer>();
        Mesh red = lines.Single(r => r.material.color == Color.red).GetComponent<MeshFilter>().mesh;
        Mesh blue = lines.Single(r => r.material.color == Color.blue).GetComponent<MeshFilter>().mesh;
        // Each outlined cell uses 4 vertices: four red cells give 16 and the single blue cell
        // gives 4. Single also requires exactly one renderer per colour.
        Assert.Equal(4 * 4, red.vertexCount);
        Assert.Equal(4, blue.vertexCount);
    }

    [Fact]
    public void EcmMergesChildSkinnedMeshesWithOneSubmeshPerMaterialAndBonesFoundByName()
    {
        var root = new GameObject("model");
        root.AddComponent<Animation>();
        GameObject hand = Child(root, "hand");
        var mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, bindposes = new Matrix4x4[1] };
        mesh.SetIndices(new[] { 0, 1, 2 }, MeshTopology.Triangles, 0);
        mesh.SetIndices(new[] { 2, 1, 0 }, MeshTopology.Triangles, 1);
        GameObject part = Child(root, "body");
        var skin = part.AddComponent<SkinnedMeshRenderer>();
        skin.sharedMesh = mesh;
        skin.sharedMaterials = new[] { new Material((Shader)null), new Material((Shader)null) };
        // The bone is a separate object that is not under the root; the merged renderer must swap
        // it for the root's own child of the same name.
        skin.bones = new[] { new GameObject("hand").transform };
        root.AddComponent<ECM>();
        PlayerHost.RunFrame(0.02f);

        SkinnedMeshRenderer merged = root.GetComponent<SkinnedMeshRenderer>();
        Assert.Equal(2, merged.sharedMesh.subMeshCount);
        Assert.Equal(2, merged.sharedMaterials.Length);
        Assert.Same(hand.transform, merged.bones.Single());
        // Unity's == reports a destroyed object as null, so this checks that the source child was
        // removed after the merge.
        Assert.True(part == null);
    }

    [Fact]
    public void CombineMeshMapsEachTexturedPartIntoItsOwnAtlasRectPastAnUntexturedOne()
    {
        SkinnedMeshRenderer Part(string name, Texture2D tex)
        {
            var mesh = new Mesh { name = name, vertices = new[] { Vector3.zero, Vector3.up }, uv = new[] { Vector2.zero, new Vector2(1f, 1f) } };
            mesh.SetIndices(new[] { 0, 1, 0 }, MeshTopology.Triangles, 0);
            var skin = new GameObject(name).AddComponent<SkinnedMeshRenderer>();
            skin.sharedMesh = mesh;
            skin.material = new Material((Shader)null) { mainTexture = tex };
            return skin;
        }
        var root = new GameObject("combined");
        var main = root.AddComponent<SkinnedMeshRenderer>();
        main.material = new Material((Shader)null);

        FenreVio.C3DGameAssist.CombineMesh(main, new List<SkinnedMeshRenderer> { Part("bare-part", null), Part("left-part", new Texture2D(4, 4)), Part("right-part", new Texture2D(4, 4)) }, root.transform);
        // Each part has two UVs, (0,0) and (1,1). The untextured part maps both to (0,0). The two
        // 4x4 textures split the atlas in halves: left becomes (0,0) and (0.5,1), and right
        // becomes (0.5,0) and (1,1).
        Assert.Equal(new[] { Vector2.zero, Vector2.zero, Vector2.zero, new Vector2(0.5f, 1f), new Vector2(0.5f, 0f), new Vector2(1f, 1f) }, main.sharedMesh.uv);
    }

    [Fact]
    public void AnimationEffectsGoToTheirPointAndAReplayReusesTheSameObjects()
    {
        ResTestData.Assets();
        new GameObject("Directional Light");
        var model = new GameObject("model");
        // The tip sits at world (1,0,0), so a POS offset of (0,1,0) from that hook point gives
        // (1,1,0).
        Child(Child(model, "weapon"), "tip").transform.localPosition = new Vector3(1, 0, 0);
        var events = model.AddComponent<ECMAnimationEvent>();

        events.PlayGfx("PATH=test/box HH=tip POS=0,1,0");
        events.PlayGfx("PATH=test/box HH=tip POS=0,2,0");
        // Spawned effects are named by a running number, 1 then 2.
        GameObject first = GameObject.Find("box(Clone)1");
        Assert.Equal(new Vector3(1, 1, 0), first.transform.position);
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("box(Clone)2").transform.position);

        // Resetting Index to 0 makes the next play reuse the first object, so no third one is
        // created.
        events.Index = 0;
        events.PlayGfx("PATH=test/box HH=tip POS=0,1,0");
        Assert.Same(first, GameObject.Find("box(Clone)1"));
        Assert.Null(GameObject.Find("box(Clone)3"));
    }
}
