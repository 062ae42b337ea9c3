/*
 * Tests the game's UI behaviours in a reset player that uses the repo's Assets: the update screen
 * with its message box, dialog z-order, the world map and its camera, pooled damage numbers and
 * the screen settings. A smaller local z puts a dialog further to the front. That is how the
 * z-order tests and the message-box test read front and back.
 */
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game's UI behaviours: update screen and message box, dialog z-order, world map, damage numbers, screen settings.
[Collection("Player loop")]
public class UITests
{
    static string Assets([CallerFilePath] string file = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../Assets"));

    public UITests()
    {
        PlayerHost.Reset();
        PlayerHost.Setup(Assets(), Path.Combine(Path.GetTempPath(), "ui-tests"));
    }

    [Fact]
    public void MessageBoxOverTheUpdateScreenAnswersNoThenYes()
    {
        UIPanelUpdate panel = ECUpdateUIManagerInstance.Value.CreateDialog<UIPanelUpdate>("Panel_Updata");
        panel.sub_resourceLocalVersion.text = "0.0.1";
        var result = new CReturnTuple<UpdateMessageBox.MessageBoxResult>();
        // Pop is an iterator. The first step shows the box and waits, OnNO stores the answer, and
        // after a frame the iterator ends.
        IEnumerator pop = UpdateMessageBox.Pop("Retry?", UpdateMessageBox.MessageBoxType.YES_NO, result).GetEnumerator();
        Assert.True(pop.MoveNext());
        var box = Object.FindObjectOfType<UIPanelMessageBoxDefault>();

        Assert.Equal("Retry?", box.HintLabel.text);
        Assert.True(box.transform.Find("MB_YESNO").gameObject.activeSelf);
        Assert.False(box.transform.Find("MB_YES").gameObject.activeSelf);
        // The box sits in front of the update panel.
        Assert.True(box.transform.localPosition.z < panel.transform.localPosition.z);
        box.OnNO();
        Assert.Equal(UpdateMessageBox.MessageBoxResult.NO, result.value_0);
        PlayerHost.RunFrame(0.02f);
        Assert.False(pop.MoveNext());

        UpdateMessageBox.MessageBoxResult answer = UpdateMessageBox.MessageBoxResult.None;
        // Show returns the box, so the answer can be given at once; the callback gets YES.
        UpdateMessageBox.Show("Update now?", UpdateMessageBox.MessageBoxType.YES_NO, r => answer = r).OnYES();
        Assert.Equal(UpdateMessageBox.MessageBoxResult.YES, answer);
    }

    [Fact]
    public void EnablingADialogAgainMovesItToTheFront()
    {
        var ui = new ECUpdateUIManager("TestUIRoot");
        GameObject first = ui.CreateDialog("Panel_Updata"), second = ui.CreateDialog("Panel_Updata");
        // Each new dialog is placed in front of the one before.
        Assert.True(second.transform.localPosition.z < first.transform.localPosition.z);

        first.SetActive(false);
        // Activating a dialog again brings it in front of the other one.
        first.SetActive(true);

        Assert.True(first.transform.localPosition.z < second.transform.localPosition.z);
    }

    [Fact]
    public void MovingToTheTopStaysBelowAHigherLayer()
    {
        var order = new ECUIZOrder();
        GameObject top = new GameObject("top"), a = new GameObject("a"), b = new GameObject("b");
        // All three are five units thick; top is in the TopMost layer and the other two are in
        // Normal.
        order.RegisterUI(top, (int)UILayerType.TopMost, true, 5f);
        order.RegisterUI(a, (int)UILayerType.Normal, true, 5f);
        order.RegisterUI(b, (int)UILayerType.Normal, true, 5f);

        // a moves to the top of its own layer, in front of b but still behind top.
        order.MoveUIToTop(a);

        // three dialogs one unit (5) thick: z 10, 0, -10 from the back
        Assert.Equal(10f, b.transform.localPosition.z);
        Assert.Equal(0f, a.transform.localPosition.z);
        Assert.Equal(-10f, top.transform.localPosition.z);
    }

    // A map camera 10 units over its target, looking down.
    internal static GameObject MapCameraOver(GameObject target)
    {
        var camGo = new GameObject("map camera");
        camGo.AddComponent<Camera>();
        // Rotating 90 degrees about x turns the camera to look straight down from y 10.
        camGo.transform.SetPositionAndRotation(new Vector3(0f, 10f, 0f), Quaternion.Euler(90f, 0f, 0f));
        MapCamera mapCamera = camGo.AddComponent<MapCamera>();
        mapCamera.target = target;
        // The offset is what setTargetPosNow adds to a target to place the camera.
        mapCamera.followOffset = new Vector3(0f, 10f, 0f);
        return camGo;
    }

    [Fact]
    public void WorldMapPutsAWorldPointUnderItsMarkerAndMovesTheCameraAtOnce()
    {
        var target = new GameObject("map target");
        GameObject camGo = MapCameraOver(target);
        Camera ui = new GameObject("ui camera").AddComponent<Camera>();
        ui.orthographic = true;
        ui.orthographicSize = 1f;
        UICamera.currentCamera = ui;
        UIWorldMap map = new GameObject("world map").AddComponent<UIWorldMap>();
        UIAdjustMap marker = new GameObject("marker").AddComponent<UIAdjustMap>();
        marker.worldPos = new Vector3(2f, 0f, 1f);

        // 10 units below a camera of 60 degrees: half the view's height is 10 tan 30 = 5.7735 units
        Vector3 onMap = map.worldPosTolocal(new Vector3(2f, 0f, 1f));
        // The camera looks down, so world z 1 becomes map y 1 / 5.7735, about 0.1732, and x 2
        // becomes about 0.3464.
        Assert.Equal(2f / 5.7735f, onMap.x, 3);
        Assert.Equal(1f / 5.7735f, onMap.y, 3);
        PlayerHost.RunFrame(0.02f);
        Assert.Equal(onMap.x, marker.transform.position.x, 4);
        // After a frame the marker sits on its mapped point at a scale of 0.6.
        Assert.Equal(0.6f, marker.transform.localScale.x, 4);

        map.setTargetPosNow(new Vector3(5f, 0f, 5f));
        // The camera jumps at once to the target (5, 0, 5) plus the offset.
        Assert.Equal(new Vector3(5f, 10f, 5f), camGo.transform.position);
    }

    [Fact]
    public void DamageNumbersRiseFadeAndReuseTheOldestSlot()
    {
        var slots = new ArrayList();
        for (int i = 0; i < 2; i++)
        {
            var go = new GameObject(i.ToString());
            go.AddComponent<UILabel>();
            go.SetActive(false);
            slots.Add(go.transform);
        }
        // Two inactive labels make the cache's two slots.
        var cache = new LRUcache(slots, 2);
        Transform first = (Transform)slots[0];
        UILabel label = first.GetComponent<UILabel>();

        cache.insert(Vector3.zero, 150, Color.red);
        for (int i = 0; i < 10; i++)
        {
            PlayerHost.RunFrame(0.05f);
            cache.update();
        }
        // After 0.5 s in ten frames the number shows negated, has risen, and has faded to alpha
        // 0.1.
        Assert.Equal("-150", label.text);
        Assert.True(first.localPosition.y > 0f);
        Assert.Equal(0.1f, label.alpha, 4);

        cache.insert(Vector3.zero, 20, Color.red);
        cache.insert(Vector3.zero, 30, Color.red);
        // With both slots in use, a third number reuses the oldest slot, the first one, and
        // overwrites it.
        Assert.Equal("-30", label.text);
        Assert.Equal(2, cache.Used);

        cache.Life = 0f;
        // A life of 0 expires every number on the next update, and the slots are deactivated.
        cache.update();
        Assert.Equal(0, cache.Used);
        Assert.False(first.gameObject.activeSelf);
    }

    [Fact]
    public void ScreenSettingsSizeTheUpdateRootAndTheLowResolution()
    {
        try
        {
            Screen.SetResolution(2048, 1536, true);
            SGScreenConfig.init();
            var ui = new ECUpdateUIManager("TestUIRoot");

            // After init at 2048 by 1536, the update root's manual height is 810.
            Assert.Equal(810, GameObject.Find("TestUIRoot").GetComponent<UIRoot>().manualHeight);
            SGScreenConfig.SetScreenResolution(e_SG_ScreenResolution.LOW);
            // LOW gives 960 by 720 and FULL gives 1440 by 1080.
            Assert.Equal((960, 720), (Screen.width, Screen.height));
            SGScreenConfig.SetScreenResolution(e_SG_ScreenResolution.FULL);
            Assert.Equal((1440, 1080), (Screen.width, Screen.height));
        }
        finally
        {
            // The resolution is put back and the config re-initialised for later tests.
            Screen.SetResolution(1280, 720, false);
            SGScreenConfig.init();
        }
    }
}
