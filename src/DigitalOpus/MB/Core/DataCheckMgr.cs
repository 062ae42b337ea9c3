/*
 * Declares two progress-report delegates that take a message and a float progress, one returning
 * void and one returning bool. It also declares the option enums used for mesh combining: lightmap
 * UV handling, log verbosity, output targets, texture packing algorithms, validation depth, source
 * object filtering and renderer type.
 */
namespace DigitalOpus.MB.Core
{
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public delegate void ProgressUpdateDelegate(string msg, float progress);

    public delegate bool ProgressUpdateCancelableDelegate(string msg, float progress);

    public enum MB2_LightmapOptions
    {
        preserve_current_lightmapping = 0,
        ignore_UV2 = 1,
        copy_UV2_unchanged = 2,
        generate_new_UV2_layout = 3,
        copy_UV2_unchanged_to_separate_rects = 4
    }

    public enum MB2_LogLevel
    {
        /// <summary>
        /// Levels rise from none at 0 to trace at 5, one step per level.
        /// </summary>
        none = 0,
        error = 1,
        warn = 2,
        info = 3,
        debug = 4,
        trace = 5
    }

    public enum MB2_OutputOptions
    {
        bakeIntoSceneObject = 0,
        bakeMeshAssetsInPlace = 1,
        bakeIntoPrefab = 2
    }

    public enum MB2_PackingAlgorithmEnum
    {
        UnitysPackTextures = 0,
        MeshBakerTexturePacker = 1,
        MeshBakerTexturePacker_Fast = 2,
        MeshBakerTexturePacker_Horizontal = 3,
        MeshBakerTexturePacker_Vertical = 4
    }

    public enum MB2_ValidationLevel
    {
        none = 0,
        quick = 1,
        robust = 2
    }

    public enum MB_ObjsToCombineTypes
    {
        prefabOnly = 0,
        sceneObjOnly = 1,
        dontCare = 2
    }

    /// <summary>
    /// These values differ from MB2_OutputOptions: bakeIntoPrefab is 0 here but 2 there, and
    /// bakeIntoSceneObject is 3 here but 0 there. Converting between the two enums by integer value
    /// therefore changes the meaning.
    /// </summary>
    public enum MB_OutputOptions
    {
        bakeIntoPrefab = 0,
        bakeMeshsInPlace = 1,
        bakeTextureAtlasesOnly = 2,
        bakeIntoSceneObject = 3
    }

    public enum MB_RenderType
    {
        meshRenderer = 0,
        skinnedMeshRenderer = 1
    }
}
