using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Walks the members of a struct, or the tables of a data pool, in their order in the file.
/// ++ moves this iterator itself; two iterators are equal at the same place of the same struct.
/// </summary>
public class DataPoolIterator
{
    private readonly JsonData m_struct;
    private int m_index;
    private List<string> m_names;

    public DataPoolIterator(JsonData data, int index)
    {
        m_struct = data;
        m_index = index;
    }

    public DataPoolVariable ToVariable()
    {
        if (m_names == null)
            m_names = new List<string>(m_struct.Keys);
        return new DataPoolVariable(m_struct[m_index], m_names[m_index]);
    }

    public static DataPoolIterator operator ++(DataPoolIterator it)
    {
        it.m_index++;
        return it;
    }

    public static bool operator ==(DataPoolIterator a, DataPoolIterator b)
    {
        if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            return ReferenceEquals(a, b);
        return ReferenceEquals(a.m_struct, b.m_struct) && a.m_index == b.m_index;
    }

    public static bool operator !=(DataPoolIterator a, DataPoolIterator b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return this == obj as DataPoolIterator;
    }

    public override int GetHashCode()
    {
        return m_index;
    }
}

/// <summary>
/// Walks the elements of an array. ++ moves this iterator itself (Clone gives one to move); two
/// iterators are equal at the same place of the same array.
/// </summary>
public class DataPoolElementIterator
{
    private readonly JsonData m_array;
    private readonly string m_name;
    private int m_index;

    public DataPoolElementIterator(JsonData array, string name, int index)
    {
        m_array = array;
        m_name = name;
        m_index = index;
    }

    public DataPoolElementIterator Clone()
    {
        return new DataPoolElementIterator(m_array, m_name, m_index);
    }

    public DataPoolVariable ToVariable()
    {
        return new DataPoolVariable(m_array.IsArray ? m_array[m_index] : m_array, m_name + "[" + m_index + "]");
    }

    public static DataPoolElementIterator operator ++(DataPoolElementIterator it)
    {
        it.m_index++;
        return it;
    }

    public static bool operator ==(DataPoolElementIterator a, DataPoolElementIterator b)
    {
        if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            return ReferenceEquals(a, b);
        return ReferenceEquals(a.m_array, b.m_array) && a.m_index == b.m_index;
    }

    public static bool operator !=(DataPoolElementIterator a, DataPoolElementIterator b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return this == obj as DataPoolElementIterator;
    }

    public override int GetHashCode()
    {
        return m_index;
    }
}
