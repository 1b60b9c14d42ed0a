/*
 * Compares each product operation run through the web service with the same loader called directly
 * in process. The Server fixture starts the local service once for the class and waits until its
 * port accepts connections. The constructor loads the product profile, fills the person and input
 * packets, and runs the direct calculation into dataOut as the reference. Each test then calls the
 * Service variant with the shared ProxySetup and checks that its output equals the direct one,
 * comparing file bytes where a file format exists.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using Library;
using Xunit;

// FormMPDA's service mode against the web-service stand-in, each call compared with the direct
// call of the same loader on the same input.
[Collection("ServiceStandIn")]
public class ServiceTests : IClassFixture<ServiceTests.Server>
{
    static string Install = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/")) + Path.DirectorySeparatorChar;
    /// <summary>
    /// Install must stay above Port, because static initializers run in textual order and Settings
    /// reads Install. The port comes from the service's own settings file, so the tests and the
    /// process agree on it.
    /// </summary>
    static int Port = Settings().GetInt32("Port");
    static string Url = "http://127.0.0.1:" + Port + "/Service/Service.asmx";
    const string Gate = "DRASALIX", Key = "DRASALIX_KEY";

    static InitFile Settings()
    {
        InitFile f = new InitFile();
        f.FileLoad(Install + "ServiceStandIn.Init");
        return f;
    }

    public class Server : IDisposable
    {
        /// <summary>
        /// The process starts as the fixture is created, before the constructor body runs. Dispose
        /// kills it only if it is still running.
        /// </summary>
        Process p = Process.Start(new ProcessStartInfo("mono", "ServiceStandIn.exe") { WorkingDirectory = Install, UseShellExecute = false });

        public Server()
        {
            File.Copy(Install + "LibProxy.NETRes", Path.Combine(Path.GetDirectoryName(typeof(ProxySetup).Assembly.Location), "LibProxy.NETRes"), true);
            // Up to 100 attempts, 100 ms apart, returning at the first successful connection.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); return; }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            }
        }

        public void Dispose() { if (!p.HasExited) p.Kill(); }
    }

    /// <summary>
    /// The setup is static, so its proxy and popup settings are shared by all tests; the
    /// constructor sets them again before each test.
    /// </summary>
    static ProxySetup Setup = new ProxySetup();
    ProdProfile profile = new ProdProfile();
    Packet person = new Packet(), dataIn = new Packet(), dataOut = new Packet();

    public ServiceTests()
    {
        Setup.ParamUser.UseProxy = false;
        // No wait popup, whose fading window could outlast a test (ProxyTests shows it).
        Setup.ParamBuild.UsePopup = false;
        profile.MarkupIn(new ResLoad().LoadString(Install + "Product.NETRes|_MPDA.xml"), "Profile");
        profile.Root = "Product(MPDA)";
        person["ClientName"] = "Jane Q Public"; person["ClientNameFirst"] = "Jane"; person["ClientDOB"] = new DateTime(1960, 3, 4);
        person["AgentName"] = "Al Agent";
        dataIn["DateOfProposal"] = new DateTime(2026, 1, 15); dataIn["PropStateCode"] = "OH"; dataIn["PropStateName"] = "Ohio";
        dataIn["MP", 65] = 50000m; dataIn["WithType"] = "Amount";
        // A withdrawal of 4000 is set for every age from 72 through 99, which is 28 entries.
        for (int age = 72; age < 100; age++) dataIn["MW", age] = 4000m;
        ProdCalcLoad.Invoke(Install, "MPDACalc", profile, person, dataIn, dataOut, "Values");
    }

    [Fact]
    public void ProfilesComeFromTheServicesProductResource()
    {
        ProdProfile served = new ProdProfile();
        served.LoadService(null, Setup, Url, 10000, Gate, Key);
        served.Root = "Product(MPDA)";
        Assert.Equal(string.Join(",", profile.ListRecord("")), string.Join(",", served.ListRecord("")));
        foreach (string k in new[] { "Index", "ObjCalc", "Company().Name", "State().OH", "DateOn" }) Assert.Equal(profile.GetString(k), served.GetString(k));
    }

    // The values of a packet in markup, in order, as a packet keeps none.
    static string Sorted(Packet p)
    {
        // Splitting the markup between adjacent elements and sorting the parts ordinally makes the
        // comparison independent of the order in which a packet writes its values.
        string[] v = p.MarkupOut(false).Split(new[] { "><" }, StringSplitOptions.None);
        Array.Sort(v, StringComparer.Ordinal);
        return string.Join("\n", v);
    }

    [Fact]
    public void CalculationGivesTheDirectValuesAndAFailureIsToldAndLeavesNone()
    {
        Packet served = new Packet();
        // A stale value is placed first, and the comparison below shows the served call replaces
        // the packet's contents.
        served["Stale"] = 1;
        ProdCalcLoad.Service(null, Setup, Url, 10000, Gate, Key, "mpda", person, dataIn, served, "Values");
        Assert.Equal(Sorted(dataOut), Sorted(served));

        string told = null;
        Timer t = new Timer { Interval = 100 };
        // The error box titled "Web Service" is found on the UI thread. Its first control's text
        // is kept and the box is closed so that the service call can return.
        t.Tick += delegate { foreach (Form f in Application.OpenForms) if (f.Text == "Web Service") { told = f.Controls[0].Text; f.Close(); t.Stop(); return; } };
        t.Start();
        ProdCalcLoad.Service(null, Setup, Url, 10000, Gate, Key, "None", person, dataIn, served, "Values");
        Assert.Contains("Product \"None\" not found", told);
        // After the failure the packet is empty, holding none of the values from the successful
        // call before it.
        Assert.Equal("", served.MarkupOut(false));
    }

    static string FileText(Action<string> fileOut)
    {
        string f = Path.GetTempFileName();
        fileOut(f);
        // Base64 turns the file bytes into a string, so Assert.Equal compares them exactly.
        string s = Convert.ToBase64String(File.ReadAllBytes(f));
        File.Delete(f);
        return s;
    }

    [Fact]
    public void GraphIsTheDirectOne()
    {
        Packet option = new Packet();
        option["Graph"] = "TotalIncome"; option["Layout"] = "0.4,0.2 0.1,0.3"; option["Theme"] = 0;
        Graph direct = new Graph(), served = new Graph();
        ProdGraphLoad.Invoke(Install, "MPDAGraph", profile, person, dataIn, dataOut, option, direct);
        ProdGraphLoad.Service(null, Setup, Url, 10000, Gate, Key, "MPDA", person, dataIn, dataOut, option, served);
        // Comparing the saved files catches any difference in the graph's content.
        Assert.Equal(FileText(direct.FileOut), FileText(served.FileOut));
    }

    [Fact]
    public void PrintPagesAreTheDirectOnes()
    {
        Packet option = new Packet();
        option["PageCover"] = 1; option["PageLedger"] = 1;
        Canvas direct = new Canvas(), served = new Canvas();
        ProdPrintLoad.Invoke(Install, "AnnOptionPrint", profile, person, dataIn, dataOut, option, direct);
        ProdPrintLoad.Service(null, Setup, Url, 10000, Gate, Key, "MPDA", "JPEG", person, dataIn, dataOut, option, served);
        // The served canvas must have the same three pages as the direct print and the same file
        // bytes.
        Assert.Equal(3, served.PageTotal);
        Assert.Equal(FileText(direct.FileOut), FileText(served.FileOut));
    }
}
