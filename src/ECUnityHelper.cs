using UnityEngine;

/// <summary>
/// Helpers over the GameObject hierarchy and the names of model prefabs.
/// </summary>
public static class ECUnityHelper
{
    /// <summary>
    /// The model prefix of a prefab path or an instance name: the last path part without its
    /// extension and without "(Clone)", e.g. "models/character/m001.prefab" gives "m001".
    /// </summary>
    public static string GetPrefixName(this string prefabPath)
    {
        if (string.IsNullOrEmpty(prefabPath))
            return string.Empty;
        string name = prefabPath.Replace("(Clone)", string.Empty).Replace('\\', '/');
        name = name.Substring(name.LastIndexOf('/') + 1);
        int dot = name.LastIndexOf('.');
        return dot > 0 ? name.Substring(0, dot) : name;
    }

    /// <summary>
    /// Depth-first search of root and its descendants by name; null when absent.
    /// </summary>
    public static GameObject FindChild(GameObject root, string name)
    {
        if (root == null)
            return null;
        if (root.name == name)
            return root;
        Transform t = root.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject found = FindChild(t.GetChild(i).gameObject, name);
            if (found != null)
                return found;
        }
        return null;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null)
            return;
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
            SetLayer(t.GetChild(i).gameObject, layer);
    }

    /// <summary>
    /// Parses "x,y,z"; missing or bad parts are 0.
    /// </summary>
    public static Vector3 SplitVector3(string str)
    {
        Vector3 v = Vector3.zero;
        if (string.IsNullOrEmpty(str))
            return v;
        string[] parts = str.Split(',');
        for (int i = 0; i < parts.Length && i < 3; i++)
        {
            float f;
            if (float.TryParse(parts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f))
                v[i] = f;
        }
        return v;
    }
}
