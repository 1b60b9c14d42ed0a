/*
 * Checks the package code end to end: CRC32 and CompLZW on their own, then folders packed with
 * PackAuto and PackBuild, read back with PackRead and Restore, rechecked with PackValid, and
 * turned into update scripts with GetScript. Each test works in its own new temporary folders and
 * builds its source tree with MakeSource. Any script text must be set between PackAuto and
 * PackBuild to be stored in the package.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using Library;
using Xunit;

public class BuildPackageTests
{
    static string NewFolder()
    {
        // GetRandomFileName gives each test a fresh folder. The trailing separator lets callers
        // append a file name directly, as in src + "Readme.txt".
        string f = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(f);
        return f;
    }

    // A folder with text that LZW shrinks, random bytes that it does not, an empty file, two
    // files of the same content and a subfolder.
    static string MakeSource()
    {
        string src = NewFolder();
        Directory.CreateDirectory(src + "Help");
        // The sentence is 35 characters, so each text file is 14000 bytes. Readme.txt and
        // Help/Copy.txt share this content, so the package stores it once.
        string text = string.Concat(Enumerable.Repeat("Flexible premium deferred annuity. ", 400));
        File.WriteAllText(src + "Readme.txt", text);
        File.WriteAllText(src + "Help" + Path.DirectorySeparatorChar + "Copy.txt", text);
        byte[] noise = new byte[5000];
        // The fixed seed makes the noise bytes, and therefore the package, the same on every run.
        new Random(7).NextBytes(noise);
        File.WriteAllBytes(src + "Help" + Path.DirectorySeparatorChar + "Noise.bin", noise);
        File.WriteAllBytes(src + "Empty.dat", new byte[0]);
        return src;
    }

    static long Crc(byte[] data)
    {
        CRC32 c = new CRC32();
        c.Start();
        c.DoData(data, data.Length);
        c.Stop();
        return c.CRC;
    }

    [Fact]
    public void Crc32IsTheStandardOne()
    {
        // 0xCBF43926 is the standard CRC-32 check value for the ASCII digits 1 to 9, so a match
        // shows the polynomial, the start value and the final inversion are all right.
        Assert.Equal(0xCBF43926L, Crc(Encoding.ASCII.GetBytes("123456789")));
    }

    [Fact]
    public void LzwOutUndoesLzwIn()
    {
        Random r = new Random(3);
        // Long enough to fill the code table, with runs that give the code not yet known.
        byte[] mixed = new byte[400000];
        // In each 7000-byte block, the first 3500 bytes use only the values 0 to 3 and compress
        // well; the rest are random.
        for (int i = 0; i < mixed.Length; i++) mixed[i] = (byte)(i % 7000 < 3500 ? r.Next(4) : r.Next(256));
        // Three inputs are tried: an empty array, a long run of one byte ending in another, and
        // the mixed block.
        foreach (byte[] data in new[] { new byte[0], Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaab"), mixed })
            Assert.Equal(data, CompLZW.CompOut(CompLZW.CompIn(data)));
        byte[] text = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("TOBEORNOTTOBEORTOBEORNOT", 50)));
        // The 24-byte phrase repeated 50 times gives 1200 bytes, which must shrink to under 300.
        Assert.True(CompLZW.CompIn(text).Length < text.Length / 4);
    }

    [Fact]
    public void PackageMadeFromAFolderRestoresEveryFileByteForByte()
    {
        string src = MakeSource();
        string package = NewFolder() + "Build.NETRes";
        BuildPackage build = new BuildPackage();
        build.PackAuto(src);
        build.PackBuild(package);
        // one entry per distinct content, and the index
        Assert.Equal(4, new ResFile().GetDir(package).Directory.Count);

        string dest = NewFolder();
        BuildPackage read = new BuildPackage();
        read.PackRead(package);
        // The registry still lists all four files, the duplicate and the empty one included,
        // though only three contents are stored.
        Assert.Equal(4, read.Registry.Files.Count);
        read.Registry.Restore(dest, package);
        // Every source file, the one in Help included, is compared by its path relative to the
        // source folder.
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            Assert.Equal(File.ReadAllBytes(f), File.ReadAllBytes(dest + f.Substring(src.Length)));
    }

    [Fact]
    public void PackValidKeepsTheScriptAndMarksChangedFiles()
    {
        string src = MakeSource();
        string package = NewFolder() + "Build.NETRes";
        BuildPackage build = new BuildPackage();
        build.PackAuto(src);
        build.Registry.Script.Text = "DataExtract \"A&B.Init\" \"<Data>.NETRes\"\r\n";
        build.PackBuild(package);

        // Only Readme.txt changes after the build, so exactly one file should be marked as
        // changed.
        File.AppendAllText(src + "Readme.txt", "more");
        BuildPackage valid = new BuildPackage();
        valid.PackValid(package);
        // The quotes, the ampersand and the angle brackets in the script must come back from the
        // package unchanged.
        Assert.Equal("DataExtract \"A&B.Init\" \"<Data>.NETRes\"\r\n", valid.Registry.Script.Text);
        // The file is looked up by its upper-case name.
        BuildFile readme = (BuildFile)valid.Registry.Files[valid.Registry.FindFile("README.TXT")];
        Assert.True(readme.Change);
        Assert.Equal(1, valid.Registry.Files.Cast<BuildFile>().Count(f => f.Change));
    }

    [Fact]
    public void ScriptUpdatesNewAndChangedFilesThenRunsTheRegistryScript()
    {
        string src = MakeSource();
        string package = NewFolder() + "Build.NETRes";
        BuildPackage build = new BuildPackage();
        build.PackAuto(src);
        build.Registry.Script.Text = "FileDelete \"Old.dll\"\r\n";
        build.PackBuild(package);

        // The client has Readme.txt as built, Empty.dat changed, and no Help folder.
        string sep = Path.DirectorySeparatorChar.ToString();
        ArrayList client = new ArrayList();
        // The lower-case name with the built CRC counts as the same file, so Readme.txt gets no
        // line.
        client.Add(new BuildData { Name = "readme.txt", CRC = Crc(File.ReadAllBytes(src + "Readme.txt")) });
        client.Add(new BuildData { Name = "Empty.dat", CRC = 5 });
        string[] lines = new BuildPackage().GetScript(package, client).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        // The script holds update lines for Empty.dat, Help/Copy.txt and Help/Noise.bin, followed
        // by the registry script.
        Assert.Equal(4, lines.Length);
        Assert.Contains(lines, l => l.StartsWith("FileUpdate \"Empty.dat\" \"00000000\" '") && l.EndsWith("' 0 0"));
        // The expected name doubles a backslash separator, as the quoted script form requires.
        Assert.Contains(lines, l => l.StartsWith("FileUpdate \"Help" + sep.Replace("\\", "\\\\") + "Noise.bin\""));
        Assert.Equal("FileDelete \"Old.dll\"", lines[3]);

        // An override folder's file replaces the registry's, tagged "Override".
        string over = NewFolder();
        File.WriteAllText(over + "Empty.dat", "override");
        lines = new BuildPackage().GetScript(package, client, over).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(4, lines.Length);
        // "override" is 8 bytes, so the line ends with size 8 and the CRC of those bytes.
        Assert.Contains(lines, l => l.StartsWith("FileUpdate \"Empty.dat\" \"Override\" '") && l.EndsWith("' 8 " + Crc(Encoding.ASCII.GetBytes("override"))));
        Assert.DoesNotContain(lines, l => l.Contains("\"00000000\""));
    }
}
