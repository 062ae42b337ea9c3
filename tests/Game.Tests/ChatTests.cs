using UnityEngine;
using Xunit;

// UIChatFormat: a chat bubble's manual wrap and its emoticons.
[Collection("Player loop")]
public class ChatTests
{
    public ChatTests() => PlayerHost.Reset();

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    [Fact]
    public void EmoticonCodeBecomesPaddingWithAnEmoticonOverItAndLongTextWraps()
    {
        var bubble = new GameObject("bubble");
        bubble.SetActive(false);
        GameObject table = Child(bubble, "table");
        table.AddComponent<UITable>();
        UILabel label = Child(table, "Label").AddComponent<UILabel>();
        Transform emotions = Child(table, "emotions").transform;
        Child(table, "icon");
        Child(bubble, "Background").AddComponent<UISprite>();
        GameObject pic = Child(Child(bubble, "face"), "pic");
        pic.AddComponent<UISprite>();
        pic.AddComponent<UISpriteAnimation>();
        UIChatFormat chat = bubble.AddComponent<UIChatFormat>();
        bubble.SetActive(true);

        // at size 20 a narrow character is 10 px; a line is cut after its last space once past 176 px
        string text = "Hi #e012 there, see you all at the gate";
        chat.CalculateExpressionPos(ref text);

        Assert.Equal("Hi      there, see you all at the gate", text);
        Assert.Equal("Hi      there, \nsee you all at \nthe gate", label.text);
        Transform face = emotions.Find("12");
        Assert.Equal(new Vector3(30f, 0f, -1f), face.localPosition);
        Assert.Equal("01", face.Find("pic").GetComponent<UISprite>().spriteName);

        // a run with no break character after the first wrap is cut where it overflows
        string run = new string('x', 18);
        text = "Hi there " + run + run + "xxxx";
        Assert.True(System.Threading.Tasks.Task.Run(() => chat.CalculateExpressionPos(ref text)).Wait(5000));
        Assert.Equal("Hi there \n" + run + "\n" + run + "\nxxxx", label.text);
    }
}
