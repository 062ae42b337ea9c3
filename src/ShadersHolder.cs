/*
 * Component holding an inspector-assigned array of shader references on a GameObject.
 */
using UnityEngine;

public class ShadersHolder : MonoBehaviour
{
    public Shader[] List;
}
