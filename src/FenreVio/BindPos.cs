/*
 * Enumerates binding slots, with none set to -1.
 */
using UnityEngine;

namespace FenreVio
{
    internal enum BindPos
    {
        none = -1,
        eRightWeapon = 0,
        eLeftWeapon = 1,
        eBackPack = 2,
        /// <summary>
        /// Becomes 3, counting the zero-based slots but not none.
        /// </summary>
        count
    }
}
