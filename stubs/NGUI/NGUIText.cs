// Stand-in for NGUI's NGUIText: the shared text settings and a fixed-width text measure (half an em for
// narrow characters, a full em from the CJK blocks on) instead of the font's glyphs.
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUIText
{
    public static Font dynamicFont;
    public static int fontSize = 16;
    public static int finalSize = 16;
    public static float spacingX;
    public static float spacingY;
    public static bool encoding;

    // colour [rrggbb], [rrggbbaa], [-] and the style tags [b] [i] [u] [s] [sub] [sup] [c] [url=...] with their closings
    private static readonly Regex mSymbols = new Regex(@"\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?(?:b|i|u|s|sub|sup|c|url)|url=[^\]]*)\]");

    public static string StripSymbols(string text)
    {
        return text == null ? null : mSymbols.Replace(text, "");
    }

    private static float GlyphWidth(char c)
    {
        return c >= '\u2E80' ? finalSize : finalSize * 0.5f;
    }

    private static float LineWidth(string line)
    {
        float w = 0f;
        foreach (char c in line) w += GlyphWidth(c) + spacingX;
        return line.Length > 0 ? w - spacingX : 0f;
    }

    /// <summary>Width of the widest line and height of all lines, at finalSize and the spacing.</summary>
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        if (encoding) text = StripSymbols(text);
        string[] lines = text.Split('\n');
        float x = 0f;
        foreach (string line in lines) x = Mathf.Max(x, LineWidth(line));
        return new Vector2(x, lines.Length * (finalSize + spacingY) - spacingY);
    }

    /// <summary>Breaks lines wider than width, after the last space when the line has one.</summary>
    internal static string WrapText(string text, float width)
    {
        if (width <= 0f || string.IsNullOrEmpty(text)) return text;
        StringBuilder sb = new StringBuilder();
        foreach (string paragraph in text.Split('\n'))
        {
            if (sb.Length > 0) sb.Append('\n');
            string rest = paragraph;
            while (LineWidth(encoding ? StripSymbols(rest) : rest) > width)
            {
                int n = 1;
                while (n < rest.Length && LineWidth(rest.Substring(0, n + 1)) <= width) n++;
                int space = rest.LastIndexOf(' ', n - 1, n);
                if (space > 0) n = space + 1;
                sb.Append(rest.Substring(0, n).TrimEnd(' ')).Append('\n');
                rest = rest.Substring(n);
            }
            sb.Append(rest);
        }
        return sb.ToString();
    }
}
