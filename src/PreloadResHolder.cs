/*
 * Component whose serialized List field holds references to Unity objects.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PreloadResHolder : MonoBehaviour
{
    public UnityEngine.Object[] List;
}
