/*
 * Runs NETUpdate.exe under Mono in temporary folders against ServiceStandIn and checks that the
 * client folder is updated and the run logged. A second test gets FormMain's script engine through
 * reflection and runs one script across data files, the registry, the desktop, an external DLL and
 * a service callback. It checks each effect, then deletes the folders and registry keys it made.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml;
using Library;
using Microsoft.Win32;
using NETUpdate;
using Xunit;

public class NETUpdateTests
{
    static readonly char Sep = Path.DirectorySeparatorChar;

    static string NewFolder()
    {
        string f = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Sep;
        Directory.CreateDirectory(f);
        return f;
    }

    static readonly string Install = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/"));

    /// <summary>
    /// MONO_IOMAP=all has Mono ignore case and separator differences in paths. Standard output is
    /// redirected so that the service's first line can be read.
    /// </summary>
    static Process Mono(string folder, string args)
    {
        ProcessStartInfo i = new ProcessStartInfo("mono", args);
        i.WorkingDirectory = folder;
        i.UseShellExecute = false;
        i.RedirectStandardOutput = true;
        i.EnvironmentVariables["MONO_IOMAP"] = "all";
        return Process.Start(i);
    }

    [Fact]
    public void UpdateBringsTheFolderToThePackageAndLogsTheRun()
    {
        // The client starts with an older Readme.txt and an identical Same.txt. Only the changed
        // and new files should be updated and logged.
        string src = NewFolder(), client = NewFolder(), server = NewFolder();
        Directory.CreateDirectory(src + "Help");
        File.WriteAllText(src + "Readme.txt", "version 2");
        File.WriteAllText(src + "Help" + Sep + "Page.txt", "help");
        File.WriteAllText(src + "Same.txt", "same");
        File.WriteAllText(client + "Readme.txt", "version 1");
        File.WriteAllText(client + "Same.txt", "same");
        foreach (string f in Directory.GetFiles(Install, "System.*.dll")) File.Copy(f, client + Path.GetFileName(f));
        foreach (string f in new string[] { "NETUpdate.exe", "Library.dll" }) File.Copy(Install + f, client + f);
        foreach (string f in new string[] { "ServiceStandIn.exe", "Library.dll" }) File.Copy(Install + f, server + f);
        // Binding port 0 gets a free port, which is then released for the service to use.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        File.WriteAllText(server + "ServiceStandIn.Init", "Port=" + port + "\r\nPackagePath=.\r\nKey.TEST=K\r\n");
        // The package TEST_BUILD is built from src before the service starts to serve it.
        Mono(server, "ServiceStandIn.exe pack TEST_BUILD " + src).WaitForExit();
        Process service = Mono(server, "ServiceStandIn.exe");
        try
        {
            // The service's first output line is taken as a sign that it is ready.
            service.StandardOutput.ReadLine();
            Process run = Mono(client, "NETUpdate.exe 30000 http://127.0.0.1:" + port + "/Service/Service.asmx TEST K TEST_BUILD Null");
            // A dialog would wait for a person: the run is then ended and fails.
            bool ended = run.WaitForExit(60000);
            if (!ended) run.Kill();
            Assert.True(ended);
        }
        finally
        {
            // The service is killed even when the run fails.
            service.Kill();
        }
        Assert.Equal("version 2", File.ReadAllText(client + "Readme.txt"));
        Assert.Equal("help", File.ReadAllText(client + "Help" + Sep + "Page.txt"));
        XmlDocument log = new XmlDocument();
        log.Load(client + "NETUpdate.XML");
        // Activity is stored as Base64 of UTF-8 text.
        string activity = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(log.DocumentElement["Activity"].InnerText.Trim()));
        // Same.txt is missing from the activity because its content was already equal.
        Assert.Equal("Update file \"Readme.txt\" \r\nUpdate file \"Help" + Sep + "Page.txt\" \r\n", activity);
        // No ErrorLog element means the run logged no error.
        Assert.Null(log.DocumentElement["ErrorLog"]);
    }

    // FormMain's own engine, as its run builds it; the service answers GetScript for CoLoUpdate.
    static ScriptEngine Engine(FormMain form, string gate, string build, string path, CallbackService service)
    {
        // GetEngine is a private instance method, so reflection reaches it.
        MethodInfo m = typeof(FormMain).GetMethod("GetEngine", BindingFlags.NonPublic | BindingFlags.Instance);
        CallbackEngine get = null;
        // The delegate passes itself in as the last argument, so the engine can build further
        // engines the same way, as CoLoUpdate needs.
        get = (g, k, b, p, d, s, v, e) => (ScriptEngine)m.Invoke(form, new object[] { g, k, b, p, d, s, v, e });
        return get(gate, "KEY", build, path, "", s1 => { }, service, get);
    }

    [Fact]
    public void ScriptCommandsWorkOnDataRegistryDesktopAndExternal()
    {
        // Random gate names keep this run's folders and registry keys apart from any others. gate2
        // is the target of the Roll commands.
        string gate = "TEST" + Path.GetRandomFileName().Replace(".", ""), gate2 = gate + "R";
        string path = NewFolder(), desk = WorkPath.Desktop(WorkPathType.Local);
        string data = WorkPath.FolderBuild(WorkPathType.Local, gate, "B"), data2 = WorkPath.FolderBuild(WorkPathType.Local, gate2, "B");
        Directory.CreateDirectory(desk);
        Directory.CreateDirectory(data); // as FormMPDA makes it at its start
        string note = gate + ".txt";
        File.WriteAllText(path + note, "note");
        File.WriteAllText(path + "Rates.Init", "Rate=3.5\r\n");
        new ResFile().Make(path + "Data.NETRes");
        // Data.NETRes holds Rates.Init uncompressed, for DataExtract to take out.
        new ResFile().Insert(path + "Data.NETRes", new string[] { path + "Rates.Init" }, ResCompress.Off);
        File.Copy(Install + "LibExternal.DLL", path + "LibExternal.DLL");
        string asked = null;
        // The callback records the gate, key and command it was asked with, and answers with a
        // small script.
        CallbackService service = (g, k, s, c, p) =>
        {
            asked = g + " " + k + " " + c;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Data><Script>DataExist \"Rates.Init\" Sub</Script></Data>");
            return doc;
        };
        Packet bank = new Packet();
        // Activity and ErrorLog start empty so that each can be compared whole afterwards.
        bank["Activity"] = "";
        bank["ErrorLog"] = "";
        object result;
        using (FormMain form = new FormMain())
            result = Engine(form, gate, "B", path, service).Process(
                "DataExtract \"Rates.Init\" \"Data.NETRes\"\n" +
                "InitTokenGet \"Rates.Init\" \"Rate\" Rate\n" +
                "InitTokenSet \"FormMPDA.Init\" \"Rate\" Rate\n" +
                "DataRename \"Rates.Init\" \"Old.Init\"\n" +
                "DataExist \"Old.Init\" Had\n" +
                "DataDelete \"Old.*\"\n" +
                "RegistrySet \"Sub\" \"Rate\" Rate\n" +
                "RegistryGet \"Sub\" \"Rate\" Back\n" +
                "RollRegistry \"" + gate2 + "\" \"B\" 1\n" +
                "RollData \"" + gate2 + "\" \"B\" 1\n" +
                "DesktopUpdate \"" + note + "\"\n" +
                "DesktopExist \"" + note + "\" OnDesk \"USER\"\n" +
                "DesktopDelete \"" + note + "\"\n" +
                "External \"Note|hello\"\n" +
                "CoLoUpdate \"GATE3\" \"KEY3\" \"B3\"\n" +
                "Return \"" + note + "\"\n", bank);

        Assert.Equal(note, result);
        // The extracted rate came back as the decimal 3.5.
        Assert.Equal(3.5m, bank["Rate"]);
        Assert.Equal(true, bank["Had"]);
        Assert.Equal("3.5", MyConvert.ToString(bank["Back"]));
        Assert.Equal(true, bank["OnDesk"]);
        Assert.False(File.Exists(desk + note));
        // RollData and RollRegistry moved the first gate's data and registry build to gate2. Only
        // the FormMPDA.Init written by InitTokenSet remains there, and the first gate's key is
        // gone.
        Assert.False(Directory.Exists(data));
        Assert.Equal(new string[] { "FormMPDA.Init" }, Array.ConvertAll(Directory.GetFiles(data2), Path.GetFileName));
        Assert.Contains("Rate=3.5", File.ReadAllText(data2 + "FormMPDA.Init"));
        using (RegistryKey k = Registry.CurrentUser.OpenSubKey(WorkReg.PathToBuild(gate2, "B") + "\\Sub"))
            Assert.Equal("3.5", MyConvert.ToString(k.GetValue("Rate")));
        Assert.Null(Registry.CurrentUser.OpenSubKey(WorkReg.PathToBuild(gate, "B")));
        // The external DLL wrote its tab-separated log beside the script's folder.
        Assert.StartsWith("Note\thello\t", File.ReadAllText(path + "LibExternal.LOG"));
        Assert.Equal("GATE3 KEY3 GetScript", asked);
        // Only the extract, rename and delete steps write to Activity.
        Assert.Equal("Extract data \"Rates.Init\" \r\nRename file \"Rates.Init\" to \"Old.Init\" \r\nDelete file \"Old.Init\" \r\n", bank["Activity"]);
        Assert.Equal("", bank["ErrorLog"]);
        foreach (string g in new string[] { gate, gate2 })
        {
            // Cleanup removes each gate's whole folder and the registry key above its build.
            Directory.Delete(WorkPath.FolderBuild(WorkPathType.Local, g, ""), true);
            string key = WorkReg.PathToBuild(g, "B");
            Registry.CurrentUser.DeleteSubKeyTree(key.Substring(0, key.LastIndexOf('\\')), false);
        }
    }
}
