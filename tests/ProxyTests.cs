/*
 * Tests the proxy setup dialogs, how their settings are stored, and the ManagerObj web service
 * caller with its wait popup. Dialogs are driven by Windows Forms timers that tick while a modal
 * dialog runs. They find the open form and set its fields and DialogResult as a user would. The
 * service tests either start a local service process or open a TCP listener that never answers,
 * covering the popup's normal path and its timeout path. The collection attribute keeps these
 * tests from running in parallel with other tests in the same collection.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Library;
using Xunit;

[Collection("ServiceStandIn")]
public class ProxyTests
{
    // Runs "act" on the first open form of type T once the dialog is up.
    static Timer OnForm<T>(Action<T> act) where T : Form
    {
        // A Windows Forms timer ticks on the UI thread, so its handler runs inside the modal
        // dialog's message loop, on the thread that owns the form.
        Timer t = new Timer();
        t.Interval = 100;
        t.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f is T && f.Visible)
                {
                    // The timer is stopped before acting so that a later tick cannot act on the
                    // same form a second time.
                    t.Stop();
                    act((T)f);
                    return;
                }
            }
        };
        t.Start();
        return t;
    }

    [Fact]
    public void DialogsShowTheSettingsRefuseAnEmptyTickedPanelAndGiveTheValuesBack()
    {
        ProxySetup setup = new ProxySetup();
        setup.ParamUser.UseProxy = true;
        setup.ParamUser.ProxyHost = "proxy.test";
        setup.ParamUser.ProxyPort = 8080;
        setup.ParamUser.UseCredential = true;
        setup.ParamUser.CredUser = "agent";
        setup.ParamUser.CredPass = "secret";
        setup.ParamUser.UseDomain = false;
        string shown = null, refused = null;
        bool open_after_refusal = false;
        // A message box on OK is the refusal; it is closed as a user would.
        Timer boxes = new Timer();
        boxes.Interval = 100;
        boxes.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
            {
                // Any visible form other than the setup dialog is taken as the refusal box. Only
                // the first one is recorded and closed, so the dialog's own loop can continue.
                if (!(f is FormSetupUser) && f.Visible && refused == null)
                {
                    refused = f.Text;
                    f.Close();
                    return;
                }
            }
        };
        boxes.Start();
        OnForm<FormSetupUser>(f =>
        {
            shown = f.ProxyHost + ":" + f.ProxyPort + " " + f.CredUser + "/" + f.CredPass + " " + f.UseDomain;
            // Ticking the domain while its name is empty and pressing OK is expected to be
            // refused. The dialog stays visible and an "Error" box appears, which the other timer
            // closes.
            f.UseDomain = true;
            f.DialogResult = DialogResult.OK;
            open_after_refusal = f.Visible;
            f.DomainName = "corp";
            // A port of 123456 is read back below as 100000, so the dialog limits the port to that
            // value.
            f.ProxyPort = 123456;
            f.DialogResult = DialogResult.OK;
        });
        // FormUser blocks in the modal dialog until the timer handler sets OK.
        Assert.Equal(DialogResult.OK, setup.FormUser(null, 1.25f));
        boxes.Stop();
        Assert.Equal("proxy.test:8080 agent/secret False", shown);
        Assert.Equal("Error", refused);
        Assert.True(open_after_refusal);
        Assert.Equal("corp", setup.ParamUser.DomainName);
        Assert.Equal(100000, setup.ParamUser.ProxyPort);

        // Unticking the proxy empties every panel below it.
        OnForm<FormSetupUser>(f => { f.UseProxy = false; f.DialogResult = DialogResult.OK; });
        Assert.Equal(DialogResult.OK, setup.FormUser(null, 1.0f));
        // Expected: port 0, an empty host, credential off, an empty user, and domain off. The
        // double spaces in the string are the two empty values.
        Assert.Equal("0  False  False", setup.ParamUser.ProxyPort + " " + setup.ParamUser.ProxyHost + " " + setup.ParamUser.UseCredential + " " + setup.ParamUser.CredUser + " " + setup.ParamUser.UseDomain);

        bool was = false;
        // The popup flag is on before the change, and turning it off is carried back into
        // ParamBuild.
        OnForm<FormSetupBuild>(f => { was = f.UsePopup; f.UsePopup = false; f.DialogResult = DialogResult.OK; });
        Assert.Equal(DialogResult.OK, setup.FormBuild(null, 1.0f));
        Assert.True(was);
        Assert.False(setup.ParamBuild.UsePopup);
        // The dialogs made to hand their texts to a language element open as well (Mono hands a
        // failure of a Load to ThreadException).
        System.Xml.XmlDocument lang = new System.Xml.XmlDocument();
        lang.LoadXml("<Lang />");
        Exception failed = null;
        System.Threading.ThreadExceptionEventHandler caught = (s, e) => failed = e.Exception;
        // The handler records any Load failure. It is removed again afterwards so it does not
        // outlive this test.
        Application.ThreadException += caught;
        using (FormSetupBuild build = new FormSetupBuild(lang.DocumentElement)) { build.Show(); build.Close(); }
        using (FormSetupUser user = new FormSetupUser(lang.DocumentElement)) { user.Show(); user.Close(); }
        Application.ThreadException -= caught;
        Assert.Null(failed);
        // After being shown, each dialog has added an element named after itself to the language
        // document.
        Assert.NotNull(lang.DocumentElement["FormSetupBuild"]);
        Assert.NotNull(lang.DocumentElement["FormSetupUser"]);
    }

    [Fact]
    public void ProxySettingsRoundTripThroughTheRegistryKeepingOnlyWhatTheirFlagsAllow()
    {
        ProxyParamUser p = new ProxyParamUser();
        p.UseProxy = true;
        p.ProxyHost = "proxy.test";
        p.ProxyPort = 3128;
        p.UseCredential = true;
        p.CredUser = "agent";
        p.CredPass = "secret";
        p.DomainName = "unused";
        // DomainName is set while UseDomain is false, and the read below brings it back empty, so
        // only flagged values persist.
        p.Write();
        ProxyParamUser back = new ProxyParamUser();
        back.Read();
        Assert.Equal("True proxy.test 3128 True agent secret False ", back.UseProxy + " " + back.ProxyHost + " " + back.ProxyPort + " " +
            back.UseCredential + " " + back.CredUser + " " + back.CredPass + " " + back.UseDomain + " " + back.DomainName);
        // Writing a default instance afterwards resets the stored settings for later runs.
        new ProxyParamUser().Write();

        ProxyParamBuild b = new ProxyParamBuild();
        b.UsePopup = false;
        b.Write("TestGate", "TestBuild");
        // Reset between Write and Read ensures that the false asserted below comes from storage,
        // not from the object.
        b.Reset();
        b.Read("TestGate", "TestBuild");
        Assert.False(b.UsePopup);
    }

    static string Install = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/");

    // FormProxy reads its picture from LibProxy.NETRes beside Library.dll (xunit's copy of it).
    static ManagerObj Manager(string url, int timeout)
    {
        // The file is copied over any existing copy, since the popup loads its picture from beside
        // the assembly under test.
        File.Copy(Install + "LibProxy.NETRes", Path.Combine(Path.GetDirectoryName(typeof(ProxySetup).Assembly.Location), "LibProxy.NETRes"), true);
        ProxySetup setup = new ProxySetup();
        // With the proxy off, the manager connects directly to the local address.
        setup.ParamUser.UseProxy = false;
        ManagerObj manager = setup.GetManager();
        manager.Url = url;
        manager.Timeout = timeout;
        return manager;
    }

    [Fact]
    public void AServiceCallBringsTheAnswerOfTheStandInBackWithTheWaitPopupShown()
    {
        // The service process runs from the install folder and is killed in the finally block
        // whatever the outcome.
        Process server = Process.Start(new ProcessStartInfo("mono", "ServiceStandIn.exe") { WorkingDirectory = Install, UseShellExecute = false });
        try
        {
            // Waits up to 10 seconds (100 tries, 100 ms apart) for port 8731. If the port never
            // opens, the service call below fails instead of this loop.
            for (int i = 0; i < 100 && !Listening(8731); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            bool shown = false;
            Timer t = new Timer();
            t.Interval = 50;
            // The timer checks every 50 ms during the blocking Service call. These ticks run only
            // while the UI thread pumps messages.
            t.Tick += delegate { foreach (Form f in Application.OpenForms) { shown |= f is FormProxy && f.Visible; } };
            t.Start();
            string answer = Manager("http://127.0.0.1:8731/Service/Service.asmx", 10000).Service("<Data><Gate Data=\"G\" /><Service Data=\"S\" /><Command Data=\"C\" /></Data>", "Key");
            t.Stop();
            // The service replies with an error element for the unknown gate, with quotes escaped
            // as &quot;. Service returns that reply as its answer instead of throwing.
            Assert.Equal("<Data><Error Data=\"Gate &quot;G&quot; unknown\" /></Data>", answer);
            Assert.True(shown);
        }
        finally
        {
            server.Kill();
        }
    }

    static bool Listening(int port)
    {
        try
        {
            // A successful connect means the port is listening, and the client is closed at once.
            new TcpClient("127.0.0.1", port).Close();
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    [Fact]
    public void AServiceThatDoesNotAnswerTurnsThePopupToTimeoutWhereRetryCallsAgainAndFailEndsInTheError()
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint below.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        // Each call is held open, unanswered.
        System.Collections.ArrayList calls = new System.Collections.ArrayList();
        AsyncCallback accept = null;
        // Each accepted client is kept in the list and left unanswered. Accepting restarts each
        // time, so the second connection made by retry is held as well.
        accept = r => { calls.Add(server.EndAcceptTcpClient(r)); server.BeginAcceptTcpClient(accept, null); };
        server.BeginAcceptTcpClient(accept, null);

        // A 300 ms timeout sends the popup into its timeout state quickly.
        ManagerObj manager = Manager("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/Service.asmx", 300);
        Form parent = new Form();
        parent.Show();
        // The parent window is the one that shows the wait cursor, and the final assertion checks
        // that its cursor is restored.
        manager.Parent = parent;
        // Clicks "retry" on the first timeout panel and "fail" on the second, from another
        // thread through the popup's own queue, as the mouse would.
        string[] links = { "mouse_retry", "mouse_fail" };
        int clicks = 0;
        System.Threading.Thread clicker = new System.Threading.Thread(() =>
        {
            while (clicks < 2)
            {
                System.Threading.Thread.Sleep(100);
                // The forms are copied to a new list because the open forms can change while this
                // thread looks at them.
                foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                {
                    // The link rectangles are private fields of FormProxy, read by reflection only
                    // while the popup is in its timeout state. An empty rectangle means not ready
                    // yet, and the loop tries again.
                    Rectangle link = f is FormProxy && ((FormProxy)f).Timeout ? (Rectangle)typeof(FormProxy).GetField(links[clicks], BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f) : Rectangle.Empty;
                    if (!link.IsEmpty)
                    {
                        clicks++;
                        // Invoke runs on the form's own thread and raises OnMouseDown two pixels
                        // inside the link, as a left click would.
                        f.Invoke((MethodInvoker)(() => typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { new MouseEventArgs(MouseButtons.Left, 1, link.X + 2, link.Y + 2, 0) })));
                        break;
                    }
                }
            }
        });
        clicker.Start();
        Exception e = Assert.Throws<Exception>(() => manager.Service("<Data><Gate Data=\"G\" /><Service Data=\"S\" /><Command Data=\"C\" /></Data>", "Key"));
        server.Stop();
        // The failure message names the gate, service and command taken from the request.
        Assert.Equal("Web service timed out {Gate=\"G\" Service=\"S\" Command=\"C\"}", e.Message);
        // The popup timed out twice: once for the first call and once for the call "retry" made.
        Assert.Equal(2, clicks);
        // The window waited with the wait cursor, and has its own back.
        Assert.Equal(Cursors.Default, parent.Cursor);
        parent.Close();
    }
}
