using UnityEngine;

/// <summary>
/// Also runs in edit mode, so the inspector colours are written into RenderSettings every frame.
/// Any other value set there is overwritten.
/// </summary>
[ExecuteInEditMode]
public class AmbientLightColorAnimator: MonoBehaviour
{
    public Color ambientSkyColor;
    public Color ambientEquatorColor;
    public Color ambientGroundColor;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        RenderSettings.ambientSkyColor = ambientSkyColor;
        RenderSettings.ambientEquatorColor = ambientEquatorColor;
        RenderSettings.ambientGroundColor = ambientGroundColor;
	}
}
