using UnityEngine;

/// <summary>
/// Empty behaviour added to the update camera.
/// </summary>
public class UITick : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
