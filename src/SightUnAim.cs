/*
 * On enable, moves this GameObject and all its descendants, recursively, to layer 13.
 */
using UnityEngine;

public class SightUnAim : MonoBehaviour
{

    void OnEnable()
    {
        gameObject.layer = 13;
        SetChildLayer(transform, gameObject.layer);
    }

    void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }
}
