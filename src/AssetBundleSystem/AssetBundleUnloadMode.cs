/*
 * Declares two asset bundle unload modes, named Normal and Early.
 */
namespace AssetBundleSystem
{
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public enum AssetBundleUnloadMode
    {
        Normal,
        Early
    }
}
