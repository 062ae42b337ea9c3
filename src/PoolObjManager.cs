/*
 * Object pools that keep reset instances for reuse. DicObjPool groups them by any key,
 * ObjArrayPool by an int key into a fixed array, and StackObjPool keeps one unkeyed stack. Each of
 * these three registers with the ObjPoolGCHolder singleton on construction, so ObjPoolGCHolder.GC
 * destroys every pooled object in all of them at once. recycle resets an object before storing it,
 * and alloc returns null when nothing is stored, leaving creation to the caller. ListPool recycles
 * cleared lists and is not registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;



public class DicObjPool<KEY> : IPoolGCInterface
{
    /// <summary>
    /// Per-key FIFO lists: recycle appends at the end and alloc takes from the front.
    /// </summary>
    public Dictionary<KEY, LinkedList<IPoolObj<KEY>>> m_data = new Dictionary<KEY, LinkedList<IPoolObj<KEY>>>();
    int _maxCnt = 50;

    public DicObjPool(int maxCnt)
    {
        _maxCnt = maxCnt;
        Singleton<ObjPoolGCHolder>.instance.RegPool(this);
    }

    public void recycle(IPoolObj<KEY> obj)
    {
        LinkedList<IPoolObj<KEY>> xList = null;
        obj.reset();
        if (!m_data.TryGetValue(obj.key(), out xList))
        {
            xList = new LinkedList<IPoolObj<KEY>>();
            m_data.Add(obj.key(), xList);
        }
        // When the key's list already holds _maxCnt items, the object is not stored and destory is
        // not called on it.
        if (xList.Count < _maxCnt)
        {
            xList.AddLast(obj);
        }
    }

    public IPoolObj<KEY> alloc(KEY key)
    {
        IPoolObj<KEY> t = null;
        LinkedList<IPoolObj<KEY>> xList = null;
        if (m_data.TryGetValue(key, out xList))
        {
            if (xList.Count > 0)
            {
                t = xList.First.Value;
                xList.RemoveFirst();
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// GC
    /// </summary>
    public void gc()
    {
        // Calls destory on each stored object, then empties every list and the dictionary, so
        // later recycles create the keys again.
        var it = m_data.GetEnumerator();
        while (it.MoveNext())
        {
            var itList = it.Current.Value.GetEnumerator();
            while (itList.MoveNext())
            {
                itList.Current.destory();
            }
            itList.Dispose();
            it.Current.Value.Clear();
        }
        it.Dispose();
        m_data.Clear();
    }
}


public class ObjArrayPool : IPoolGCInterface
{
    public LinkedList<IPoolObj<int>>[] m_data;
    int _maxCnt = 50;

    public ObjArrayPool(int keySize,int maxCnt = 50)
    {
        _maxCnt = maxCnt;
        // Valid keys run from 0 to keySize − 1, and every slot gets an empty list up front.
        m_data = new LinkedList<IPoolObj<int>>[keySize];
        for (int i = 0; i < keySize; i++)
        {
            m_data[i] = new LinkedList<IPoolObj<int>>();
        }
        Singleton<ObjPoolGCHolder>.instance.RegPool(this);
    }

    public void recycle(IPoolObj<int> obj)
    {
        obj.reset();
        int key = obj.key();
        // Keys outside the array are ignored: recycle keeps nothing and alloc returns null.
        if (key >= 0 && key < m_data.Length)
        {
            if (m_data[key].Count < _maxCnt)
            {
                m_data[key].AddLast(obj);
            }
        }
    }

    public IPoolObj<int> alloc(int key)
    {
        IPoolObj<int> t = null;
        if (key >= 0 && key < m_data.Length)
        {
            if (m_data[key].Count > 0)
            {
                t = m_data[key].First.Value;
                m_data[key].RemoveFirst();
            }
        }
        return t;
    }

    /// <summary>
    /// GC
    /// </summary>
    public void gc()
    {
        for (int i = 0; i < m_data.Length; i++)
        {
            var itList = m_data[i].GetEnumerator();
            while (itList.MoveNext())
            {
                itList.Current.destory();
            }
            itList.Dispose();
            m_data[i].Clear();
        }
    }
}


public class StackObjPool : IPoolGCInterface
{
    Stack<INoKeyPoolObj> m_data = new Stack<INoKeyPoolObj>();
    public int maxCount = 0;
    public StackObjPool(int size)
    {
        maxCount = size;
        Singleton<ObjPoolGCHolder>.instance.RegPool(this);
    }

    public void recycle(INoKeyPoolObj obj)
    {
        obj.reset();
        // Example: with maxCount 10 and 10 stored, the 11th recycled object is destroyed instead
        // of kept.
        if (maxCount > m_data.Count)
        {
            m_data.Push(obj);
        }
        else
        {
            obj.destory();
        }
    }

    public INoKeyPoolObj alloc()
    {
        INoKeyPoolObj t = null;        
        if (m_data.Count > 0)
        {
            t = m_data.Pop();
            return t;
        }
        return null;
    }

    public void gc()
    {
        var it = m_data.GetEnumerator();
        while (it.MoveNext())
        {
            it.Current.destory();
        }
        it.Dispose();
        m_data.Clear();
    }
}

public class ObjPoolGCHolder : Singleton<ObjPoolGCHolder>
{
    /// <summary>
    /// A HashSet, so registering the same pool twice still collects it once per GC.
    /// </summary>
    HashSet<IPoolGCInterface> m_pools = new HashSet<IPoolGCInterface>();
    public void RegPool(IPoolGCInterface pool)
    { 
        m_pools.Add(pool);
    }
    public void GC()
    {
        var it = m_pools.GetEnumerator();
        while (it.MoveNext())
        {
            it.Current.gc();
        }
        it.Dispose();
    
    }
}


public class ListPool<T>
{
    public int maxCount = 100;
    Stack<List<T>> m_data = new Stack<List<T>>();

    /// <summary>
    /// 收回 
    /// </summary>
    /// <param name="list"></param>
    public void recycle(List<T> list)
    {
        list.Clear();
        // The list is cleared even when the pool is full and the list is not kept.
        if (maxCount > m_data.Count)
        {
            m_data.Push(list);
        }
    }

    public List<T> alloc()
    {
        List<T> t = null;
        if (m_data.Count > 0)
        {
            t = m_data.Pop();
            return t;
        }
        // Unlike the object pools, alloc here never returns null: an empty pool creates a new
        // list.
        return new List<T>();
    }

    public void gc()
    {
        // Drops the stored lists without destroying anything; their contents were already cleared
        // by recycle.
        m_data.Clear();
    }
}
