using System;
using System.IO;
using Library;

// Does a host's part for the pieces of Library that no program here calls. Run it from the
// install folder: mono LibraryExample.exe <example> [arguments]
class LibraryExample
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("Examples: initcache <folder>");
            return 1;
        }
        switch (args[0].ToLower())
        {
            case "initcache": return InitCacheExample(args[1]);
        }
        Console.WriteLine("Unknown example: " + args[0]);
        return 1;
    }

    // Loads two init files through one InitCache, whose parent names the folder, changes a
    // token in each, and saves both with one Flush.
    static int InitCacheExample(string folder)
    {
        Directory.CreateDirectory(folder);
        InitFile parent = new InitFile();
        try { parent.FileLoad(Path.Combine(Path.GetFullPath(folder), "Parent.Init")); }
        catch (FileNotFoundException) { }
        InitCache cache = new InitCache(parent);
        foreach (string name in new string[] { "First.Init", "Second.Init" })
        {
            InitFile f;
            try { f = cache.Load(name); }
            catch (FileNotFoundException)
            {
                // A file seen for the first time is made, then loaded through the cache.
                new InitFile { Parent = parent }.FileSave(name);
                f = cache.Load(name);
            }
            int runs = f.GetInt32("Runs") + 1;
            f.TokenSet("Runs", runs);
            f.TokenSet("LastRun", DateTime.Now);
            Console.WriteLine(name + ": Runs=" + runs);
        }
        cache.Flush();
        Console.WriteLine("Saved both in " + Path.GetFullPath(folder));
        return 0;
    }
}
