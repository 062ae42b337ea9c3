/*
 * Each test builds its own helper instance or temp folder and checks one behaviour only through
 * its public results. The filter, clock, XML and event tests never touch the disk. The file tests
 * write into a new folder from TempDir, which has a GUID in its name so separate runs do not
 * collide.
 */
using System;
using System.IO;
using System.Xml;
using Framework.Time;
using LuaFramework;
using XmlUtility;
using Xunit;

// The plain helpers that other code and Lua call: word filter, server time, XML, global events, files.
public class HelperTests
{
    static string TempDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "helper-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void FilterStarsEachListedWordAndTryFilterRefusesTextWithOne()
    {
        var filter = new FilterHelper();
        // The list's trailing comma gives an empty word, which matches nothing.
        filter.Init("bad,\r\nworse,\t");
        // Each listed word is replaced by one star per letter, so 'bad' becomes three stars and
        // 'worse' five. The CR LF and tab around the listed words do not stop them from matching.
        Assert.Equal("*** or ***** but fine", filter.FilterString("bad or worse but fine"));
        Assert.True(filter.TryFilter("fine"));
        Assert.False(filter.TryFilter("not so bad"));
    }

    [Fact]
    public void ServerTimeGoesOnWithTheLocalClockSinceItWasRegistered()
    {
        Util.RegisterServerTime(1000);
        System.Threading.Thread.Sleep(50);
        // The clock is registered at 1000 and read 50 ms later, so it reads about 1000.05 and 1100
        // is about 99.95 seconds away. The range allows the sleep to overshoot by up to almost a
        // second.
        double left = Util.GetTotleSecondsFromeTime(1100);
        Assert.InRange(left, 99, 99.99);
    }

    [Fact]
    public void XmlReadsRequiredChildrenAndTypedAttributes()
    {
        // RequireChild finds server even though a comment node comes before it. CheckName returns
        // the root when the name matches, so the calls can be chained.
        XmlNode server = XmlUtilityLoader.LoadXml("<config><!-- a --><server port=\"8080\" secure=\"false\"/></config>")
            .DocumentElement.CheckName("config").RequireChild("server");
        // The typed readers convert the attribute strings to int and bool. A missing attribute
        // makes CheckAttribute return false but makes StringAttribute throw.
        Assert.Equal(8080, server.Int32Attribute("port"));
        Assert.False(server.BooleanAttribute("secure"));
        Assert.False(server.CheckAttribute("host"));
        Assert.Throws<XmlUtilityException>(() => server.StringAttribute("host"));
    }

    [Fact]
    public void XmlLoadFailuresComeAsXmlUtilityExceptionsKeepingTheCause()
    {
        var bad = Assert.Throws<XmlUtilityException>(() => XmlUtilityLoader.LoadXml("<config>"));
        Assert.IsType<XmlException>(bad.InnerException);
        var missing = Assert.Throws<XmlUtilityException>(() => XmlUtilityLoader.Load(Path.Combine(TempDir(), "none.xml")));
        Assert.IsAssignableFrom<IOException>(missing.InnerException);
    }

    [Fact]
    public void EventListenersWithAndWithoutDataAreKeptApartAndRemoved()
    {
        var events = new GlobalEventDispatcher();
        object got = null;
        GlobalEventDispatcher.CommonEvent onData = data => got = data;
        events.addEventListener(GlobalEvents.e_LoadScene, onData);

        // The listener was added as one that takes data, so a dispatch without data finds no
        // listener. The return value tells whether any listener was called.
        Assert.False(events.dispatchEvent(GlobalEvents.e_LoadScene));
        Assert.True(events.dispatchEvent(GlobalEvents.e_LoadScene, "map 900"));
        Assert.Equal("map 900", got);
        events.removeEventListener(GlobalEvents.e_LoadScene, onData);
        // After removal the dispatch returns false and got still holds the earlier value, so the
        // handler did not run.
        Assert.False(events.dispatchEvent(GlobalEvents.e_LoadScene, "again"));
        Assert.Equal("map 900", got);
    }

    [Fact]
    public void ClearingTheTempDirKeepsOnlyTheNamedFile()
    {
        string dir = TempDir();
        File.WriteAllText(Path.Combine(dir, "installer_2.exe"), "new");
        File.WriteAllText(Path.Combine(dir, "installer_1.exe"), "old");
        Directory.CreateDirectory(Path.Combine(dir, "installer_2.exe.d", "part"));

        // Only the exact name is kept. installer_2.exe.d starts with that name, yet it is removed
        // along with its subfolder.
        CFileSystem.ClearDirExceptForSubFileOrDir(dir, "installer_2.exe", false);

        Assert.Equal(new[] { Path.Combine(dir, "installer_2.exe") }, Directory.GetFileSystemEntries(dir));
    }

    [Fact]
    public void ReadFileTakesLenBytesFromPosAndNothingPastTheEnd()
    {
        string file = Path.Combine(TempDir(), "data.bin");
        File.WriteAllBytes(file, new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 });

        Assert.Equal(new byte[] { 3, 4, 5, 6 }, CFileSystem.ReadFile(file, new SDataIndex { Pos = 3, Len = 4 }));
        // From Pos 8 only bytes 8 and 9 remain, which is fewer than Len 4, so the read returns
        // null rather than a short array.
        Assert.Null(CFileSystem.ReadFile(file, new SDataIndex { Pos = 8, Len = 4 }));
    }
}
