/*
 * Lays out an NGUI chat bubble. CalculateExpressionPos finds "#e" tokens followed by three digits
 * and replaces each with four spaces. It wraps the text into lines by measured width against a
 * 200-unit baseline and records each emoticon's x offset, line and id. It then writes the joined
 * lines to the label, repositions the table, sizes the background to the table's bounds and spawns
 * emoticon objects at the recorded spots. CalculateLabel is the plain path, with no wrapping, no
 * emoticons and markup enabled. Both first destroy the previous emoticons. Awake caches the child
 * widgets and a screen aspect factor, _x, used when placing emoticons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIChatFormat : MonoBehaviour
{
    private UILabel mLabelText;
    private UISprite mSpriteBG;
    private List<string> lineList;
    /// <summary>
    /// Each entry packs an emoticon: x is its pixel offset within the line, y is its line index,
    /// and z is its id.
    /// </summary>
    private List<Vector3> eList;
    private Dictionary<int, bool> expInLine;
    /// <summary>
    /// Measured width of each finished line, less 2.5 per emoticon on it; used to right-align
    /// emoticons when isCreater is set.
    /// </summary>
    private Dictionary<int, float> mapWidth;

    private Vector3 bgCachePosition;

    private Transform emoticonRoot;

    [HideInInspector]
    public bool isRecord;
    [HideInInspector]
    public Vector2 backgroundOffset;

    private int BASELINEWIDTH;
    private string space = "    ";
    private float m_offsetX;
    [HideInInspector]
    public bool isCreater;
    [HideInInspector]
    public GameObject emotion;

    UITable table;

    float _x;
    int recordHeight = 20;
    int recordWidth = 160;
    private void Awake()
    {
        mLabelText = transform.Find("table/Label").GetComponent<UILabel>();
        mSpriteBG = transform.Find("Background").GetComponent<UISprite>();
        bgCachePosition = mSpriteBG.transform.localPosition;

        emotion = transform.Find("face").gameObject;
        emoticonRoot = transform.Find("table/emotions");

        table = transform.Find("table").GetComponent<UITable>();

        BASELINEWIDTH = 200;
        lineList = new List<string>();
        eList = new List<Vector3>();
        mapWidth = new Dictionary<int, float>();
        expInLine = new Dictionary<int, bool>();

        backgroundOffset = new Vector2(20, 20);

        // A top-right pivot marks a right-aligned bubble, which switches emoticon x offsets to be
        // measured from the line's right edge.
        isCreater = mLabelText.pivot == UIWidget.Pivot.TopRight;

        // _x is 1 at 16:9. A narrower screen such as 1024x768 gives 1280/1024 = 1.25, and a wider
        // one such as 2400x1080 gives 720/1080 ≈ 0.667.
        float screenRady = (float)Screen.width / Screen.height;
        float readyX = 1280 / (float)Screen.width;
        float readyY = 720 / (float)Screen.height;

        _x = 1;

        if (screenRady < 1.7777778f)
        {
            _x = readyX;
        }
        else if (screenRady > 1.7777778f)
        {
            _x = readyY;
        }
    }

    public void CalculateExpressionPos(ref string text, bool isSys = true)
    {
        // Setting the static NGUIText font and size makes every CalculatePrintedSize call below
        // measure with the label's font at size 20.
        NGUIText.finalSize = 20;
        int sizeFont = 20;
        NGUIText.dynamicFont = mLabelText.trueTypeFont;
        mLabelText.supportEncoding = false;
        lineList.Clear();
        eList.Clear();
        int lineIndex = 0, widthTemp = 0, baseLineOffset = 0;
        string tempString = string.Empty;
        int width = 0;
        int lengthInLine;
        int currentLineLength = text.Length, lastBidingIndex = 0, lastBlankIndex = 0;

        //清除所有的表情
        foreach (Transform item in emoticonRoot)
        {
            // Destroy only takes effect at the end of the frame, so children are deactivated first
            // to vanish immediately.
            item.gameObject.SetActive(false);
            Destroy(item.gameObject);
        }

        for (int curIndex = 0; curIndex < currentLineLength; curIndex++)
        {
            // A token needs four characters after '#'. In "hi#e012", '#' is at index 2 and 6 < 7,
            // and Substring(4,3) gives "012", so the id is 12.
            if (text[curIndex] == '#' && curIndex + 4 < currentLineLength && text[curIndex + 1] == 'e')
            {
                string idText = text.Substring(curIndex + 2, 3);
                int id = 0;
                Vector3 pos = Vector3.zero;
                if (int.TryParse(idText, out id))
                {
                    float MAXWIDTH;
                    // The 5-character token becomes 4 spaces, and the loop bound is refreshed to
                    // follow the shorter text.
                    text = text.Remove(curIndex, 5);
                    text = text.Insert(curIndex, space);
                    currentLineLength = text.Length;
                    // Measures the current line from its start up to the emoticon.
                    widthTemp = Mathf.RoundToInt(NGUIText.CalculatePrintedSize(text.Substring(lastBidingIndex, curIndex - lastBidingIndex)).x);
                    if (widthTemp > BASELINEWIDTH - 24)
                    {
                        width = BASELINEWIDTH;
                        var texts = text.Substring(lastBidingIndex, curIndex - lastBidingIndex + 1);
                        lineList.Add(texts);
                        mapWidth[lineIndex] = widthTemp - baseLineOffset * 2.5f;
                        baseLineOffset = 0;
                        // The outer test already requires more than 176, so this is true only at
                        // 200 or more. Then the emoticon starts the next line. Between 177 and 199
                        // it stays at the end of the current line, and the next line begins after
                        // its spaces.
                        if (widthTemp <= BASELINEWIDTH - 24 || widthTemp >= BASELINEWIDTH)
                        {
                            MAXWIDTH = 0;
                            lineIndex += 1;
                            lastBidingIndex = curIndex;
                            pos.x = MAXWIDTH - m_offsetX;
                            pos.y = lineIndex;
                            pos.z = id;
                        }
                        else
                        {
                            MAXWIDTH = widthTemp;
                            lastBidingIndex = curIndex + space.Length;
                            pos.x = MAXWIDTH - m_offsetX;
                            pos.y = lineIndex;
                            pos.z = id;
                            lineIndex += 1;
                        }
                    }
                    else
                    {
                        MAXWIDTH = widthTemp;
                        pos.x = MAXWIDTH - m_offsetX;
                        pos.y = lineIndex;
                        pos.z = id;
                        // Counts emoticons on the current line; each one later takes 2.5 off the
                        // line's stored width.
                        baseLineOffset += 1;
                    }
                }
                // A token that does not parse, or parses to 0, spawns nothing; an unparsed token
                // also stays in the text.
                if (id != 0)
                {
                    eList.Add(pos);
                }

                if (!expInLine.ContainsKey(lineIndex))
                {
                    expInLine.Add(lineIndex, true);
                }
            }
            else
            {
                // After an emoticon closes a line, lastBidingIndex points past its spaces, so
                // those positions are skipped until the scan catches up.
                if (curIndex - lastBidingIndex < 0)
                    continue;
                string ts = text[curIndex].ToString();

                // Break points are whitespace, '.', ',', '-', the full-width comma and the
                // ideographic full stop.
                if (System.Text.RegularExpressions.Regex.IsMatch(ts, @"(\s|\.|\,|-|，|。)"))
                {
                    lastBlankIndex = curIndex;
                }

                Vector2 s = NGUIText.CalculatePrintedSize(text.Substring(lastBidingIndex, curIndex - lastBidingIndex));
                float WIDTH = Mathf.RoundToInt(NGUIText.CalculatePrintedSize(text.Substring(lastBidingIndex, curIndex - lastBidingIndex + 1)).x);

                // The usable width is 176, the 200 baseline less 24.
                if (WIDTH > BASELINEWIDTH - 24)
                {
                    // On overflow the line is cut back to end after the last break character on
                    // this line. Index 0 counts as none found.
                    if (lastBlankIndex != 0 && lastBlankIndex >= lastBidingIndex)
                    {
                        // Moving curIndex back makes the loop rescan the characters after the
                        // break on the next line.
                        curIndex = lastBlankIndex;
                        WIDTH = Mathf.RoundToInt(NGUIText.CalculatePrintedSize(text.Substring(lastBidingIndex, curIndex - lastBidingIndex + 1)).x);
                    }

                    width = BASELINEWIDTH;

                    tempString = text.Substring(lastBidingIndex, curIndex - lastBidingIndex + 1);
                    lineList.Add(tempString);
                    lastBidingIndex = curIndex + 1;
                    mapWidth[lineIndex] = WIDTH - baseLineOffset * 2.5f;
                    baseLineOffset = 0;
                    lineIndex += 1;
                }

                // The last character flushes the remaining text as the final line. If a wrap at
                // this same character already consumed it, the index check skips the flush.
                if (curIndex == currentLineLength - 1)
                {
                    if (curIndex - lastBidingIndex < 0)
                        continue;
                    tempString = text.Substring(lastBidingIndex, curIndex - lastBidingIndex + 1);
                    lineList.Add(tempString);

                    // The bubble width is 200 once any line has wrapped. Otherwise it is the last
                    // line's width plus 20, raised to 160 for records.
                    int lineWidth = Convert.ToInt32(WIDTH + backgroundOffset.x);
                    if (width < lineWidth)
                        width = lineWidth;
                    if (isRecord && width < recordWidth)
                        width = recordWidth;
                    mapWidth[lineIndex] = WIDTH - baseLineOffset * 2.5f;
                    lineIndex += 1;
                }
            }
        }

        string printText = string.Empty;
        for (int i = 0; i < lineList.Count; i++)
        {
            // Lines are joined with '\n' so the label breaks exactly where the scan decided.
            printText += lineList[i];
            if (i != lineList.Count - 1)
            {
                printText += '\n';
            }
        }

        mLabelText.text = printText;
        mLabelText.UpdateNGUIText();
        transform.Find("table/icon").gameObject.SetActive(isSys);

        table.repositionNow = true;
        table.Reposition();

        Bounds bds = NGUIMath.CalculateRelativeWidgetBounds(table.transform, table.transform, false, true);

        mSpriteBG.transform.localPosition = new Vector3(bds.center.x, bds.center.y - 5, 0);
        // The background is centred on the table's content bounds, 5 units lower, and padded by 60
        // by 40.
        mSpriteBG.width = Convert.ToInt32(bds.size.x) + 60;
        mSpriteBG.height = Convert.ToInt32(bds.size.y) + 40;

        int expCount = eList.Count;
        for (int i = 0; i < expCount; i++)
        {
            GameObject exp = CreateEmotion(Convert.ToInt32(eList[i].z));
            float eX = isCreater ? eList[i].x - mapWidth[Convert.ToInt32(eList[i].y)] : eList[i].x;

            exp.transform.localPosition = new Vector3((eX - 2.5f * i) / _x, -eList[i].y * sizeFont * _x, -1);
        }

        // The emoticon root moves left by half the bubble width less 20 and down by 8.5; with
        // width 200 that is (-80, -8.5, 0).
        emoticonRoot.localPosition = -new Vector3(width / 2f - 20, 8.5f, 0);
    }

    protected GameObject CreateEmotion(int id)
    {
        // Clones the hidden "face" template under the emoticon root and scales it by the current
        // NGUI font size over 32.
        GameObject go = GameObject.Instantiate(emotion);
        go.name = id.ToString();
        go.transform.parent = emoticonRoot;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one * NGUIText.fontSize / 32f;
        go.name = id.ToString();
        go.SetActive(true);


        // The emoji name from the data pool serves both as the first frame's sprite name (with
        // "01" appended) and as the animation's sprite prefix.
        string emoji_name = DataPoolMgr.GetDataStr(DataPoolMgr.EDataPoolStore.Element, "emoji", id, "emoji_name");
        GameObject pic = ECUnityHelper.FindChild(go, "pic");
        pic.GetComponent<UISprite>().spriteName = emoji_name + "01";
        pic.GetComponent<UISpriteAnimation>().namePrefix = emoji_name;
        return go;
    }

    public void CalculateLabel(ref string text, bool isSys)
    {
        NGUIText.finalSize = 20;
        NGUIText.dynamicFont = mLabelText.trueTypeFont;
        // Unlike the emoticon path, markup in the text is processed here, and the label text is
        // used as given without wrapping.
        mLabelText.supportEncoding = true;

        //清除所有的表情
        foreach (Transform item in emoticonRoot)
        {
            item.gameObject.SetActive(false);
            Destroy(item.gameObject);
        }

        mLabelText.text = text;
        mLabelText.UpdateNGUIText();
        transform.Find("table/icon").gameObject.SetActive(false);

        Bounds bds = NGUIMath.CalculateRelativeWidgetBounds(table.transform, table.transform, false, true);

        mSpriteBG.transform.localPosition = new Vector3(bds.center.x, bds.center.y - 5, 0);
        // Padding here is 20 by 30, smaller than the 60 by 40 used when emoticons are laid out.
        mSpriteBG.width = Convert.ToInt32(bds.size.x) + 20;
        mSpriteBG.height = Convert.ToInt32(bds.size.y) + 30;
    }

}
