/*
 * Builds package files as uncompressed zip archives in a temp folder and checks how AFileWrapper
 * opens and reads them. PackFolders, made per test, creates an outer base folder and an inner
 * backup folder, each with a package subfolder. It closes any open packages and points
 * AFileWrapper at those folders, and on Dispose it closes packages again before deleting them.
 * Tests build packs from Data/packs with MakePack and open them with Open. They then read files
 * through AFileImage or ask for a file's byte offset within its pack.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

/// <summary>Outer (base) and inner (backup) data folders in a temp folder, packs made from Data/packs.</summary>
public sealed class PackFolders : IDisposable
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "packs-" + Guid.NewGuid().ToString("N"));
    public string Outer { get { return Path.Combine(Root, "outer"); } }
    public string Inner { get { return Path.Combine(Root, "inner"); } }

    /// <summary>
    /// Source folders for the packs sit next to this file, whose path CallerFilePath supplies at
    /// compile time.
    /// </summary>
    public static string Data([CallerFilePath] string file = "")
    {
        return Path.Combine(Path.GetDirectoryName(file), "Data", "packs");
    }

    public PackFolders()
    {
        Directory.CreateDirectory(Path.Combine(Outer, "package"));
        Directory.CreateDirectory(Path.Combine(Inner, "package"));
        // Closing all packages before the base folders change keeps packs opened by an earlier
        // test out of the search.
        AFileWrapper.exp_af_CloseAllFilePackages();
        AFileWrapper.exp_af_SetBaseDir(Outer);
        AFileWrapper.exp_af_SetBackupBaseDir(Inner);
    }

    /// <summary>Zips a folder with stored entries into dataDir/package/name.pck, as the build does.</summary>
    public string MakePack(string dataDir, string name, string from = null)
    {
        string pck = Path.Combine(dataDir, "package", name + ".pck");
        // NoCompression stores each file's bytes unchanged, so an offset into the .pck points
        // straight at them. Passing false leaves the source folder's own name out of the entry
        // paths, so entries start at the pack's top level.
        ZipFile.CreateFromDirectory(from ?? Path.Combine(Data(), name), pck, CompressionLevel.NoCompression, false);
        return pck;
    }

    /// <summary>Opens a pack as CGame.InitAFilePacks does.</summary>
    public static bool Open(string name, bool backup)
    {
        // The pack path is relative to the data folder in use, and the indicator is the bare pack
        // name.
        AString pck = new AString("package/" + name + ".pck", true);
        AString indicator = new AString(name, true);
        return backup ? AFileWrapper.exp_af_OpenBackupFilePackage(pck.AnsiStr, pck.Length, indicator.AnsiStr, indicator.Length)
                      : AFileWrapper.exp_af_OpenFilePackage(pck.AnsiStr, pck.Length, indicator.AnsiStr, indicator.Length);
    }

    public void Dispose()
    {
        AFileWrapper.exp_af_CloseAllFilePackages();
        Directory.Delete(Root, true);
    }
}

[Collection("AFileWrapper")]
public class PackTests
{
    /// <summary>
    /// Opens a file through the package system, decodes all of its bytes as UTF-8 and closes the
    /// image.
    /// </summary>
    static string ReadText(string path)
    {
        AFileImage image = new AFileImage();
        Assert.True(image.Open(new AString(path, true), false));
        string text = Encoding.UTF8.GetString(image.GetBuffer());
        image.Close();
        return text;
    }

    [Fact]
    public void StartOpensPacksFromInnerDataAndReadsAConfig()
    {
        using (PackFolders f = new PackFolders())
        {
            // configs.pck exists only in the inner folder, yet the normal open succeeds as well,
            // so it finds the pack in the inner folder. gfx has no pack, so opening it fails.
            f.MakePack(f.Inner, "configs");
            Assert.True(PackFolders.Open("configs", false));
            Assert.True(PackFolders.Open("configs", true));
            Assert.False(PackFolders.Open("gfx", false));

            string expected = File.ReadAllText(Path.Combine(PackFolders.Data(), "configs", "ExpansionPackData.xml"));
            // Files are looked up as Configs/... with the pack's name as the leading folder, even
            // though the name differs in case here.
            Assert.Equal(expected, ReadText("Configs/ExpansionPackData.xml"));
            Assert.False(AFileWrapper.exp_af_IsFileExist("Configs/none.xml"));
        }
    }

    [Fact]
    public void OffsetPointsAtTheStoredBytesAndTellsWhichFolderHoldsThePack()
    {
        using (PackFolders f = new PackFolders())
        {
            string inner = f.MakePack(f.Inner, "datapool");
            // A second datapool pack holding only a changed version.dpc goes into the outer
            // folder, so the two packs contain different files.
            string patched = Path.Combine(f.Root, "patched");
            Directory.CreateDirectory(patched);
            File.WriteAllText(Path.Combine(patched, "version.dpc"), "{ \"version\": { \"major\": 2 } }");
            string outer = f.MakePack(f.Outer, "datapool", patched);
            Assert.True(PackFolders.Open("datapool", false));
            Assert.True(PackFolders.Open("datapool", true));

            int isInner;
            // The path uses a backslash. version.dpc is found in the outer pack, so isInner is 0,
            // and the offset points at the 29 stored bytes of its JSON text in the outer .pck.
            int offset = AFileWrapper.exp_af_GetFileOffset("DataPool\\version.dpc", null, 0, out isInner);
            Assert.Equal(0, isInner);
            byte[] bytes = File.ReadAllBytes(outer);
            Assert.Equal("{ \"version\": { \"major\": 2 } }", Encoding.UTF8.GetString(bytes, offset, 29));

            byte[] expected = File.ReadAllBytes(Path.Combine(PackFolders.Data(), "datapool", "Lua", "item+base.lua"));
            // item+base.lua is only in the inner pack, so the lookup falls through to that pack
            // and isInner is 1.
            offset = AFileWrapper.exp_af_GetFileOffset("DataPool/Lua/item+base.lua", null, 0, out isInner);
            Assert.Equal(1, isInner);
            Assert.Equal(expected, new ArraySegment<byte>(File.ReadAllBytes(inner), offset, expected.Length).ToArray());

            Assert.Equal(-1, AFileWrapper.exp_af_GetFileOffset("DataPool/none.dpc", null, 0, out isInner));
        }
    }

    [Fact]
    public void ACompressedPackDoesNotOpen()
    {
        using (PackFolders f = new PackFolders())
        {
            // CreateFromDirectory compresses entries by default, and a pack built that way is
            // refused when opened.
            ZipFile.CreateFromDirectory(Path.Combine(PackFolders.Data(), "configs"), Path.Combine(f.Inner, "package", "configs.pck"));
            Assert.False(PackFolders.Open("configs", false));
        }
    }

    [Fact]
    public void ALooseFileOfTheOuterDataIsReadWhenNoPackHoldsIt()
    {
        using (PackFolders f = new PackFolders())
        {
            // No pack is open, so both calls reach the loose file at Outer/Configs/loose.txt.
            Directory.CreateDirectory(Path.Combine(f.Outer, "Configs"));
            File.WriteAllText(Path.Combine(f.Outer, "Configs", "loose.txt"), "loose");
            Assert.True(AFileWrapper.exp_af_IsFileExist("Configs/loose.txt"));
            Assert.Equal("loose", ReadText("Configs/loose.txt"));
        }
    }
}
