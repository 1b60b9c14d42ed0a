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
            Console.WriteLine("Examples: initcache <folder> | package <folder> <package> <restore folder>");
            return 1;
        }
        switch (args[0].ToLower())
        {
            case "initcache": return InitCacheExample(args[1]);
            case "package": return PackageExample(args[1], args[2], args[3]);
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

    // Makes a build package from a folder, reads and validates it, prints the update script
    // for a client that holds the files now in the restore folder, then restores the package
    // there.
    static int PackageExample(string folder, string package, string restore)
    {
        string sep = Path.DirectorySeparatorChar.ToString();
        folder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + sep;
        restore = Path.GetFullPath(restore).TrimEnd(Path.DirectorySeparatorChar) + sep;
        BuildPackage build = new BuildPackage();
        build.PackAuto(folder);
        build.PackBuild(package);
        Console.WriteLine("Built " + package + " from " + folder);

        BuildPackage valid = new BuildPackage();
        valid.PackValid(package);
        foreach (BuildFile f in valid.Registry.Files)
            Console.WriteLine((f.Change ? "changed " : "        ") + f.GetText());

        Directory.CreateDirectory(restore);
        System.Collections.ArrayList client = new System.Collections.ArrayList();
        foreach (string name in Directory.GetFiles(restore, "*", SearchOption.AllDirectories))
        {
            byte[] data = File.ReadAllBytes(name);
            CRC32 crc = new CRC32();
            crc.Start();
            crc.DoData(data, data.Length);
            crc.Stop();
            client.Add(new BuildData { Name = name.Substring(restore.Length), Size = data.Length, CRC = crc.CRC });
        }
        Console.WriteLine("Script for the " + client.Count + " files in " + restore + ":");
        Console.Write(new BuildPackage().GetScript(package, client));

        valid.Registry.Restore(restore, package);
        Console.WriteLine("Restored into " + restore);
        return 0;
    }
}
