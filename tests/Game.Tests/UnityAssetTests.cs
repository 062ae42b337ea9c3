/*
 * Checks that a prefab loaded through Resources from the test Data/Assets folder stays plain data:
 * loading it does not run its animator, and only a frame after Instantiate does the clone's
 * component set the ambient colors in RenderSettings. Each test resets the player host and points
 * it at that folder, with a temp folder for persistent data.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

// Resources of the engine stand-in (formats in README.md).
[Collection("Player loop")]
public class UnityAssetTests
{
    /// <summary>
    /// CallerFilePath is filled in at compile time with this source file's path, so Data resolves
    /// next to the test source whatever the working directory is.
    /// </summary>
    static string DataDir([CallerFilePath] string file = "") => Path.Combine(Path.GetDirectoryName(file), "Data");

    public UnityAssetTests()
    {
        PlayerHost.Reset();
        PlayerHost.Setup(Path.Combine(DataDir(), "Assets"), Path.Combine(Path.GetTempPath(), "unity-asset-tests"));
    }

    [Fact]
    public void PrefabFromResourcesStaysInertUntilInstantiated()
    {
        // A path with no resource returns null rather than throwing.
        Assert.Null(Resources.Load("Scene/Missing", typeof(GameObject)));
        var prefab = Resources.Load<GameObject>("Scene/AmbientLight");
        Assert.Equal(new Color(1, 0, 0, 1), prefab.GetComponent<AmbientLightColorAnimator>().ambientSkyColor);
        Transform sun = prefab.transform.Find("Sun");
        Assert.Equal(LightShadows.Hard, sun.GetComponent<Light>().shadows);
        Assert.Equal(new Vector3(0, 10, 0), sun.position);

        // A frame run with only the loaded prefab must leave this black color in place, which
        // shows that the prefab's animator does not run.
        RenderSettings.ambientSkyColor = Color.black;
        PlayerHost.RunFrame(0.02f);
        Assert.Equal(Color.black, RenderSettings.ambientSkyColor);

        var go = (GameObject)Object.Instantiate(prefab);
        PlayerHost.RunFrame(0.02f);
        Assert.Equal(new Color(1, 0, 0, 1), RenderSettings.ambientSkyColor);
        Assert.Equal(new Color(0, 0, 1, 1), RenderSettings.ambientGroundColor);
        // The clone has its own Sun transform, not the prefab's.
        Assert.NotSame(sun, go.transform.Find("Sun"));
    }
}
