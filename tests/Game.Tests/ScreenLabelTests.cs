/*
 * Tests labels that track 3D points on the UI: UIFollowTarget and UI_damage. The constructor makes
 * a main camera that Camera.main finds, with the default 60-degree view at the origin. It also
 * makes an orthographic UI camera of half height 1 as UICamera.currentCamera. Screen positions are
 * therefore compared to world offsets scaled by UnitsPerWorldUnit.
 */
using UnityEngine;
using Xunit;

// Labels placed over points of the 3D scene: UIFollowTarget and UI_damage.
[Collection("Player loop")]
public class ScreenLabelTests
{
    public ScreenLabelTests()
    {
        PlayerHost.Reset();
        var main = new GameObject("Main Camera");
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        Camera ui = new GameObject("ui camera").AddComponent<Camera>();
        ui.orthographic = true;
        ui.orthographicSize = 1f;
        // The label code converts through this camera, so its half height of 1 fixes the scale.
        UICamera.currentCamera = ui;
    }

    // 10 units before a camera of 60 degrees, half the view's height is 10 tan 30 = 5.7735 units;
    // the UI camera's half height is 1
    const float UnitsPerWorldUnit = 1f / 5.7735f;

    [Fact]
    public void LabelFollowsItsTargetWithItsOffset()
    {
        Transform target = new GameObject("target").transform;
        // A point 2 units to the side at depth 10 maps to x 2 / 5.7735, about 0.3464.
        target.position = new Vector3(2f, 0f, 10f);
        var root = new GameObject("ui root");
        GameObject labelGo = new GameObject("name");
        labelGo.transform.SetParent(root.transform, false);
        UIFollowTarget follow = labelGo.AddComponent<UIFollowTarget>();
        follow.target = target;

        PlayerHost.RunFrame(0.02f);
        Assert.Equal(2f * UnitsPerWorldUnit, labelGo.transform.localPosition.x, 4);

        target.position = new Vector3(-1f, 0f, 10f);
        // The offset is added in world units, so one unit up gives y of about 0.1732; z stays 0.
        follow.SetOffset(new Vector3(0f, 1f, 0f));
        PlayerHost.RunFrame(0.02f);
        Assert.Equal(-1f * UnitsPerWorldUnit, labelGo.transform.localPosition.x, 4);
        Assert.Equal(1f * UnitsPerWorldUnit, labelGo.transform.localPosition.y, 4);
        Assert.Equal(0f, labelGo.transform.localPosition.z);
    }

    [Fact]
    public void HurtShowsTheNegatedNumberOverTheHitPointAndNothingOffScreen()
    {
        var root = new GameObject("damage root");
        GameObject template = new GameObject("damage");
        template.transform.SetParent(root.transform, false);
        template.AddComponent<UILabel>();
        UI_damage damage = root.AddComponent<UI_damage>();
        // Makes a pool of two slots, which the test finds as children named "0" and "1".
        damage.initpool(2, root.transform);

        damage.HurtEvent(150, new Vector3(2f, 1f, 10f), Color.red);
        // x 100 at depth 10 is far outside the view, so the second hit shows nothing.
        damage.HurtEvent(99, new Vector3(100f, 0f, 10f), Color.red);

        Transform shown = root.transform.Find("0");
        // Damage is shown negated: 150 becomes "-150".
        Assert.Equal("-150", shown.GetComponent<UILabel>().text);
        Assert.Equal(2f * UnitsPerWorldUnit, shown.position.x, 3);
        // The off-screen hit leaves slot "1" inactive.
        Assert.False(root.transform.Find("1").gameObject.activeSelf);
    }
}
