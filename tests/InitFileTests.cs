/*
 * Tests InitFile token storage and how relative file names resolve against a parent's file. They
 * also test that InitCache returns one instance per name and writes every cached file on Flush.
 * Each test works in its own new temporary folder.
 */
using System.IO;
using Library;
using Xunit;

public class InitFileTests
{
    static string NewFolder()
    {
        string f = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(f);
        return f;
    }

    [Fact]
    public void TokensSurviveSaveAndLoadBesideTheParentsFile()
    {
        string folder = NewFolder();
        InitFile parent = new InitFile();
        // The parent's own file does not exist yet (a first start): its folder still counts.
        Assert.Throws<FileNotFoundException>(() => parent.FileLoad(Path.Combine(folder, "FormMPDA.Init")));
        InitFile child = new InitFile();
        child.Parent = parent;
        child.TokenSet("TargetAge", 65);
        child.TokenSet("TargetAmount", 1234.5m);
        child.TokenSet("AutoTutorial", true);
        // A value that itself holds an equals sign must read back whole.
        child.TokenSet("Name", "Ann=Lee");
        child.FileSave("FormFindOutlay.Init");
        Assert.True(File.Exists(Path.Combine(folder, "FormFindOutlay.Init")));

        InitFile back = new InitFile();
        back.Parent = parent;
        back.FileLoad("FormFindOutlay.Init");
        Assert.Equal(65, back.GetInt32("TargetAge"));
        Assert.Equal(1234.5m, back.GetDecimal("TargetAmount"));
        Assert.True(back.GetBoolean("AutoTutorial"));
        Assert.Equal("Ann=Lee", back.GetString("Name"));
        // A missing token reads as an empty string, not null.
        Assert.Equal("", back.GetString("Missing"));
        back.TokenClear("AutoTutorial");
        Assert.False(back.Exists("AutoTutorial"));
    }

    [Fact]
    public void InitCacheLoadsANameOnceAndFlushSavesEveryFile()
    {
        string folder = NewFolder();
        File.WriteAllText(Path.Combine(folder, "A.Init"), "Runs=1\r\n");
        // B.Init has a comment line and LF-only line ends, and its Runs token must still load.
        File.WriteAllText(Path.Combine(folder, "B.Init"), "; comment\nRuns=5\n");
        InitFile parent = new InitFile();
        // Saving the parent fixes the folder against which the cache resolves relative names.
        parent.FileSave(Path.Combine(folder, "Parent.Init"));
        InitCache cache = new InitCache(parent);
        InitFile a = cache.Load("A.Init");
        // A second load of the same name returns the cached instance, so changes made through
        // either reference are shared.
        Assert.Same(a, cache.Load("A.Init"));
        InitFile b = cache.Load("B.Init");
        a.TokenSet("Runs", 2);
        b.TokenSet("Runs", 6);
        // Flush writes both changed files, as the fresh loads that follow confirm.
        cache.Flush();
        InitFile check = new InitFile();
        check.FileLoad(Path.Combine(folder, "A.Init"));
        Assert.Equal(2, check.GetInt32("Runs"));
        check.FileLoad(Path.Combine(folder, "B.Init"));
        Assert.Equal(6, check.GetInt32("Runs"));
        // A file not made yet loads empty beside its parent's, as a dialog's first open.
        Assert.False(cache.Load("None.Init").Exists("Runs"));
    }
}
