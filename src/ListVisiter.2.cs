/*
 * Walks a List<T> through one stored enumerator, so callers can iterate without foreach;
 * MoveToHead restarts the walk with a fresh enumerator.
 */
using System.Collections.Generic;


/// <summary>
//非争抢式的visit，简化list访问创建enumerator对象
/// </summary>
public class ListVisiter<T> where T : class
{
    private List<T> m_list;

    private List<T>.Enumerator m_e;

    public ListVisiter(List<T> list)
    {
        m_list = list;
        // List<T>.Enumerator is a struct kept in this field, so MoveNext advances the stored copy;
        // changing the list during a walk makes MoveNext throw.
        m_e = m_list.GetEnumerator();
    }

    public void MoveToHead()
    {
        m_e = m_list.GetEnumerator();
    }

    public bool MoveNext()
    {
        return m_e.MoveNext();
    }

    public int Count
    {
        get { return m_list.Count; }
    }

    public T Current
    {
        get { return m_e.Current; }
    }
}
