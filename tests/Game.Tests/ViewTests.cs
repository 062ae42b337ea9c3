/*
 * Checks views that the booted game shows from its start, using the BootedGame fixture that the
 * class shares: that the main camera is what Camera.main returns, so a damage number is placed and
 * shown; that a press and release on a message box button returns that answer; and that a building
 * created from Lua shows its name label turned like the camera.
 */
using UnityEngine;
using Xunit;

// The views that the game's jobs show from the start: the main camera, the message box's buttons, a building's name.
[Collection("Player loop")]
public class ViewTests : IClassFixture<BootedGame>
{
    readonly BootedGame game;

    public ViewTests(BootedGame game) { this.game = game; }

    [Fact]
    public void TheMainCameraIsTaggedSoADamageNumberShowsOverAHit()
    {
        Camera main = GameEngine.Instance.mainCamera.GetComponent<Camera>();
        // Camera.main finds cameras by tag, so this only holds if the game's main camera is
        // tagged.
        Assert.Same(main, Camera.main);
        var root = new GameObject("damage root");
        new GameObject("damage").transform.SetParent(root.transform, false);
        root.transform.Find("damage").gameObject.AddComponent<UILabel>();
        UI_damage damage = root.AddComponent<UI_damage>();
        // A pool of one label; the test expects it to appear as the child named "0".
        damage.initpool(1, root.transform);

        // The hit point is 10 units in front of the camera, so it is in view.
        damage.HurtEvent(150, main.transform.position + main.transform.forward * 10f, Color.red);

        Transform shown = root.transform.Find("0");
        Assert.True(shown.gameObject.activeSelf);
        Assert.Equal("-150", shown.GetComponent<UILabel>().text);
    }

    [Fact]
    public void ATouchOnAButtonOfTheMessageBoxAnswersIt()
    {
        UICamera events = Object.FindObjectOfType<UICamera>();
        var answer = UpdateMessageBox.MessageBoxResult.None;
        // The same touch steps run for each button, checking that each gives its own result.
        foreach (var (button, expected) in new[] { ("YES", UpdateMessageBox.MessageBoxResult.YES), ("NO", UpdateMessageBox.MessageBoxResult.NO) })
        {
            UIPanelMessageBoxDefault box = UpdateMessageBox.Show("Update now?", UpdateMessageBox.MessageBoxType.YES_NO, r => answer = r);
            UICamera.currentTouch.current = box.transform.Find("MB_YESNO/" + button).gameObject;
            // A press followed by a release on the same object counts as a click on that button.
            events.ProcessTouch(true, false);
            events.ProcessTouch(false, true);
            Assert.Equal(expected, answer);
        }
    }

    [Fact]
    public void ABuildingMadeFromLuaWithANameShowsItFacingTheCamera()
    {
        LuaClient.Instance.Lua.DoString(@"forge = FenreVio.C3DObjectManager.Instance:CreateBuilding(30, 'models/object/chest', {x = 8, y = 0, z = 8}, 0, true, 'Forge')");
        var forge = FenreVio.C3DObjectManager.Instance.GetBuilding(30);
        // The building loads over several frames, so the test waits for isReady and then runs one
        // more frame for the head text to turn toward the camera.
        game.RunUntil(() => forge.isReady);
        PlayerHost.RunFrame(0.02f);

        Transform head = forge.gameObject.transform.Find("HeadText");
        Assert.Equal("Forge", head.Find("Label").GetComponent<UILabel>().text);
        Assert.Equal(Camera.main.transform.rotation, head.rotation);
    }
}
