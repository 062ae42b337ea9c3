/*
 * Drives behaviours through PlayerHost. SetInput hands in touches, the mouse and keys, and each
 * RunFrame advances one frame. The BootedGame fixture starts the game so that LuaClient.Instance
 * has a Lua state, and tests define in it the global tables the behaviours call back into. Each
 * test builds its own GameObjects, and the Player loop collection keeps these tests from running
 * alongside others that use the same host.
 */
using UnityEngine;
using Xunit;

// Input that the host hands in, read by the game's behaviours as a device's; and the fields that Unity's serializer creates.
[Collection("Player loop")]
public class InputTests : IClassFixture<BootedGame>
{
    /// <summary>
    /// Taking the fixture as a parameter makes xUnit create it, and so boot the game, before the
    /// first test. The instance itself is not used.
    /// </summary>
    public InputTests(BootedGame game) { }

    static Touch Finger(float x, TouchPhase phase) => new Touch { position = new Vector2(x, 360f), phase = phase };

    /// <summary>
    /// Sets the touches, then advances one 0.02 second frame so the behaviours read them.
    /// </summary>
    static void Frame(params Touch[] touches)
    {
        PlayerHost.SetInput(touches);
        PlayerHost.RunFrame(0.02f);
    }

    [Fact]
    public void OneFingerPansTheWorldMapAndTwoPinchItsFieldOfViewWithinItsBounds()
    {
        // UIWorldMap calls WorldMapPanel.UpdateTracker while panning. The Lua stub counts those
        // calls, and Tracked exposes the count to the test.
        LuaClient.Instance.Lua.DoString("tracked = 0 WorldMapPanel = { UpdateTracker = function() tracked = tracked + 1 end } function Tracked() return tracked end");
        var target = new GameObject("map target");
        GameObject camGo = UITests.MapCameraOver(target);
        UIWorldMap map = new GameObject("world map").AddComponent<UIWorldMap>();
        map.ScaleSpeed = 5f;
        map.MinScale = 40f;
        map.MaxScale = 60f;
        map.MapMinPos = new Vector2(-50f, -50f);
        map.MapMaxPos = new Vector2(50f, 50f);

        // One finger moves right from 640 to 1000 in 40 pixel steps. The target and the camera
        // both end left of x -1, which is opposite to the finger's movement.
        Frame(Finger(640f, TouchPhase.Began));
        for (int x = 680; x <= 1000; x += 40)
            Frame(Finger(x, TouchPhase.Moved));
        Frame(Finger(1000f, TouchPhase.Ended));
        Assert.True(target.transform.position.x < -1f);
        Assert.True(camGo.transform.position.x < -1f);
        Assert.True(LuaClient.Instance.Lua.GetFunction("Tracked").Invoke<double>() > 0);

        Camera cmr = camGo.GetComponent<Camera>();
        float fov = cmr.fieldOfView, least = fov;
        // Two fingers spread 10 pixels per side each frame to zoom in. The field of view must fall
        // at least 5 degrees and must not go below MinScale 40.
        for (int i = 1; i <= 40; i++)
        {
            Frame(Finger(640f - 10f * i, TouchPhase.Moved), Finger(640f + 10f * i, TouchPhase.Moved));
            least = Mathf.Min(least, cmr.fieldOfView);
        }
        Assert.InRange(least, 40f, fov - 5f);
        // Closing the fingers again zooms out. The extra pixel on the right finger keeps the two
        // apart when i is 0. MaxScale 60 caps the field of view on every frame.
        for (int i = 39; i >= 0; i--)
        {
            Frame(Finger(640f - 10f * i, TouchPhase.Moved), Finger(640f + 10f * i + 1f, TouchPhase.Moved));
            Assert.True(cmr.fieldOfView <= 60f);
        }
        Assert.True(cmr.fieldOfView > least + 5f);
    }

    [Fact]
    public void AClickOnAModelThatModelSelectWatchesReachesLua()
    {
        // ModelSelect passes the clicked object's name to BornPanel.OnSelectObj, and the stub
        // stores it for Picked to return.
        LuaClient.Instance.Lua.DoString("BornPanel = { OnSelectObj = function(name) picked = name end } function Picked() return picked end");
        new GameObject("Main Camera").AddComponent<Camera>();
        var model = new GameObject("warrior");
        model.transform.position = new Vector3(0f, 0f, 10f);
        model.AddComponent<Collider>();
        new GameObject("born panel").AddComponent<ModelSelect>();

        // The button is down for one frame and up the next. Together they make one click at
        // 640,360 over the warrior, which sits 10 units in front of Main Camera.
        PlayerHost.SetInput(new Touch[0], new Vector3(640f, 360f), true);
        PlayerHost.RunFrame(0.02f);
        PlayerHost.SetInput(new Touch[0], new Vector3(640f, 360f), false);
        PlayerHost.RunFrame(0.02f);

        Assert.Equal("warrior", LuaClient.Instance.Lua.GetFunction("Picked").Invoke<string>());
    }

    [Fact]
    public void TheHeadOfACharacterTurnsTowardItsTarget()
    {
        var character = new GameObject("character");
        var model = new GameObject("model");
        model.transform.SetParent(character.transform, false);
        var body = new GameObject("zm01_body");
        body.transform.SetParent(model.transform, false);
        Transform bone = body.transform;
        // Builds the named bone chain under model/zm01_body, each bone a child of the one before.
        // The chain ends at Bip001 Head, which is the bone the assertion checks.
        foreach (string name in new[] { "000", "Bip001", "Bip001 Pelvis", "Bip001 Spine", "Bip001 Spine1", "Bip001 Neck", "Bip001 Head" })
        {
            var next = new GameObject(name);
            next.transform.SetParent(bone, false);
            bone = next.transform;
        }
        CharacterLookatCamera look = character.AddComponent<CharacterLookatCamera>();
        look.transTarget = new GameObject("target").transform;
        look.transTarget.position = new Vector3(0f, 0f, 5f);

        PlayerHost.RunFrame(0.02f);

        // looking along its up axis, the head turns by at most 45 degrees
        Assert.Equal(45f, Vector3.Angle(Vector3.up, bone.up), 3);
    }

    [Fact]
    public void AKeyActsOnTheFrameItGoesDownOnly()
    {
        new GameObject("Directional Light");
        var model = new GameObject("model");
        model.AddComponent<Animation>();
        ECMAnimationEvent events = model.AddComponent<ECMAnimationEvent>();
        events.Index = 2;

        // S goes down on the first frame, which sets Index to 0. The second RunFrame gets no new
        // input and leaves the restored 2 in place.
        PlayerHost.SetInput(new Touch[0], Vector3.zero, false, KeyCode.S);
        PlayerHost.RunFrame(0.02f);
        Assert.Equal(0, events.Index);
        events.Index = 2;
        PlayerHost.RunFrame(0.02f);
        Assert.Equal(2, events.Index);
    }
}
