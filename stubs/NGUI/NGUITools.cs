// Stand-in for NGUI's NGUITools: adding children under a parent and finding a layer's camera.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of prefab (or an empty object) under parent, at its origin and on its layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
        if (prefab != null) go.name = prefab.name;
        if (parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>A new child of parent named after T, carrying a T.</summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent, null);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    /// <summary>The camera that draws the layer: an event camera first, then any enabled camera.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (UICamera uc in UICamera.all)
        {
            Camera cam = uc.cachedCamera;
            if (cam != null && (cam.cullingMask & mask) != 0) return cam;
        }
        foreach (Camera cam in Camera.allCameras)
        {
            if ((cam.cullingMask & mask) != 0) return cam;
        }
        return null;
    }
}
