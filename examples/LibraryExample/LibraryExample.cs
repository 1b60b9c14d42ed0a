/*
 * Runs one Library example chosen by its name in the first argument. The remaining arguments are
 * taken by position. The initcache, package and chart examples write files into a folder given on
 * the command line, while proxy, popup and store open Library's dialogs with a null owner. The
 * service example calls a URL with a timeout and reports any exception by its message. Each
 * example prints what comes back and returns 0, or 1 when refused or cancelled.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Library;

// Does a host's part for the pieces of Library that no program here calls. Run it from the
// install folder: mono LibraryExample.exe <example> [arguments]
class LibraryExample
{
    static int Main(string[] args)
    {
        // With no example named, the list of examples and their arguments is printed and the exit
        // code is 1.
        if (args.Length == 0)
        {
            Console.WriteLine("Examples: initcache <folder>, package <folder> <package> <restore folder>, chart <folder>, store <gate>, proxy, popup, service <url> <timeout ms>");
            return 1;
        }
        // Names match in any letter case.
        switch (args[0].ToLower())
        {
            case "initcache": return InitCacheExample(args[1]);
            case "proxy": return ProxyExample();
            case "popup": return PopupExample();
            // The timeout is in milliseconds, parsed with the current culture.
            case "service": return ServiceExample(args[1], int.Parse(args[2]));
            case "package": return PackageExample(args[1], args[2], args[3]);
            case "chart": return ChartExample(args[1]);
            case "store": return StoreExample(args[1]);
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
        // A missing Parent.Init is swallowed, so a first run goes on with an empty parent. The
        // full path lets the parent name the folder wherever the program runs.
        try { parent.FileLoad(Path.Combine(Path.GetFullPath(folder), "Parent.Init")); }
        catch (FileNotFoundException) { }
        InitCache cache = new InitCache(parent);
        foreach (string name in new string[] { "First.Init", "Second.Init" })
        {
            InitFile f = cache.Load(name);
            // Runs rises by one per run; for example, a file saved with Runs=3 is set to 4.
            int runs = f.GetInt32("Runs") + 1;
            f.TokenSet("Runs", runs);
            f.TokenSet("LastRun", DateTime.Now);
            Console.WriteLine(name + ": Runs=" + runs);
        }
        // Both changed files are written here in one call, after both have been changed.
        cache.Flush();
        Console.WriteLine("Saved both in " + Path.GetFullPath(folder));
        return 0;
    }

    // The user's proxy settings dialog; on OK the settings are written to the registry and
    // read back from it.
    static int ProxyExample()
    {
        ProxySetup setup = new ProxySetup();
        // Anything but OK ends with exit code 1 before anything is written.
        if (setup.FormUser(null, 1.0f) != DialogResult.OK)
        {
            Console.WriteLine("Cancelled");
            return 1;
        }
        setup.ParamUser.Write();
        // A new ProxyParamUser reads from the registry. What prints is therefore what was stored,
        // not what the dialog's copy still holds.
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
        // The result is printed whatever the user pressed. UsePopup is read from ParamBuild either
        // way, and nothing is written back here.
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
        manager.Status = "Calling the web service";
        try
        {
            // Any exception from the call, including a failure the wait popup offers past the
            // timeout, lands in the catch below with exit code 1.
            Console.WriteLine(manager.Service("<Data><Gate Data=\"Example\" /><Service Data=\"Ping\" /><Command Data=\"Ping\" /></Data>", "Key"));
            return 0;
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
    }

    // Makes a build package from a folder, reads and validates it, prints the update script
    // for a client that holds the files now in the restore folder, then restores the package
    // there.
    static int PackageExample(string folder, string package, string restore)
    {
        string sep = Path.DirectorySeparatorChar.ToString();
        // Each folder is made full and given exactly one trailing separator. This makes
        // name.Substring(restore.Length) below a relative path; for example, /tmp/r/ with
        // /tmp/r/a/b.dll gives a/b.dll.
        folder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + sep;
        restore = Path.GetFullPath(restore).TrimEnd(Path.DirectorySeparatorChar) + sep;
        BuildPackage build = new BuildPackage();
        build.PackAuto(folder);
        build.PackBuild(package);
        Console.WriteLine("Built " + package + " from " + folder);

        BuildPackage valid = new BuildPackage();
        valid.PackValid(package);
        // "changed " and the blank prefix are both 8 characters wide, so the file texts line up.
        foreach (BuildFile f in valid.Registry.Files)
            Console.WriteLine((f.Change ? "changed " : "        ") + f.GetText());

        Directory.CreateDirectory(restore);
        System.Collections.ArrayList client = new System.Collections.ArrayList();
        // Every file under the restore folder, subfolders included, is described by its relative
        // name, size and CRC32. Together these stand for what the client holds when GetScript is
        // called.
        foreach (string name in Directory.GetFiles(restore, "*", SearchOption.AllDirectories))
        {
            byte[] data = File.ReadAllBytes(name);
            CRC32 crc = new CRC32();
            // The checksum is taken in one DoData call over the whole file, between Start and
            // Stop, before CRC is read.
            crc.Start();
            crc.DoData(data, data.Length);
            crc.Stop();
            client.Add(new BuildData { Name = name.Substring(restore.Length), Size = data.Length, CRC = crc.CRC });
        }
        Console.WriteLine("Script for the " + client.Count + " files in " + restore + ":");
        Console.Write(new BuildPackage().GetScript(package, client));

        // Restore runs after the script is printed, so the script reflects the folder as it was
        // before restoring.
        valid.Registry.Restore(restore, package);
        Console.WriteLine("Restored into " + restore);
        return 0;
    }
    // Draws a chart of each kind that PlotGraph makes, and a ChartImage, to PNG files of 600x400
    // pixels; the pie chart is also written to markup, read back and drawn again.
    static int ChartExample(string folder)
    {
        Directory.CreateDirectory(folder);
        string[] years = { "2022", "2023", "2024", "2025", "2026" };
        float[] values = { 0.3f, 0.55f, 0.8f, 0.45f, 0.65f };
        // The bar pass keeps its bitmap here for the image pass to show, so "bar" must stay ahead
        // of "image" in the kind list.
        Bitmap bar = null;
        foreach (string kind in new string[] { "bar", "line", "area", "pie", "image" })
        {
            ChartList chart = new ChartList();
            // A ratio of 1.5 matches the 600 by 400 bitmap that Draw renders into.
            chart.Ratio = 1.5f;
            PlotGraph.Backdrop(chart, Color.FromArgb(240, 240, 232));
            PlotList axis = new PlotList();
            axis.TheColor = Color.DimGray;
            // Pie and image charts get no axes.
            if (kind != "pie" && kind != "image")
            {
                foreach (string year in years) axis.Add(new PlotData(year));
                PlotGraph.XAxis(chart, axis);
                axis.Clear();
                // There are five ticks, at 0, 0.25, 0.5, 0.75 and 1, labelled $0, $25, $50, $75
                // and $100.
                for (int i = 0; i <= 4; i++) axis.Add(new PlotData(i / 4f, "$" + (i * 25)));
                PlotGraph.YAxis(chart, axis);
            }
            PlotList plot = new PlotList();
            plot.TheColor = Color.FromArgb(96, 96, 255);
            plot.Shadow = true;
            switch (kind)
            {
                case "bar":
                    // Each label is the value times 100, cut to an integer; for example, 0.8
                    // labels as "$80".
                    for (int i = 0; i < 5; i++) plot.Add(new PlotData(values[i], "$" + (int)(values[i] * 100)));
                    PlotGraph.Bar(chart, plot);
                    break;
                case "line":
                    for (int i = 0; i < 5; i++) plot.Add(new PlotData(values[i], "$" + (int)(values[i] * 100)));
                    PlotGraph.Line(chart, plot, 0.01f, PlotNode.Circle);
                    // A null entry breaks the second line into two runs.
                    PlotList second = new PlotList();
                    second.TheColor = Color.FromArgb(255, 96, 96);
                    for (int i = 0; i < 5; i++) second.List.Add(i == 2 ? null : new PlotData(values[i] / 2));
                    PlotGraph.Line(chart, second, 0.008f, DashStyle.Dash);
                    PlotGraph.Legend(chart, second, "Half", Color.Black, new PointF(0.88f, 0.3f));
                    PlotGraph.Legend(chart, plot, "Whole", Color.Black, new PointF(0.88f, 0.4f));
                    break;
                case "area":
                    PlotList lower = new PlotList();
                    lower.TheColor = Color.FromArgb(96, 255, 96);
                    for (int i = 0; i < 5; i++)
                    {
                        // The lower band gets (0, v/2) and the upper gets (v/2, v), so the upper
                        // band starts where the lower one ends.
                        lower.Add(new PlotData(0, values[i] / 2));
                        plot.Add(new PlotData(values[i] / 2, values[i], "$" + (int)(values[i] * 100)));
                    }
                    PlotGraph.Area(chart, lower);
                    PlotGraph.Area(chart, plot);
                    break;
                case "pie":
                    float from = 0;
                    Color[] colors = { Color.FromArgb(255, 96, 96), Color.FromArgb(96, 255, 96), Color.FromArgb(96, 96, 255), Color.FromArgb(255, 255, 96) };
                    for (int i = 0; i < 4; i++)
                    {
                        // Each slice is its own plot, so it gets its own colour.
                        PlotList slice = new PlotList();
                        slice.TheColor = colors[i];
                        // Four of the five values are used, each divided by 2.1, and from carries
                        // each slice's end to the next slice's start. With 0.3, 0.55, 0.8 and
                        // 0.45, the slices end near 0.143, 0.405, 0.786 and 1.0, because the four
                        // values add up to 2.1.
                        PlotData data = new PlotData(from, from + values[i] / 2.1f, years[i]);
                        // OR-ing sets OptBreakout on the third slice and leaves any other option
                        // bits as they are.
                        if (i == 2) data.Option |= PlotData.OptBreakout;
                        slice.Add(data);
                        PlotGraph.Pie(chart, slice);
                        PlotGraph.Legend(chart, slice, years[i], Color.Black, new PointF(0.86f, 0.3f + i * 0.08f));
                        from += values[i] / 2.1f;
                    }
                    break;
                case "image":
                    ChartImage image = new ChartImage();
                    image.TheImage = bar;
                    image.ThePoint = new PointF(0.5f, 0.55f);
                    image.XAlign = ChartXAlign.Center;
                    image.YAlign = ChartYAlign.Center;
                    image.Height = 0.6f;
                    image.Shadow = true;
                    chart.Add(image);
                    break;
            }
            ChartText title = new ChartText();
            title.Text = "A chart of kind " + kind;
            title.ThePoint = new PointF(0.5f, 0.1f);
            title.XAlign = ChartXAlign.Center;
            title.FSize = 0.07f;
            chart.Add(title);
            Bitmap picture = Draw(chart, Path.Combine(folder, kind + ".png"));
            // Only the bar bitmap is kept; every other bitmap is disposed once saved.
            if (kind == "bar") bar = picture; else picture.Dispose();
            if (kind == "pie")
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateElement("Example"));
                // The chart is written under an Example root and read back from the root's first
                // child into a new ChartList. The second PNG therefore shows what survives the
                // markup round trip.
                chart.MarkupOut(doc.DocumentElement);
                doc.Save(Path.Combine(folder, "pie.xml"));
                ChartList back = new ChartList();
                back.MarkupIn((XmlElement)doc.DocumentElement.FirstChild);
                Draw(back, Path.Combine(folder, "pie-markup.png")).Dispose();
            }
            chart.Clear();
        }
        Console.WriteLine("Wrote bar, line, area, pie, pie-markup and image .png in " + Path.GetFullPath(folder));
        return 0;
    }

    // Sets up a quote store as FormMPDA does, under the gate's data folder (a rooted gate is
    // that folder), then runs its dialogs in turn: the name to save a quote under, the list to
    // open one from (and pick the default), backup and restore.
    static int StoreExample(string gate)
    {
        MyStore store = new MyStore();
        store.TheGate = gate;
        store.TheBuild = "MPDA";
        store.FileDir = "Storage";
        store.CanDef = true;
        // Each column holds a heading and, after a tab, a Tag/key path. The Tags match the
        // Product, Person and In packets built below, while Description has no path.
        foreach (string c in new string[] { "Agent\tPerson/AgentNameReverse", "Client\tPerson/ClientNameReverse",
            "Product\tProduct/ProductName", "Premium\tIn/TextPremium", "Description" }) store.Columns.Add(c);
        store.Make();
        Packet product = new Packet { Tag = "Product" }, person = new Packet { Tag = "Person" }, inData = new Packet { Tag = "In" };
        product["ProductName"] = "MPDA 7";
        person["AgentNameReverse"] = "Roe, Rick";
        person["ClientNameReverse"] = "Doe, Jane";
        // The premium is the current second times 1000 plus ".00"; for example, second 42 gives
        // "42000.00", so saves usually differ from run to run.
        inData["TextPremium"] = DateTime.Now.Second * 1000 + ".00";
        System.Collections.ArrayList quote = new System.Collections.ArrayList { product, person, inData };
        // An empty name from NameTag skips the save.
        string name = store.NameTag(null, null, null, 1f);
        Console.WriteLine("Save As: \"" + name + "\"");
        if (name.Length > 0) store.Save(null, null, null, 1f, name, quote);
        name = store.Select(null, null, null, 1f);
        Console.WriteLine("Open: \"" + name + "\", default \"" + store.DefName + "\"");
        // An empty name from Select skips the load.
        if (name.Length > 0)
            foreach (Packet p in store.Load(null, null, null, 1f, name)) Console.WriteLine(p.MarkupOut(true));
        // Backup and Restore each run their own dialog, and their results are not checked.
        store.Backup(null, null, null, 1f);
        store.Restore(null, null, null, 1f);
        Console.WriteLine("Store: " + store.PathToStore);
        return 0;
    }

    /// <summary>
    /// Renders the chart into a new 600x400 bitmap, saves it as PNG and returns it undisposed. The
    /// caller owns the bitmap and disposes it.
    /// </summary>
    static Bitmap Draw(ChartList chart, string file)
    {
        Bitmap picture = new Bitmap(600, 400);
        using (Graphics g = Graphics.FromImage(picture))
        {
            chart.Render(Color.Black, g, new RectangleF(0, 0, 600, 400));
        }
        picture.Save(file, ImageFormat.Png);
        return picture;
    }
}
