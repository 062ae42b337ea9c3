using UnityEngine;

/// <summary>Host of the effect-preview scene that ECMAnimationEvent sets up on its light.</summary>
public class GfxEditorEntry : MonoBehaviour
{
}
