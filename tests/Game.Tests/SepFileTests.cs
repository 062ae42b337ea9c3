/*
 * Writes and reads a file in the outer data folder through CGame's sep-file calls, after setting
 * up paths.
 */
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[Collection("Player loop")]
public class SepFileTests
{
    [Fact]
    public void SepFilesAreWrittenAndReadInTheOuterData()
    {
        PlayerHost.Setup(Path.Combine(Path.GetTempPath(), "sepfile-tests", "Assets"), Path.Combine(Path.GetTempPath(), "sepfile-tests", "persistent"));
        GameEngine.Instance.DataMgr.InitPaths();
        string outer = GameEngine.Instance.DataMgr.OuterDataFullPath;
        string file = Path.Combine(outer, "sepfile-test.txt");
        // Deleted first, so a missing file reads back as an empty result.
        File.Delete(file);
        Assert.Empty(CGame.Instance.LoadSepFile("sepfile-test.txt"));

        CGame.Instance.WriteSepFile("sepfile-test.txt", "first line, longer");
        // The second write replaces the first completely, with no tail of the longer text left,
        // and it reads back as UTF-8.
        CGame.Instance.WriteSepFile("sepfile-test.txt", "héllo");
        Assert.Equal("héllo", Encoding.UTF8.GetString(CGame.Instance.LoadSepFile("sepfile-test.txt")));
        File.Delete(file);
    }
}
