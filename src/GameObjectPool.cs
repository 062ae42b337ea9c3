using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of prefab instances. Instances are keyed by the name of the prefab they were made from,
/// which is the last part of its resource path: Instantiate(path) hands back a recycled
/// instance of that prefab, or null when none is pooled.
/// </summary>
public class GameObjectPool
{
    public static readonly GameObjectPool Instance = new GameObjectPool();

    private readonly Dictionary<string, Stack<GameObject>> m_Pool = new Dictionary<string, Stack<GameObject>>();
    private readonly Dictionary<GameObject, string> m_Keys = new Dictionary<GameObject, string>();
    private int m_PoolSize = 16;

    public GameObject Instantiate(GameObject prefab)
    {
        if (prefab == null)
            return null;
        GameObject go = Take(prefab.name);
        if (go == null)
        {
            go = Object.Instantiate(prefab) as GameObject;
            m_Keys[go] = prefab.name;
        }
        return go;
    }

    public GameObject Instantiate(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;
        return Take(System.IO.Path.GetFileNameWithoutExtension(path));
    }

    public void Recycle(GameObject go)
    {
        if (go == null)
            return;
        string key;
        if (!m_Keys.TryGetValue(go, out key))
            key = go.name.Replace("(Clone)", string.Empty);
        Stack<GameObject> stack;
        if (!m_Pool.TryGetValue(key, out stack))
            m_Pool[key] = stack = new Stack<GameObject>();
        if (stack.Count >= m_PoolSize)
        {
            m_Keys.Remove(go);
            Object.Destroy(go);
            return;
        }
        go.SetActive(false);
        go.transform.SetParent(null);
        m_Keys[go] = key;
        stack.Push(go);
    }

    public void SetPoolSize(int size)
    {
        m_PoolSize = size;
    }

    /// <summary>Destroys the idle pooled instances.</summary>
    public void ReleasePool()
    {
        foreach (Stack<GameObject> stack in m_Pool.Values)
        {
            foreach (GameObject go in stack)
            {
                m_Keys.Remove(go);
                Object.Destroy(go);
            }
        }
        m_Pool.Clear();
    }

    /// <summary>Destroys the idle instances and forgets the prefabs of those in use.</summary>
    public void ReleaseAll()
    {
        ReleasePool();
        m_Keys.Clear();
    }

    public string DebugInfo(bool output)
    {
        string v = "GameObjectPool";
        foreach (KeyValuePair<string, Stack<GameObject>> pair in m_Pool)
        {
            v = string.Format("{0}\n\tname: {1} count:{2}", v, pair.Key, pair.Value.Count);
        }
        if (output)
        {
            Debug.Log(v);
        }
        return v;
    }

    private GameObject Take(string key)
    {
        Stack<GameObject> stack;
        while (m_Pool.TryGetValue(key, out stack) && stack.Count > 0)
        {
            GameObject go = stack.Pop();
            if (go != null)
            {
                go.SetActive(true);
                return go;
            }
        }
        return null;
    }
}
