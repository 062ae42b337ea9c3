/*
 * Checks NGUI widgets by running Unity frames through PlayerHost, which the constructor resets so
 * every test starts on a fresh host. Tweens and the grid act during RunFrame, while label sizes
 * are computed when they are read. The joystick is driven by calling UICamera.ProcessTouch
 * directly with a current touch set by hand.
 */
using UnityEngine;
using Xunit;

[Collection("Player loop")]
public class NGUITests
{
    public NGUITests() => PlayerHost.Reset();

    [Fact]
    public void FadeInSlidesAndFadesToItsEndThenRunsOnFinished()
    {
        GameObject go = new GameObject("bubble");
        UILabel label = go.AddComponent<UILabel>();
        go.AddComponent<UIFadeIn>();
        int finished = 0;
        // The TweenAlpha is present once UIFadeIn has been added, and its onFinished counts how
        // often the tween completes.
        EventDelegate.Add(go.GetComponent<TweenAlpha>().onFinished, () => finished++);

        PlayerHost.RunFrame(0.05f);
        // After one 0.05 s frame the fade is part way done and the label still sits below its rest
        // position. Five more frames, 0.3 s in all, reach the end.
        Assert.InRange(label.alpha, 0.1f, 0.9f);
        Assert.True(go.transform.localPosition.y < 0f);
        for (int i = 0; i < 5; i++) PlayerHost.RunFrame(0.05f);

        Assert.Equal(1f, label.alpha);
        Assert.Equal(Vector3.zero, go.transform.localPosition);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void GridPlacesItsChildrenInCellsOfMaxPerLine()
    {
        UIGrid grid = new GameObject("grid").AddComponent<UIGrid>();
        grid.cellWidth = 100f;
        grid.cellHeight = 50f;
        grid.maxPerLine = 2;
        Transform[] items = new Transform[3];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new GameObject("item" + i).transform;
            items[i].parent = grid.transform;
        }

        // With maxPerLine 2, item 2 wraps to a second row. Its x is column times cellWidth and its
        // y is minus row times cellHeight, which gives (0, -50).
        grid.repositionNow = true;
        PlayerHost.RunFrame(0.02f);

        Assert.Equal(new Vector3(0f, 0f, 0f), items[0].localPosition);
        Assert.Equal(new Vector3(100f, 0f, 0f), items[1].localPosition);
        Assert.Equal(new Vector3(0f, -50f, 0f), items[2].localPosition);
    }

    [Fact]
    public void LabelPrintedSizeGrowsWithItsTextAndWrapsAtItsWidth()
    {
        UILabel label = new GameObject("label").AddComponent<UILabel>();
        label.fontSize = 20;
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.text = "ab";
        Vector2 two = label.printedSize;
        label.text = "abcd";

        // Twice the characters gives twice the printed width, and ResizeFreely sets the width to
        // that width rounded up.
        Assert.Equal(2f * two.x, label.printedSize.x);
        Assert.Equal(Mathf.CeilToInt(label.printedSize.x), label.width);

        // At width 30 the two words of 'ab cd' wrap onto two lines, so the printed height is twice
        // that of one line.
        label.overflowMethod = UILabel.Overflow.ResizeHeight;
        label.width = 30;
        label.text = "ab cd";
        Assert.Equal(2f * two.y, label.printedSize.y);
    }

    [Fact]
    public void JoystickThumbFollowsAPressAndItsDragThenGoesBackOnRelease()
    {
        GameObject camGo = new GameObject("ui camera");
        Camera cam = camGo.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 1f;
        UICamera uiCamera = camGo.AddComponent<UICamera>();
        GameObject bg = new GameObject("joystick");
        // The object stays inactive while thumb and panel are assigned, so Unity's start-up
        // callbacks for the component run only after both are set.
        bg.SetActive(false);
        Transform thumb = new GameObject("thumb").transform;
        thumb.parent = bg.transform;
        thumb.localPosition = new Vector3(0.5f, -0.3f, 0f);
        JoyStickBackground stick = bg.AddComponent<JoyStickBackground>();
        stick.thumb = thumb;
        stick.panel = bg.AddComponent<UIPanel>();
        bg.SetActive(true);

        // 72 px across a 1280x720 screen is 0.2 units of a camera 2 units high
        UICamera.currentTouch.current = bg;
        UICamera.currentTouch.pos = new Vector2(640f, 360f);
        // Argument pairs: true,false is the press, false,false a drag step and false,true the
        // release.
        uiCamera.ProcessTouch(true, false);
        Assert.Equal(0f, thumb.position.x, 4);
        for (int i = 1; i <= 2; i++)
        {
            UICamera.currentTouch.pos = new Vector2(640f + 72f * i, 360f);
            uiCamera.ProcessTouch(false, false);
        }
        Assert.Equal(0.2f, thumb.position.x, 4);
        Assert.Equal(-0.1f, stick.OffsetFromOrigin.x, 4);

        // Release puts the thumb back at the local position it had before the press.
        uiCamera.ProcessTouch(false, true);
        Assert.Equal(new Vector3(0.5f, -0.3f, 0f), thumb.localPosition);
    }
}
