using System;
using System.Globalization;
using LitJson;

/// <summary>
/// One value of a data pool (a table, a struct member or an array element); invalid when the name
/// was not found.
/// </summary>
public class DataPoolVariable
{
    private JsonData m_data;
    private readonly string m_name;

    public DataPoolVariable(JsonData data, string name)
    {
        m_data = data;
        m_name = name;
    }

    public bool IsValid()
    {
        return m_data != null;
    }

    public string VariableName()
    {
        return m_name;
    }

    /// <summary>An array's category is its elements' (those of its first element).</summary>
    public DataPool.TypeCategory GetTypeCategory()
    {
        JsonData d = m_data;
        if (d != null && d.IsArray && d.Count > 0)
            d = d[0];
        if (d == null || d.IsObject || d.IsArray)
            return DataPool.TypeCategory.STRUCT;
        if (d.IsString)
            return DataPool.TypeCategory.STRING;
        if (d.IsDouble)
            return DataPool.TypeCategory.FLOAT;
        return ToLong() < 0 ? DataPool.TypeCategory.SDWORD : DataPool.TypeCategory.DWORD;
    }

    private long ToLong()
    {
        if (m_data.IsInt) return (int)m_data;
        if (m_data.IsLong) return (long)m_data;
        if (m_data.IsDouble) return (long)(double)m_data;
        if (m_data.IsBoolean) return (bool)m_data ? 1 : 0;
        return 0;
    }

    /// <summary>Text of a value; a struct or an array gives its JSON; invalid gives "".</summary>
    public override string ToString()
    {
        if (m_data == null)
            return string.Empty;
        if (m_data.IsString)
            return (string)m_data;
        if (m_data.IsDouble)
            return ((float)(double)m_data).ToString(CultureInfo.InvariantCulture);
        if (m_data.IsObject || m_data.IsArray)
            return m_data.ToJson();
        return ToLong().ToString(CultureInfo.InvariantCulture);
    }

    public float ToFloat()
    {
        if (m_data == null || m_data.IsObject || m_data.IsArray || m_data.IsString)
            return 0f;
        return m_data.IsDouble ? (float)(double)m_data : ToLong();
    }

    public int ToInterger()
    {
        if (m_data == null || m_data.IsObject || m_data.IsArray || m_data.IsString)
            return 0;
        return (int)ToLong();
    }

    public int GetLength()
    {
        return m_data != null && m_data.IsArray ? m_data.Count : 1;
    }

    public bool IsDynamicArray()
    {
        return m_data != null && m_data.IsArray;
    }

    public DataPoolVariable MemberOf(string name)
    {
        bool found = m_data != null && m_data.IsObject && m_data.ContainsKey(name);
        return new DataPoolVariable(found ? m_data[name] : null, name);
    }

    /// <summary>The members of a struct.</summary>
    public DataPoolIterator begin()
    {
        return new DataPoolIterator(m_data, 0);
    }

    public DataPoolIterator end()
    {
        return new DataPoolIterator(m_data, m_data != null && m_data.IsObject ? m_data.Count : 0);
    }

    /// <summary>The elements of an array; any other value is its own single element.</summary>
    public DataPoolElementIterator array_begin()
    {
        return new DataPoolElementIterator(m_data, m_name, 0);
    }

    public DataPoolElementIterator array_end()
    {
        return new DataPoolElementIterator(m_data, m_name, GetLength());
    }

    public void Dispose()
    {
        m_data = null;
    }
}
