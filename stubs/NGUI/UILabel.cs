// Stand-in for NGUI's UILabel: a widget holding text; its printed size comes from NGUIText's fixed-width measure.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ResizeFreely = 2, ResizeHeight }

    public delegate string ModifierFunc(string s);

    public ModifierFunc customModifier;
    public Font trueTypeFont;
    public int fontSize = 16;
    public int spacingX;
    public int spacingY;
    public bool supportEncoding = true;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    private string mText = "";
    private Vector2 mPrinted;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            ProcessText();
        }
    }

    /// <summary>Size of the text as printed: wrapped at the width unless the label resizes freely.</summary>
    public Vector2 printedSize
    {
        get
        {
            ProcessText();
            return mPrinted;
        }
    }

    /// <summary>Puts this label's font settings into NGUIText's shared state.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.dynamicFont = trueTypeFont;
        NGUIText.fontSize = fontSize;
        NGUIText.finalSize = fontSize;
        NGUIText.spacingX = spacingX;
        NGUIText.spacingY = spacingY;
        NGUIText.encoding = supportEncoding;
    }

    private void ProcessText()
    {
        UpdateNGUIText();
        string s = customModifier != null ? customModifier(mText) : mText;
        if (overflowMethod != Overflow.ResizeFreely) s = NGUIText.WrapText(s, width);
        mPrinted = NGUIText.CalculatePrintedSize(s);
        if (overflowMethod == Overflow.ResizeFreely)
            SetSize(Mathf.CeilToInt(mPrinted.x), Mathf.CeilToInt(mPrinted.y));
        else if (overflowMethod == Overflow.ResizeHeight)
            SetSize(width, Mathf.CeilToInt(mPrinted.y));
    }
}
