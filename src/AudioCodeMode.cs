/*
 * Lists nine named modes, MR475 through MRDTX, so MODE_COUNT equals 9.
 */
using UnityEngine;

    public enum AudioCodeMode
    {
        MR475,
        MR515,
        MR59,
        MR67,
        MR74,
        MR795,
        MR102,
        MR122,
        MRDTX,
        MODE_COUNT
    }
