/*
 * Walks a List by index with a cursor that starts before the first element. Call MoveNext before
 * reading Current, and call MoveToHead to rewind for another pass.
 */
using UnityEngine;
using System.Collections.Generic;

//行走器声明
public class ListVisiter<T>
{
    //引用的列表
    List<T> m_list;
    //当前位置记录
    int m_current;

    public ListVisiter(List<T> lst)
    {
        m_list = lst;

        Reset();
    }
    
    //将行走器移动到起始点以便重新开始
    public void MoveToHead()
    {
        Reset();
    }

    //行走器前行
    public bool MoveNext()
    {
        m_current++;
        // For a two-item list the cursor goes -1 to 0 (true), 1 (true), 2 (false); Current is
        // valid only after a true result.
        return m_current < m_list.Count;
    }

    //行走器当前位置的元素
    public T Current
    {
        get
        {
            return m_list[m_current]; 
        }
    }

    //列表长度
    public int Count
    {
        get
        {
            return m_list.Count;
        }
    }

    //重置到起始点之前
    private void Reset()
    {
        m_current = -1;
    }
}
