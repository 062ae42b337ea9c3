/*
 * Each test builds the datapool pack in fresh folders, opens it and starts the Lua client. It then
 * reads tables through DataPoolMgr's C# lookups or from Lua snippets. Where a test needs a changed
 * or missing pack, it rebuilds packs or closes them all with exp_af_CloseAllFilePackages. Dispose
 * releases both singletons and deletes the folders.
 */
using System;
using System.IO;
using LuaInterface;
using Xunit;

/// <summary>The data pool tables of Data/packs/datapool, in a pack of the inner data, read through DataPoolMgr.</summary>
[Collection("AFileWrapper")]
public class DataPoolTests : IDisposable
{
    /// <summary>
    /// xUnit constructs the class once per test, so every test gets its own folders.
    /// </summary>
    readonly PackFolders f = new PackFolders();

    public DataPoolTests()
    {
        f.MakePack(f.Inner, "datapool");
        Assert.True(PackFolders.Open("datapool", false));
        DataPoolMgr.Instance.isReadDPC = false;
        // The test's own entry script, loose in the inner data's Lua root.
        Directory.CreateDirectory(Path.Combine(f.Inner, "lua"));
        File.WriteAllText(Path.Combine(f.Inner, "lua", "Main.lua"), "function Main() end");
        Assert.True(LuaClient.Instance.Init());
    }

    public void Dispose()
    {
        // Both singletons outlive this instance; releasing them lets the next test's Init start
        // over, and the folders are deleted last.
        LuaClient.Instance.Release();
        DataPoolMgr.Instance.Release();
        f.Dispose();
    }

    /// <summary>
    /// The snippet must define a global f, which is called with args. The first result is cast to
    /// string, so a snippet must return a Lua string, or the cast throws; that is why the snippets
    /// join their values with ..
    /// </summary>
    static string Lua(string function, params object[] args)
    {
        LuaState lua = LuaClient.Instance.Lua;
        lua.DoString(function);
        return (string)lua.GetFunction("f").LazyCall(args)[0];
    }

    [Fact]
    public void InitLoadsTheTablesThatFindByKeyAndGetDataStrRead()
    {
        Assert.True(DataPoolMgr.Instance.Init());
        Assert.Equal("Oak Shield", DataPoolMgr.FindByKey(DataPoolMgr.EDataPoolStore.Element, "items", 102).MemberOf("name").ToString());
        // An unknown key gives a result that is not valid rather than null, while the same table
        // asked of the Server store gives null.
        Assert.False(DataPoolMgr.FindByKey(DataPoolMgr.EDataPoolStore.Element, "items", 103).IsValid());
        Assert.Null(DataPoolMgr.FindByKey(DataPoolMgr.EDataPoolStore.Server, "items", 102));

        // Until EnableLuaTbls has run, GetDataStr gives "".
        Assert.Equal(string.Empty, DataPoolMgr.GetDataStr(DataPoolMgr.EDataPoolStore.GameUI, "strings", 2, "text"));
        DataPoolMgr.EnableLuaTbls(false);
        Assert.Equal("Cancel", DataPoolMgr.GetDataStr(DataPoolMgr.EDataPoolStore.GameUI, "strings", 2, "text"));
        Assert.Equal("12.5", DataPoolMgr.GetDataStr(DataPoolMgr.EDataPoolStore.Element, "items", 101, "price"));
        Assert.Equal(string.Empty, DataPoolMgr.GetDataStr(DataPoolMgr.EDataPoolStore.Element, "items", 101, "none"));
    }

    [Fact]
    public void SetKeyOfArrayChangesTheMemberThatFindByKeyMatches()
    {
        Assert.True(DataPoolMgr.Instance.Init());
        Assert.False(DataPoolMgr.FindByKey(DataPoolMgr.EDataPoolStore.Element, "skills", 7).IsValid());
        // Once this is set, the test expects FindByKey on skills to match 7 against sid.
        DataPoolMgr.SetKeyOfArray(DataPoolMgr.EDataPoolStore.Element, "skills", "SKILL", "sid");
        Assert.Equal("Slash", DataPoolMgr.FindByKey(DataPoolMgr.EDataPoolStore.Element, "skills", 7).MemberOf("name").ToString());
    }

    [Fact]
    public void InitFailsWhenATableIsMissing()
    {
        File.Delete(Path.Combine(f.Inner, "package", "datapool.pck"));
        string dir = Path.Combine(f.Root, "partial");
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(PackFolders.Data(), "datapool", "version.dpc"), Path.Combine(dir, "version.dpc"));
        // The new pack holds only version.dpc; closing every open package makes the next Open read
        // it rather than the deleted one.
        f.MakePack(f.Inner, "datapool", dir);
        AFileWrapper.exp_af_CloseAllFilePackages();
        Assert.True(PackFolders.Open("datapool", false));

        Assert.False(DataPoolMgr.Instance.Init());
    }

    [Fact]
    public void WithNoPackThePoolsAndTheirLuaTablesAreReadLooseWhateverTheCaseOfTheirPaths()
    {
        // With no package open, the files are copied loose under inner/datapool, and 'item',
        // 'base' still reaches Lua/item+base.lua.
        AFileWrapper.exp_af_CloseAllFilePackages();
        string from = Path.Combine(PackFolders.Data(), "datapool");
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(f.Inner, "datapool", Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }

        Assert.True(DataPoolMgr.Instance.Init());
        Assert.Equal("Oak Shield", Lua("function f() return loadstring(sys.LoadLuaTbl('item', 'base'))()[102].name end"));
    }

    [Fact]
    public void GetQueryTableGivesATableToLuaWithStructsArraysAndValues()
    {
        Assert.True(DataPoolMgr.Instance.Init());
        LuaTable config = DataPoolMgr.GetQueryTable(DataPoolMgr.EDataPoolStore.Element, "config");
        Assert.Equal("60 1.5 3 40", Lua("function f(t) return t.maxLevel .. ' ' .. t.expRate .. ' ' .. #t.levels .. ' ' .. t.levels[3] end", config));

        LuaTable items = DataPoolMgr.GetQueryTable(DataPoolMgr.EDataPoolStore.Element, "items");
        // Rows come back as a 1-based sequence, not keyed by id. The table has ids 101 and 102,
        // and 102 is Oak Shield, so t[1], Iron Sword, is row 101. An empty tags array gives length
        // 0.
        Assert.Equal("2 Iron Sword -3 metal 3 0", Lua("function f(t) return #t .. ' ' .. t[1].name .. ' ' .. t[1].bonus .. ' ' .. t[1].tags[2] .. ' ' .. t[1].size.h .. ' ' .. #t[2].tags end", items));

        Assert.Null(DataPoolMgr.GetQueryTable(DataPoolMgr.EDataPoolStore.Element, "none"));
    }

    [Fact]
    public void ReloadDpcReadsThePoolAgainAndTellsLua()
    {
        Assert.True(DataPoolMgr.Instance.Init());
        // This defines the callback that ReloadDPC is expected to call; it stores its argument in
        // the global reloaded.
        LuaClient.Instance.Lua.DoString("reloaded = nil function API_ReloadDatapoolFinished(tab) reloaded = tab end");

        string dir = Path.Combine(f.Root, "patched");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "gameui_eng.dpc"), "{ \"strings\": [ { \"id\": 2, \"text\": \"Abort\" } ] }");
        // The patched file goes into a pack in the outer folder; after reopening, its text is
        // expected to win over the inner pack's.
        f.MakePack(f.Outer, "datapool", dir);
        AFileWrapper.exp_af_CloseAllFilePackages();
        Assert.True(PackFolders.Open("datapool", false));

        DataPoolMgr.Instance.ReloadDPC("ui", "gameui_eng");
        DataPoolMgr.EnableLuaTbls(false);
        Assert.Equal("Abort", DataPoolMgr.GetDataStr(DataPoolMgr.EDataPoolStore.GameUI, "strings", 2, "text"));
        Assert.Equal("ui", Lua("function f() return reloaded end"));
    }

    [Fact]
    public void LuaLoadsADataPoolLuaTableWholeOrInChunks()
    {
        Assert.Equal("Oak Shield", Lua("function f() return loadstring(sys.LoadLuaTbl('item', 'base'))()[102].name end"));
        Assert.Equal("", Lua("function f() return sys.LoadLuaTbl('item', 'none') end"));

        string text = File.ReadAllText(Path.Combine(PackFolders.Data(), "datapool", "Lua", "item+base.lua"));
        // Worked example: a 95-character file in chunks of 40 gives (95 + 39) / 40 = 3 parts, of
        // 40, 40 and 15 characters, which join back into the whole file.
        Assert.Equal(((text.Length + 39) / 40) + " " + text, Lua("function f() local parts = { sys.LoadLuaTblEx('item', 'base', 40) } return #parts .. ' ' .. table.concat(parts) end"));
        // One byte a chunk gives more values than Lua's stack holds at first.
        Assert.Equal(text.Length + " " + text, Lua("function f() local parts = { sys.LoadLuaTblEx('item', 'base', 1) } return #parts .. ' ' .. table.concat(parts) end"));
    }
}
