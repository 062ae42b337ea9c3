/*
 * Checks that CustomQualitySetting pushes the level, shadow setting and per-layer cull distance
 * into the engine and the main camera. The engine settings are put back in the finally block, so
 * later tests in the collection start from level 5 with all shadows.
 */
using UnityEngine;
using Xunit;

// CustomQualitySetting: the quality level, shadows and cull distance that Lua sets.
[Collection("Player loop")]
public class QualityTests
{
    public QualityTests() => PlayerHost.Reset();

    [Fact]
    public void QualityLevelShadowsAndCullDistanceApply()
    {
        try
        {
            var cam = new GameObject("Main Camera");
            // The tag lets Camera.main find this camera, which SetLayerCullDistances acts on.
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();

            CustomQualitySetting.SetQualityLevel(1);
            CustomQualitySetting.EnableShadow(true);
            CustomQualitySetting.SetLayerCullDistances(50f);

            // Level 1 reads back as QualityLevel.middle.
            Assert.Equal(QualityLevel.middle, CustomQualitySetting.GetQuality());
            Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
            Assert.Equal(50f, Camera.main.layerCullDistances[0]);
            // Only layer 0 gets the distance; layer 1 keeps 0.
            Assert.Equal(0f, Camera.main.layerCullDistances[1]);
        }
        finally
        {
            QualitySettings.SetQualityLevel(5);
            QualitySettings.shadows = ShadowQuality.All;
        }
    }
}
