/*
 * Loads the animation-set table through AnimSetMgr over the test assets, converts it, and checks
 * the gfx and sfx entries parsed from two rows.
 */
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[Collection("Player loop")]
public class AnimSetMgrTests
{
    /// <summary>
    /// CallerFilePath is filled in at compile time with this source file's path, so Data is found
    /// beside the source whatever the working folder.
    /// </summary>
    static string DataDir([CallerFilePath] string file = "") => Path.Combine(Path.GetDirectoryName(file), "Data");

    [Fact]
    public void AnimSetMgrLoadsTheTableAndParsesEachDataString()
    {
        PlayerHost.Setup(Path.Combine(DataDir(), "Assets"), Path.Combine(Path.GetTempPath(), "timer-tests"));
        Assert.True(AnimSetMgr.Instance.Init());
        AnimSetMgr.Instance.Convet2StaticData();

        AnimSet hit = AnimSetMgr.Instance.anim_name_Dic["common_hit"];
        Assert.Equal("hit", hit.anim);
        GfxData gfx = Assert.Single(hit.gfx_list);
        Assert.Equal("gfx/hit", gfx.param.strFilePath);
        Assert.Equal("HH Spine", gfx.param.parentName);
        Assert.Equal(new Vector3(0, 1, 0), gfx.param.vPos);
        Assert.Equal(2, Assert.Single(hit.sfx_list).param.sound_type);
        Assert.Empty(AnimSetMgr.Instance.anim_name_Dic["idle_fx"].gfx_list);
    }
}
