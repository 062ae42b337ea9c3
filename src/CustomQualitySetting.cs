/*
 * Static front over Unity's QualitySettings and related engine switches, so callers adjust
 * rendering quality through one class. Most properties read and write the matching QualitySettings
 * value directly. The helper methods also reach the main camera, the global shader LOD, the object
 * pool, the resource loader and animation events.
 */
using UnityEngine;


public static class CustomQualitySetting
{
    public static ShadowResolution shadowResolution
    {
        get { return QualitySettings.shadowResolution; }
        set { QualitySettings.shadowResolution = value; }
    }

    public static int pixelLightCount 
    {
        get { return QualitySettings.pixelLightCount; }
        set { QualitySettings.pixelLightCount = value; }
    }

    public static ShadowQuality shadows
    {
        get { return QualitySettings.shadows; }
        set { QualitySettings.shadows = value; }
    }

    public static ShadowProjection shadowProjection
    {
        get { return QualitySettings.shadowProjection; }
        set { QualitySettings.shadowProjection = value; }
    }

    public static int shadowCascades
    {
        get { return QualitySettings.shadowCascades; }
        set { QualitySettings.shadowCascades = value; }
    }

    public static float shadowDistance
    {
        get { return QualitySettings.shadowDistance; }
        set { QualitySettings.shadowDistance = value; }
    }

    public static float shadowNearPlaneOffset
    {
        get { return QualitySettings.shadowNearPlaneOffset; }
        set { QualitySettings.shadowNearPlaneOffset = value; }
    }

    public static float shadowCascade2Split
    {
        get { return QualitySettings.shadowCascade2Split; }
        set { QualitySettings.shadowCascade2Split = value; }
    }

    public static Vector3 shadowCascade4Split
    {
        get { return QualitySettings.shadowCascade4Split; }
        set { QualitySettings.shadowCascade4Split = value; }
    }

    public static int masterTextureLimit
    {
        get { return QualitySettings.masterTextureLimit; }
        set { QualitySettings.masterTextureLimit = value; }
    }

    public static AnisotropicFiltering anisotropicFiltering
    {
        get { return QualitySettings.anisotropicFiltering; }
        set { QualitySettings.anisotropicFiltering = value; }
    }

    public static float lodBias
    {
        get { return QualitySettings.lodBias; }
        set { QualitySettings.lodBias = value; }
    }

    public static bool softParticles
    {
        get { return QualitySettings.softParticles; }
        set { QualitySettings.softParticles = value; }
    }

    public static bool softVegetation
    {
        get { return QualitySettings.softVegetation; }
        set { QualitySettings.softVegetation = value; }
    }

    public static bool realtimeReflectionProbes
    {
        get { return QualitySettings.realtimeReflectionProbes; }
        set { QualitySettings.realtimeReflectionProbes = value; }
    }

    public static void SetQualityLevel(int lv)
    {
        QualitySettings.SetQualityLevel(lv);
    }
    /// <summary>
    /// When isApplyExpensiveChanges is true, costly changes such as anti-aliasing are applied at
    /// once.
    /// </summary>
    public static void SetQualityLevel(int lv, bool isApplyExpensiveChanges)
    {
        QualitySettings.SetQualityLevel(lv, isApplyExpensiveChanges);
    }

    public static void SetLayerCullDistances(float dis)
    {
        // Without a main camera nothing is changed.
        if(Camera.main == null)
        {
            return;
        }

        // One distance per layer: only layer 0 gets dis, and the other layers stay 0, which Unity
        // treats as the camera's far clip distance.
        float[] disArray = new float[32];

        disArray[0] = dis;

        Camera.main.layerCullDistances = disArray;
    }

    public static QualityLevel GetQuality()
    {
        // Level 0 or below maps to low, 1 to middle, and 2 or above to high.
        int quality = QualitySettings.GetQualityLevel();
        if (quality >= 2)
        {
            return QualityLevel.high;
        }
        else if (quality >= 1)
        {
            return QualityLevel.middle;
        }
        return QualityLevel.low;
    }

    public static void EnableShadow(bool enable)
    {
        // Either hard shadows only or no shadows; EnableHardShadow has the same effect.
        QualitySettings.shadows = enable ? ShadowQuality.HardOnly : ShadowQuality.Disable;
    }

    public static void SetPoolCacheSize(int max)
    {
        GameObjectPool.Instance.SetPoolSize(max);
    }

    public static void SetLoadingTaskCnt(int max)
    {
        ResourcesManager.Instance.SetMaxSyncLoadingCnt(max);
    }

    public static void SetMipmapLevel(int lv)
    {
        // 0 keeps full-size textures, and each step up halves them, e.g. 2 uses quarter size.
        QualitySettings.masterTextureLimit = lv;
    }

    public static void SetShaderLOD(int lod)
    {
        // Shaders and subshaders whose LOD is above this value are not used.
        Shader.globalMaximumLOD = lod;
    }

    public static void SetCombineTexSize(int size)
    {

    }

    public static void EnableHardShadow(bool enable)
    {
        QualitySettings.shadows = enable ? ShadowQuality.HardOnly : ShadowQuality.Disable;
    }

    public static void EnableAnimEvent(bool enable)
    {
        FenreVio.AnimEventStaticManager.enableAnimEvent = enable;
    }
}
