using UnityEngine;

/// <summary>
/// On an effect prefab: the parts shown only from a given effect quality level up. ApplyFx shows
/// part i when the level is at least m_minLevels[i] (a missing entry means level 0).
/// </summary>
public class FxSetting : MonoBehaviour
{
    public GameObject[] m_parts = new GameObject[0];
    public int[] m_minLevels = new int[0];

    public void ApplyFx(int level)
    {
        for (int i = 0; i < m_parts.Length; i++)
        {
            if (m_parts[i] != null)
                m_parts[i].SetActive(level >= (i < m_minLevels.Length ? m_minLevels[i] : 0));
        }
    }
}
