// Stands in for the AVPro Video plug-in's MediaPlayer component (RenderHeads.Media.AVProVideo): VideoManager
// only adds it to its object; nothing is played.
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayer : MonoBehaviour
    {
    }
}
