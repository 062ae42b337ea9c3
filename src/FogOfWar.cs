using UnityEngine;

/// <summary>
/// Fog of war over the world map, on the map camera: the fog is lifted around the light position
/// (where the player is on the map) while the behaviour is enabled.
/// </summary>
public class FogOfWar : MonoBehaviour
{
    public Vector3 lightPos;

    public void SetLightPos(Vector3 pos)
    {
        lightPos = pos;
    }
}
