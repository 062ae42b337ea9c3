using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// A data pool: named tables read from a .dpc file, here JSON text (README: "Data pool"). The
/// top level is an object of tables; objects are structs, arrays are dynamic arrays, and strings,
/// fractional numbers and whole numbers (negative or not) are the value categories.
/// </summary>
public class DataPool
{
    public enum DataPoolLoad
    {
        ReadOnly,
    }

    public enum TypeCategory
    {
        STRING,
        FLOAT,
        DWORD,
        SDWORD,
        STRUCT,
    }

    private JsonData m_root;
    // array name -> member that FindByKey matches ("id" unless SetKeyOfArray named another)
    private readonly Dictionary<string, string> m_keys = new Dictionary<string, string>();

    /// <summary>A loose file, its path relative to Application.dataPath (DataPoolMgr.DPC_PATH).</summary>
    public bool Load(string path, DataPoolLoad mode)
    {
        string file = Application.dataPath + path;
        return File.Exists(file) && Parse(File.ReadAllBytes(file));
    }

    /// <summary>A file of the opened packs (AFileWrapper), e.g. "DataPool\\version.dpc".</summary>
    public bool LoadFromPackage(string path, DataPoolLoad mode)
    {
        AFileImage image = new AFileImage();
        if (!image.Open(new AString(path, true), false))
            return false;
        bool ok = Parse(image.GetBuffer());
        image.Close();
        Debug.Log(string.Format("data pool {0}: {1}", path, ok ? "loaded" : "bad"));
        return ok;
    }

    private bool Parse(byte[] bytes)
    {
        try
        {
            m_root = JsonMapper.ToObject(Encoding.UTF8.GetString(bytes));
        }
        catch (JsonException e)
        {
            Debug.LogError("Bad data pool: " + e.Message);
            m_root = null;
        }
        return m_root != null && m_root.IsObject;
    }

    public void Release()
    {
        m_root = null;
        m_keys.Clear();
    }

    /// <summary>The element of array strType whose key member equals id; invalid if none.</summary>
    public DataPoolVariable FindByKey(string strType, int id)
    {
        DataPoolVariable array = Query(strType);
        string key;
        if (!m_keys.TryGetValue(strType, out key))
            key = "id";
        if (array.IsDynamicArray())
        {
            for (DataPoolElementIterator it = array.array_begin(); it != array.array_end(); it++)
            {
                DataPoolVariable v = it.ToVariable().MemberOf(key);
                TypeCategory type = v.GetTypeCategory();
                if (v.IsValid() && (type == TypeCategory.DWORD || type == TypeCategory.SDWORD) && v.ToInterger() == id)
                    return it.ToVariable();
            }
        }
        return new DataPoolVariable(null, strType);
    }

    /// <summary>A table by name, or a member under it by a dotted path ("table.member").</summary>
    public DataPoolVariable Query(string name)
    {
        string[] names = name.Split('.');
        DataPoolVariable v = new DataPoolVariable(m_root, string.Empty).MemberOf(names[0]);
        for (int i = 1; i < names.Length; i++)
            v = v.MemberOf(names[i]);
        return v;
    }

    /// <summary>
    /// Elements of array strType are found by member strKey; the plain format has no struct type
    /// names, so strTemplate is not checked.
    /// </summary>
    public void SetKeyOfArray(string strType, string strTemplate, string strKey)
    {
        m_keys[strType] = strKey;
    }

    public DataPoolIterator begin()
    {
        return new DataPoolIterator(m_root, 0);
    }

    public DataPoolIterator end()
    {
        return new DataPoolIterator(m_root, m_root != null ? m_root.Count : 0);
    }
}
