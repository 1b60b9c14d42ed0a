using System;
using System.IO;
using System.Windows.Forms;
using Library;

// Does a host's part for the pieces of Library that no program here calls. Run it from the
// install folder: mono LibraryExample.exe <example> [arguments]
class LibraryExample
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("Examples: initcache <folder> | proxy | popup | service <url> <timeout ms>");
            return 1;
        }
        switch (args[0].ToLower())
        {
            case "initcache": return InitCacheExample(args[1]);
            case "proxy": return ProxyExample();
            case "popup": return PopupExample();
            case "service": return ServiceExample(args[1], int.Parse(args[2]));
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

    // The user's proxy settings dialog; on OK the settings are written to the registry and
    // read back from it.
    static int ProxyExample()
    {
        ProxySetup setup = new ProxySetup();
        if (setup.FormUser(null, 1.0f) != DialogResult.OK)
        {
            Console.WriteLine("Cancelled");
            return 1;
        }
        setup.ParamUser.Write();
        ProxyParamUser p = new ProxyParamUser();
        p.Read();
        Console.WriteLine("Read back: UseProxy=" + p.UseProxy + " Host=" + p.ProxyHost + " Port=" + p.ProxyPort +
            " UseCredential=" + p.UseCredential + " User=" + p.CredUser + " UseDomain=" + p.UseDomain + " Domain=" + p.DomainName);
        return 0;
    }

    // The popup-window setting dialog.
    static int PopupExample()
    {
        ProxySetup setup = new ProxySetup();
        DialogResult r = setup.FormBuild(null, 1.0f);
        Console.WriteLine(r + ": UsePopup=" + setup.ParamBuild.UsePopup);
        return 0;
    }

    // A web-service call through the proxy settings, with its wait popup; past the timeout the
    // popup offers retry and fail.
    static int ServiceExample(string url, int timeout)
    {
        ManagerObj manager = new ProxySetup().GetManager();
        manager.Url = url;
        manager.Timeout = timeout;
        manager.Status = "Calling " + url;
        try
        {
            Console.WriteLine(manager.Service("<Data><Gate Data=\"Example\" /><Service Data=\"Ping\" /><Command Data=\"Ping\" /></Data>", "Key"));
            return 0;
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
    }
}
