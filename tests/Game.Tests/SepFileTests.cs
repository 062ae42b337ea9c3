using System.IO;
using System.Text;
using Xunit;

public class SepFileTests
{
    [Fact]
    public void SepFilesAreWrittenAndReadInTheOuterData()
    {
        string outer = GameEngine.Instance.DataMgr.OuterDataFullPath;
        Directory.CreateDirectory(outer);
        string file = Path.Combine(outer, "sepfile-test.txt");
        File.Delete(file);
        Assert.Empty(CGame.Instance.LoadSepFile("sepfile-test.txt"));

        CGame.Instance.WriteSepFile("sepfile-test.txt", "first line, longer");
        CGame.Instance.WriteSepFile("sepfile-test.txt", "héllo");
        Assert.Equal("héllo", Encoding.UTF8.GetString(CGame.Instance.LoadSepFile("sepfile-test.txt")));
        File.Delete(file);
    }
}
