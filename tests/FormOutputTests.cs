/*
 * Drives the Preview tab's output buttons of the product form through DoForm and checks what comes
 * out: printed PDF pages and printer jobs, an exported PDF, ink inside a signature spot, the
 * address logged by the browser launcher, and the empty-output message. While each body is blocked
 * in a dialog, a WinForms timer polls the open forms. It answers message boxes with Answer,
 * printer dialogs with the Printer queue, signature pads with a drawn stroke, and any other form
 * with a Save button by pressing that button. Exceptions raised inside the form are captured and
 * rethrown after the form closes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Library;
using PdfSharp.Pdf.IO;
using Xunit;

// FormMPDA's output as a user reaches it from the Preview tab, run through DoForm as
// FormMPDATests runs it. Each dialog is answered by a timer: a message box with Answer where it
// offers it, the printer dialog with each of Printer in turn, the file dialog with Save, and the
// signature pad with a stroke drawn through its own mouse handlers. The collection "FormMPDA"
// runs these apart from the other tests that share FormMPDA's user folder or the printer.
[Collection("FormMPDA")]
public class FormOutputTests
{
    static string Install = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/"));
    static Type FormType = Assembly.LoadFrom(Install + "FormMPDA.exe").GetType("FormMPDA.FormMPDA");
    /// <summary>
    /// The per-user folder that holds the Init file written before each run.
    /// </summary>
    static string Folder = WorkPath.FolderBuild(WorkPathType.Local, "DRASALIX", "DRASALIX_MPDA");
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    ProdForm form;
    ArrayList boxes = new ArrayList();
    /// <summary>
    /// Yes while the body runs, so boxes raised by the buttons are accepted; Run sets it to No
    /// afterwards, so a close-time prompt is declined.
    /// </summary>
    DialogResult Answer = DialogResult.Yes;
    /// <summary>
    /// One DialogResult per printer dialog, in the order the dialogs appear; a dialog with nothing
    /// left to dequeue throws on the timer.
    /// </summary>
    Queue Printer = new Queue();

    T C<T>(string name) { return (T)FormType.GetField(name, Any).GetValue(form); }
    object Call(string name, params object[] args) { return FormType.GetMethod(name, Any).Invoke(form, args); }
    /// <summary>
    /// Invokes a private method on any object; used to reach the signature dialog's mouse handlers.
    /// </summary>
    static object Do(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }
    void Click(string push) { Call(push + "_Click", null, EventArgs.Empty); }

    /// <summary>
    /// Depth-first search of nested containers for the first button whose text matches; returns
    /// null when none does.
    /// </summary>
    static Button Push(Control c, string text)
    {
        foreach (Control k in c.Controls)
        {
            // A child that is not a button is searched recursively, and what that search returns
            // is still checked against the text.
            Button b = k as Button ?? Push(k, text);
            if (b != null && b.Text == text) return b;
        }
        return null;
    }

    // The form with an illustration on the Preview tab (unless empty), body run once it shows;
    // then closed, leaving the quote unsaved.
    void Run(Action body, bool empty = false)
    {
        Directory.CreateDirectory(Folder);
        AppUpdate.LastSet("DRASALIX", "DRASALIX_MPDA", DateTime.Now.Ticks);
        File.WriteAllText(Folder + "FormMPDA.Init", "StartUp=" + File.GetLastWriteTimeUtc(Install + "FormMPDA.NETRes").Ticks);
        form = (ProdForm)Activator.CreateInstance(FormType);
        Exception failed = null;
        form.Shown += delegate
        {
            try
            {
                // With empty set, nothing is entered and the Preview tab is not selected, so the
                // output has no pages.
                if (!empty)
                {
                    C<TextBox>("TextAgentNameFirst").Text = "Al"; C<TextBox>("TextAgentNameLast").Text = "Agent";
                    C<TextBox>("TextClientNameFirst").Text = "Pat"; C<TextBox>("TextClientNameLast").Text = "O'Neil";
                    C<TextBox>("TextPrem1").Text = "100000"; Call("TextPrem1_Leave", null, EventArgs.Empty);
                    // The Preview tab is selected after the names and premium are in, so the body
                    // begins where a user presses the output buttons.
                    C<TabControl>("TabMain").SelectedTab = C<TabPage>("PagePreview");
                }
                body();
            }
            catch (Exception e) { failed = e; }
            Answer = DialogResult.No;
            form.DialogResult = DialogResult.Cancel;
        };
        // Fully qualified because System.Threading, also imported, has its own Timer.
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
        t.Tick += delegate
        {
            foreach (Form f in new ArrayList(Application.OpenForms))
            {
                if (!f.Visible) continue;
                if (f.GetType() == typeof(Form))
                {
                    DialogResult answer = DialogResult.None;
                    foreach (Control c in f.Controls)
                        if (c is Label) boxes.Add(c.Text);
                        else if (c is Button && (answer == DialogResult.None || ((Button)c).DialogResult == Answer)) answer = ((Button)c).DialogResult;
                    f.DialogResult = answer;
                }
                else if (f is FormPrinter && f.DialogResult == DialogResult.None) f.DialogResult = (DialogResult)Printer.Dequeue();
                else if (f is FormSignature)
                {
                    Control pad = f.Controls["Pad"];
                    // The stroke goes from (5, 5) to the pad's right edge at half height, through
                    // the pad's own handlers, before OK is pressed.
                    Do(f, "Pad_MouseDown", pad, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    Do(f, "Pad_MouseMove", pad, new MouseEventArgs(MouseButtons.Left, 0, pad.Width - 5, pad.Height / 2, 0));
                    ((Button)f.Controls["PushOK"]).PerformClick();
                }
                else if (Push(f, "Save") != null) Push(f, "Save").PerformClick();
            }
        };
        t.Start();
        form.DoForm(new Form(), ProdFormMode.Stand, new Packet(), new Packet(), new Packet(), new Packet(), new Packet(), new Packet(), new Canvas(), new ArrayList(), null, null, null);
        t.Dispose();
        if (failed != null) throw new Exception("In the form: " + failed.GetBaseException().Message, failed);
    }

    // The jobs the printer has had, done or not.
    static int Jobs()
    {
        // Lists every job on the PDF queue, done or not; only the difference between two counts is
        // used, so the trailing empty line from the split cancels out.
        Process p = Process.Start(new ProcessStartInfo("lpstat", "-W all -o PDF") { UseShellExecute = false, RedirectStandardOutput = true });
        string s = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return s.Split('\n').Length;
    }

    [Fact]
    public void PrintSendsThePreviewedPagesToThePrinterAndCancelPrintsNothing()
    {
        // The start time is one second early so a file written in the same second still counts as
        // new.
        DateTime start = DateTime.Now.AddSeconds(-1);
        DirectoryInfo dir = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"));
        int total = 0, jobs = Jobs();
        // The first Print is cancelled and the second accepted, so exactly one job and one file
        // are expected.
        Printer.Enqueue(DialogResult.Cancel);
        Printer.Enqueue(DialogResult.OK);
        Run(delegate
        {
            total = C<Canvas>("TheCanvas").PageTotal;
            Click("PushPrint");
            Click("PushPrint");
            Assert.Empty(boxes);
        });
        Assert.Empty(Printer);
        ArrayList printed = new ArrayList();
        // Polls every 500 ms for up to 30 seconds until a PDF newer than start appears in the
        // output folder.
        for (int i = 0; i < 60 && printed.Count == 0; i++)
        {
            Thread.Sleep(500);
            dir.Refresh();
            foreach (FileInfo f in dir.Exists ? dir.GetFiles("*.pdf") : new FileInfo[0])
                try { if (f.LastWriteTime > start) printed.Add(PdfReader.Open(f.FullName, PdfDocumentOpenMode.Import).PageCount); }
                catch { }
        }
        // Exactly one new PDF, with as many pages as the canvas held.
        Assert.Equal(new object[] { total }, printed.ToArray());
        Assert.Equal(jobs + 1, Jobs());
    }

    [Fact]
    public void ExportPdfWritesThePagesToTheFileNamed()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
        int total = 0;
        Run(delegate
        {
            total = C<Canvas>("TheCanvas").PageTotal;
            // The ExportPDF token of the Init file is set to the temp path before the click; the
            // timer presses Save in the file dialog, and the file at that path is then checked.
            C<InitFile>("Init").TokenSet("ExportPDF", file);
            Click("PushExportPDF");
        });
        Assert.Equal(total, PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount);
        File.Delete(file);
        // Checked after deletion so the temp file is removed even if this fails.
        Assert.True(total >= 2);
    }

    [Fact]
    public void TheSignatureSpotTakesASignatureAndOffersToRemoveIt()
    {
        Run(delegate
        {
            Canvas canvas = C<Canvas>("TheCanvas");
            // The first hot spot of the preview: element 1 is its rectangle as fractions of the
            // page, element 2 its signature tag.
            object[] spot = (object[])((ArrayList)typeof(CtrlPreview).GetField("spots", Any).GetValue(C<CtrlPreview>("PreviewPrint")))[0];
            CanvasSigTag tag = (CanvasSigTag)spot[2];
            RectangleF at = (RectangleF)spot[1];
            // Counts strongly blue, low-red pixels inside the spot, with the fractional rectangle
            // scaled to the drawn page's size.
            Func<int> ink = delegate
            {
                Bitmap page = (Bitmap)canvas.Draw(tag.page);
                int n = 0;
                for (int x = (int)(at.X * page.Width); x < (at.Right * page.Width); x++)
                    for (int y = (int)(at.Y * page.Height); y < (at.Bottom * page.Height); y++)
                        if (page.GetPixel(x, y).B > 200 && page.GetPixel(x, y).R < 100) n++;
                return n;
            };
            Assert.Equal(0, ink());
            // The first hot spot call opens the signature pad, which the timer signs; a second
            // call on a signed spot asks to remove the signature, and Answer is still Yes then.
            Call("PreviewPrint_HotSpot", tag);
            Assert.True(canvas.GetSigCap(tag.name).signed);
            Assert.True(ink() > 0);
            Call("PreviewPrint_HotSpot", tag);
            Assert.Equal("Remove the signature?", boxes[0]);
            Assert.False(canvas.GetSigCap(tag.name).signed);
            Assert.Equal(0, ink());
        });
    }

    [Fact]
    public void NewBusinessOpensTheProductsAddressWithTheClientsValues()
    {
        // An older log is removed so the wait below sees only the one written by this click.
        File.Delete(Install + "IExplore.log");
        string cwd = Environment.CurrentDirectory;
        // As the program runs, from its install folder.
        Environment.CurrentDirectory = Install;
        try { Run(delegate { Click("PushUrl"); }); }
        finally { Environment.CurrentDirectory = cwd; }
        // The connection warning is the first box, and Answer Yes lets the launch go on.
        Assert.Equal("Requires an internet connection.\r\n\r\nContinue?", boxes[0]);
        // The launched process writes its log asynchronously, so the test waits up to 5 seconds
        // for it.
        for (int i = 0; i < 50 && !File.Exists(Install + "IExplore.log"); i++) Thread.Sleep(100);
        // The log holds the one address opened, with the product name percent-encoded and the
        // state and type values added.
        Assert.Equal("https://newbusiness.example/apply?product=Sample%20Flexible%20Premium%20Deferred%20Annuity&state=OH&type=No",
            File.ReadAllText(Install + "IExplore.log").Trim());
    }

    [Fact]
    public void PrintAndExportWithNoPagesSayTheOutputIsEmpty()
    {
        Run(delegate { Click("PushPrint"); Click("PushExportPDF"); }, true);
        // Print and Export each give the same message once and open no printer or file dialog.
        Assert.Equal(new[] { "The output is empty.", "The output is empty." }, boxes.ToArray());
    }
}
