using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The anim-set table, keyed by set name. Init reads the text asset config/animset, a JSON array
/// of AnimSet (README.md, "Anim sets"); Convet2StaticData then parses each effect's and sound's
/// data string into its param.
/// </summary>
public class AnimSetMgr
{
    private static AnimSetMgr s_instance;

    public static AnimSetMgr Instance
    {
        get { return s_instance ?? (s_instance = new AnimSetMgr()); }
    }

    public const string DataPath = "config/animset";

    private static readonly JsonSerializerOptions s_jsonOptions = new JsonSerializerOptions { IncludeFields = true };

    public Dictionary<string, AnimSet> anim_name_Dic = new Dictionary<string, AnimSet>();

    /// <summary>
    /// False when the asset is missing or is not such an array; the table is then left as it was.
    /// A later set of the same name replaces an earlier one.
    /// </summary>
    public bool Init()
    {
        TextAsset asset = Resources.Load<TextAsset>(DataPath);
        if (asset == null)
        {
            Debug.LogError("AnimSetMgr: no anim-set data at Resources/" + DataPath);
            return false;
        }
        AnimSet[] sets;
        try
        {
            sets = JsonSerializer.Deserialize<AnimSet[]>(asset.text, s_jsonOptions);
        }
        catch (JsonException e)
        {
            Debug.LogError("AnimSetMgr: bad anim-set data, " + e.Message);
            return false;
        }
        if (sets == null)
        {
            return false;
        }
        anim_name_Dic.Clear();
        foreach (AnimSet set in sets)
        {
            set.anim = set.anim ?? string.Empty;
            set.gfx_list = set.gfx_list ?? new GfxData[0];
            set.sfx_list = set.sfx_list ?? new SfxData[0];
            anim_name_Dic[set.name] = set;
        }
        Debug.Log(string.Format("anim sets loaded: {0}", anim_name_Dic.Count));
        return true;
    }

    /// <summary>
    /// Parses every data string with AnimDeserializea. An entry whose string does not parse is
    /// dropped from its set (the parser logs it).
    /// </summary>
    public void Convet2StaticData()
    {
        foreach (AnimSet set in anim_name_Dic.Values)
        {
            foreach (GfxData gfx in set.gfx_list)
            {
                gfx.param = AnimDeserializea.GetGFXParamFromString(gfx.data);
            }
            foreach (SfxData sfx in set.sfx_list)
            {
                sfx.param = AnimDeserializea.GetSoundParamFromString(sfx.data);
            }
            set.gfx_list = Array.FindAll(set.gfx_list, gfx => gfx.param != null);
            set.sfx_list = Array.FindAll(set.sfx_list, sfx => sfx.param != null);
        }
    }
}
