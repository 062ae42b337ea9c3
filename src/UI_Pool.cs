/*
 * Pools UI objects under the "Object_Pool" child. Awake queues the existing children as free.
 * AllocGameObject reuses a free one, or clones the "template" child when none are free.
 * RecycleGameObject resets and disables the object's TweenScale and TweenPosition, deactivates it
 * and queues it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 用于UI对象池
/// </summary>
public class UI_Pool : MonoBehaviour
{

    private Queue<GameObject> _freeObjects;
    private Transform _root;
    private GameObject _template;

    void Awake()
    {
        _root = transform.Find("Object_Pool");
        _template = transform.Find("template").gameObject;
        _freeObjects = new Queue<GameObject>(12);

        for (int i = 0; i < _root.childCount; ++i)
        {
            // Existing children are queued without being deactivated; AllocGameObject activates
            // whatever it hands out.
            _freeObjects.Enqueue(_root.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 申请节点
    /// </summary>
    /// <returns>节点</returns>
    public GameObject AllocGameObject()
    {
        if (_freeObjects.Count > 0)
        {
            GameObject go = _freeObjects.Dequeue();
            go.SetActive(true);
            return go;
        }
        else
        {
            // Fresh clones are not tracked by the pool until they are passed to RecycleGameObject.
            GameObject go = GameObject.Instantiate(_template) as GameObject;
            go.transform.parent = _root;
            go.SetActive(true);
            return go;
        }
    }

    /// <summary>
    /// 回收节点
    /// </summary>
    /// <param name="node">节点</param>
    public void RecycleGameObject(GameObject node)
    {
        UITweener tween = node.GetComponent<TweenScale>();
        if (tween != null)
        {
            // Resetting and disabling the tweens stops a reused object from resuming an old tween
            // when it is allocated again.
            tween.ResetToBeginning();
            tween.enabled = false;

        }
        tween = node.GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.ResetToBeginning();
            tween.enabled = false;

        }
        node.SetActive(false);
        _freeObjects.Enqueue(node);
    }
}
