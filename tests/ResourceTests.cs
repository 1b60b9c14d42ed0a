/*
 * Builds a resource container in a new temporary folder and reads an entry back through ResLoad.
 * It checks that entry names match regardless of letter case and that the stored file's write time
 * comes back as Date. It also checks that a missing entry or container throws.
 */
using System;
using System.IO;
using System.Linq;
using Library;
using Xunit;

public class ResourceTests
{
    static string NewFolder()
    {
        string f = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(f);
        return f;
    }

    [Fact]
    public void ContainerEntriesReadInAnyLetterCaseAndMissingOnesThrow()
    {
        string folder = NewFolder();
        File.WriteAllText(folder + "Initialize.Init", "ModeModule=0\r\n");
        // The write time is fixed so that the Date read back can be compared exactly.
        File.SetLastWriteTime(folder + "Initialize.Init", new DateTime(2020, 5, 6, 7, 8, 10));
        string res = folder + "FormMPDA.NETRes";
        ResFile rf = new ResFile();
        rf.Make(res);
        rf.Insert(res, new string[] { folder + "Initialize.Init" }, ResCompress.Off);
        // Inserting a file of the same name again replaces the entry.
        rf.Insert(res, new string[] { folder + "Initialize.Init" }, ResCompress.Off);
        Assert.Equal(new[] { "Initialize.Init" }, rf.GetDir(res).Directory.Cast<ResFileDirEntry>().Select(e => e.Name));

        ResLoad rl = new ResLoad();
        // The "container|entry" form names an entry inside a container file, and the upper-case
        // name still finds "Initialize.Init".
        Assert.Equal("ModeModule=0\r\n", rl.LoadString(res + "|INITIALIZE.INIT"));
        Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 10), rl.Date);
        rl.Extract(res + "|initialize.init", folder + "Out.Init");
        Assert.Equal("ModeModule=0\r\n", File.ReadAllText(folder + "Out.Init"));
        // The container exists but has no such entry.
        Assert.Throws<Exception>(() => rl.LoadString(res + "|StateList.Init"));
        Assert.Throws<Exception>(() => rl.LoadByte(folder + "Missing.NETRes|Initialize.Init"));
    }
}
