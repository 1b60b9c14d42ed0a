/*
 * Drives the FormMPDA program loaded from install/ through reflection. Run writes the init file
 * and the update time, then either creates the form and calls DoForm or starts the program's Main.
 * A 100 ms WinForms timer answers message boxes, finds a form that Main started, and forces Cancel
 * if the form stays open. The test body runs from the form's Shown event on the UI thread,
 * reaching private fields and handlers through C, Call, Leave, Tab and Pick. Any exception it
 * throws is rethrown after the form closes. boxes and the packets belong to the test instance, so
 * a test that runs the form twice sees boxes from both runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Library;
using Xunit;

// FormMPDA as a host runs it: DoForm on the program in install/, driven through its own controls
// and handlers once it is shown. Each message box it raises is answered (No where it asks, else
// its first button) and its text kept; no other test runs meanwhile, so every box is the form's.
[CollectionDefinition("FormMPDA", DisableParallelization = true)]
public class FormMPDACollection { }

[Collection("FormMPDA")]
public partial class FormMPDATests
{
    /// <summary>
    /// The base directory joined with ../../install/ is made absolute, so file names can be
    /// appended to it directly.
    /// </summary>
    static string Install = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/"));
    static Type FormType = Assembly.LoadFrom(Install + "FormMPDA.exe").GetType("FormMPDA.FormMPDA");
    /// <summary>
    /// This is the folder for the program's init file. Run writes FormMPDA.Init there, and tests
    /// read it back after the form closes.
    /// </summary>
    static string Folder = WorkPath.FolderBuild(WorkPathType.Local, "DRASALIX", "DRASALIX_MPDA");
    /// <summary>
    /// Reaches private fields and handlers as well as public ones.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    ProdForm form;
    ArrayList boxes = new ArrayList();
    /// <summary>
    /// These are passed to DoForm as the host's packets. A test can fill person and dataIn first
    /// and read dataOut and describe after the run.
    /// </summary>
    Packet product = new Packet(), describe = new Packet(), person = new Packet(), dataIn = new Packet(), dataOut = new Packet();

    T C<T>(string name) { return (T)FormType.GetField(name, Any).GetValue(form); }
    object Call(string name, params object[] args) { return FormType.GetMethod(name, Any).Invoke(form, args); }
    /// <summary>
    /// Sets the text, then calls the box's Leave handler with a null sender, as when focus leaves
    /// the box.
    /// </summary>
    void Leave(string box, string text) { C<TextBox>(box).Text = text; Call(box + "_Leave", null, EventArgs.Empty); }
    /// <summary>
    /// Setting SelectedTab goes through the tab-change events, so the form can refuse or redirect
    /// the change, as Page then shows.
    /// </summary>
    void Tab(string page) { C<TabControl>("TabMain").SelectedTab = C<TabPage>(page); }
    string Page() { return C<TabControl>("TabMain").SelectedTab.Name; }
    string Last() { return (string)boxes[boxes.Count - 1]; }
    bool Has(string page) { return C<TabControl>("TabMain").TabPages.Contains(C<TabPage>(page)); }

    void Pick(string drop, Predicate<object> which)
    {
        ComboBox c = C<ComboBox>(drop);
        foreach (object o in c.Items) if (which(o)) { c.SelectedItem = o; return; }
        // Throwing here reports a missing item instead of silently keeping the old selection.
        throw new Exception(drop + " has no such item");
    }

    void State(string drop, string code) { Pick(drop, o => ((StateItem)o).StateCode == code); }

    // DoForm with the update check not due unless fresh, and init as the user's init file if given;
    // body runs once the form is shown, then the form closes with close (Cancel if it refuses to).
    // With args, the program's own start runs the form instead, with those arguments.
    DialogResult Run(ProdFormMode mode, Action body, DialogResult close = DialogResult.Cancel, bool fresh = false, ProdFormAction host = null, string init = null, string[] args = null)
    {
        // The folder may not exist yet, and WriteAllText would fail without it.
        Directory.CreateDirectory(Folder);
        // Recording an update as just done keeps the update check from being due.
        AppUpdate.LastSet("DRASALIX", "DRASALIX_MPDA", DateTime.Now.Ticks);
        // Without init, a normal run writes StartUp with the resource file's write time in ticks,
        // while fresh writes an empty file. The update test shows the fresh case brings up the
        // update question.
        File.WriteAllText(Folder + "FormMPDA.Init", init ?? (fresh ? "" : "StartUp=" + File.GetLastWriteTimeUtc(Install + "FormMPDA.NETRes").Ticks));
        Exception failed = null;
        int after = -1;
        EventHandler shown = delegate
        {
            // Exceptions from the body are kept rather than thrown on the UI thread, and Run
            // rethrows them once DoForm or Main returns.
            try { body(); }
            catch (Exception e) { failed = e; }
            // Setting after to 0 lets the timer start counting ticks toward its forced close.
            after = 0;
            form.DialogResult = close;
        };
        form = null;
        if (args == null)
        {
            form = (ProdForm)Activator.CreateInstance(FormType);
            form.DoAction = host;
            form.Shown += shown;
        }
        // A WinForms timer ticks on the UI thread during the form's message loop, so it can
        // inspect and close forms there.
        Timer t = new Timer { Interval = 100 };
        t.Tick += delegate
        {
            // With args there is no form yet, so the first visible instance of the form type in
            // OpenForms becomes form, and the body is posted to it with BeginInvoke.
            if (form == null)
                foreach (Form f in Application.OpenForms)
                    if (FormType.IsInstanceOfType(f) && f.Visible) { form = (ProdForm)f; form.BeginInvoke(shown, f, EventArgs.Empty); break; }
            // OpenForms is copied first because answering a box closes it and changes the
            // collection.
            foreach (Form f in new ArrayList(Application.OpenForms))
                if (f.GetType() == typeof(Form) && f.Visible)
                {
                    // Message boxes show as plain Form instances. Their labels give the text, and
                    // the answer is the first button's result unless a No button is seen, which
                    // then wins.
                    DialogResult answer = DialogResult.None;
                    foreach (Control c in f.Controls)
                        if (c is Label) boxes.Add(c.Text);
                        else if (c is Button && (answer == DialogResult.None || ((Button)c).DialogResult == DialogResult.No)) answer = ((Button)c).DialogResult;
                    f.DialogResult = answer;
                }
            // Thirty ticks of 100 ms, about three seconds after the body, force Cancel if the form
            // did not close with the requested result.
            if (after >= 0 && ++after == 30) form.DialogResult = DialogResult.Cancel;
        };
        t.Start();
        DialogResult r;
        // The call blocks while the form runs. Closing comes from the Shown handler's DialogResult
        // or from the timer.
        if (args == null) r = form.DoForm(new Form(), mode, product, describe, person, dataIn, dataOut, new Packet(), new Canvas(), new ArrayList(), null, null, null);
        else
        {
            // Main is private and static and takes the args array as its one parameter. By the
            // time it returns, the timer has set form.
            FormType.Assembly.GetType("FormMPDA.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            r = form.DialogResult;
        }
        t.Dispose();
        // GetBaseException reaches the innermost exception, past any TargetInvocationException
        // from the reflective calls, for the message.
        if (failed != null) throw new Exception("In the form: " + failed.GetBaseException().Message, failed);
        return r;
    }

    [Fact]
    public void TheProductListFollowsTheAgentsStateAndTheClientsAge()
    {
        Run(ProdFormMode.Stand, delegate
        {
            // Stand mode shows the agent and client pages but no description page, starts the
            // agent in OH and offers one product.
            Assert.True(Has("PageAgent") && Has("PageClient") && !Has("PageDescription"));
            Assert.Equal("OH", ((StateItem)C<ComboBox>("DropAgentState").SelectedItem).StateCode);
            Assert.Single(C<ComboBox>("DropProduct").Items);
            // The agent's state goes on to the client and the proposal, with a note.
            State("DropAgentState", "PA");
            // Picking PA for the agent also sets the client and proposal states and raises a box.
            Assert.Equal("The client state has been set to match the agent.", Last());
            Assert.Equal("PA", ((StateItem)C<ComboBox>("DropClientState").SelectedItem).StateCode);
            Assert.Equal("PA", ((StateItem)C<ComboBox>("DropPropState").SelectedItem).StateCode);
            // Age 90 empties the product list, and 60 brings the one product back.
            Leave("TextClientAge", "90");
            Assert.Empty(C<ComboBox>("DropProduct").Items);
            Leave("TextClientAge", "60");
            Assert.Single(C<ComboBox>("DropProduct").Items);
            CtrlLedger grid = C<CtrlLedger>("GridProduct");
            // This is the first data row below the heading rows. Columns 1 and 2 hold the product
            // name and rate.
            int row = grid.HeadingSize + 1;
            Assert.Equal(new[] { "Sample Flexible Premium Deferred Annuity", "3.00%" }, new[] { grid[1, row], grid[2, row] });
            State("DropClientState", "TX");
            // A client in TX leaves no product to offer.
            Assert.Empty(C<ComboBox>("DropProduct").Items);
        });
    }

    [Fact]
    public void AnIllustrationGoesFromEntryToSummaryGraphAndPreview()
    {
        Run(ProdFormMode.Stand, delegate
        {
            C<TextBox>("TextAgentNameFirst").Text = "Al"; C<TextBox>("TextAgentNameLast").Text = "Agent";
            C<TextBox>("TextClientNameFirst").Text = "Pat"; C<TextBox>("TextClientNameLast").Text = "Lane";
            Leave("TextClientAge", "60");
            Tab("PageOutlay");
            // A first premium under the minimum is refused on its own box's page.
            Leave("TextPrem1", "5000");
            Tab("PageSummary");
            // The box names the 10,000 minimum, and Page shows the form kept the outlay page.
            Assert.Contains("$10,000.00", Last());
            Assert.Equal("PageOutlay", Page());
            Leave("TextPrem1", "100000");
            // The second premium and the withdrawal land at age 61, one year after start age 60,
            // as the DataIn checks below show.
            Leave("TextPrem2", "20000");
            Leave("TextWithAmount", "5000");
            C<RadioButton>("RadioIncAnn").Checked = true;
            Tab("PageSummary");
            // An income annuity without settlement options is refused, and the form moves to the
            // income page instead.
            Assert.Equal("Select settlement options.", Last());
            Assert.Equal("PageIncome", Page());
            Pick("DropAnnAge", o => o.ToString() == "70");
            C<CheckBox>("CheckAnnOpt2").Checked = true;
            Tab("PageSummary");
            Packet input = C<Packet>("DataIn"), output = C<Packet>("DataOut");
            // Option 2 is stored as LifeOnly, and the annuity age 70 as an integer.
            Assert.Equal(new object[] { 20000m, 5000m, "LifeOnly", 70 }, new object[] { input.GetDecimal("MP", 61), input.GetDecimal("MW", 61), input.GetString("AnnOption", 0), input.GetInt32("ClientAnnAge") });
            CtrlLedger grid = C<CtrlLedger>("GridSummary");
            // Row 7 of the summary holds the first year: age 60, year 1, premium 100,000. Its
            // column 5 equals the IAV output at 60 formatted with N0.
            Assert.Equal(new[] { "60", "1", "100,000", output.GetDecimal("IAV", 60).ToString("N0") }, new[] { grid[1, 7], grid[2, 7], grid[3, 7], grid[5, 7] });
            Tab("PageGraph");
            Graph shown = C<CtrlFloatGraph>("PreviewGraph").TheGraph;
            // The graph shown is one of the names in the output's GraphList and carries a
            // description.
            Assert.Contains(shown.Name, output.GetString("GraphList").Split(','));
            Assert.True(shown.Description.Length > 0);
            Tab("PagePreview");
            // The preview draws at least two pages, and DataPerson holds the client name built
            // from first and last name.
            Assert.True(C<Canvas>("TheCanvas").PageTotal >= 2);
            Assert.Equal("Pat Lane", C<Packet>("DataPerson").GetString("ClientName"));
        });
    }

    [Fact]
    public void FontSizeResizesTheFormAndIsKept()
    {
        float before = 0, after = 0;
        Run(ProdFormMode.Stand, delegate
        {
            before = C<TextBox>("TextAgentNameFirst").Font.Size;
            // The menu handler is called directly with a null sender, as a click would call it.
            Call("MainViewLargest_Click", null, EventArgs.Empty);
            after = C<TextBox>("TextAgentNameFirst").Font.Size;
            Assert.True(C<ToolStripMenuItem>("MainViewSizeLargest").Checked);
        });
        Assert.True(after > before);
        // After the form closes, the init file holds FontSize=4 for the largest size.
        Assert.Contains("FontSize=4", File.ReadAllText(Folder + "FormMPDA.Init"));
    }

    [Fact]
    public void ASmallerFontSizeMakesTheFormSmallerAgain()
    {
        System.Drawing.Size medium = System.Drawing.Size.Empty;
        Run(ProdFormMode.Stand, delegate
        {
            Call("MainViewMedium_Click", null, EventArgs.Empty);
            medium = form.Size;
            Call("MainViewLargest_Click", null, EventArgs.Empty);
            Assert.True(form.Width > medium.Width);
            Call("MainViewMedium_Click", null, EventArgs.Empty);
            // Going back to medium restores the exact size, and that width is kept in the init
            // file.
            Assert.Equal(medium, form.Size);
        });
        Assert.Contains("FormWidth=" + medium.Width, File.ReadAllText(Folder + "FormMPDA.Init"));
    }

    [Fact]
    public void EnterInABoxLeavesTheFormRunningWithoutItsButtons()
    {
        // ProcessDialogKey is protected, so reflection calls it. False means Enter was not taken
        // by an accept or cancel button.
        MethodInfo key = typeof(Form).GetMethod("ProcessDialogKey", Any);
        Run(ProdFormMode.Stand, delegate
        {
            C<TextBox>("TextAgentNameFirst").Focus();
            Assert.False((bool)key.Invoke(form, new object[] { Keys.Enter }));
            Assert.True(form.Visible);
        });
    }

    [Fact]
    public void ADueUpdateIsAskedFirstAndNoEndsTheRun()
    {
        bool shown = false;
        // fresh makes the update due. Its box is answered No, which ends DoForm with Cancel before
        // Shown and leaves the stored update time at 0.
        Assert.Equal(DialogResult.Cancel, Run(ProdFormMode.Stand, delegate { shown = true; }, fresh: true));
        Assert.False(shown);
        Assert.Contains("update", (string)boxes[0]);
        Assert.Equal(0L, AppUpdate.LastGet("DRASALIX", "DRASALIX_MPDA"));
        // Not due: the form opens, and File > Internet Update asks again.
        Run(ProdFormMode.Stand, delegate { Call("MainFileUpdate_Click", null, EventArgs.Empty); shown = true; });
        Assert.True(shown);
        // boxes still holds the first run's update box, so the box from File > Internet Update
        // makes two.
        Assert.Equal(2, boxes.Count);
    }

    [Fact]
    public void AppletAndChildKeepTheirPagesAndMenus()
    {
        Run(ProdFormMode.Applet, delegate
        {
            // Applet mode keeps the agent page but drops Save from the File menu and the PanelPush
            // panel.
            Assert.True(Has("PageAgent") && !Has("PageDescription"));
            Assert.False(C<ToolStripMenuItem>("MainFile").DropDownItems.Contains(C<ToolStripMenuItem>("MainFileSave")));
            Assert.False(form.Controls.Contains(C<Panel>("PanelPush")));
        });
        // A child gets the host's person and input, and hands back the illustration on OK.
        person["AgentName"] = "Al Agent"; person["ClientName"] = "Pat Lane"; person["ClientAge"] = 65; person["ClientStateCode"] = "OH";
        dataIn["MP", 65] = 50000m;
        string[] asked = new string[2];
        // The host answers GetUpdateLast with -1L and any other command with 3, recording each
        // command in its own slot.
        ProdFormAction host = delegate (string command) { asked[command == "GetUpdateLast" ? 0 : 1] = command; return command == "GetUpdateLast" ? (object)(-1L) : 3; };
        DialogResult r = Run(ProdFormMode.Child, delegate
        {
            // Both questions reach the host before Shown: the update time first, then the font
            // size.
            Assert.Equal(new[] { "GetUpdateLast", "GetFontSize" }, asked);
            Assert.True(Has("PageDescription") && !Has("PageAgent") && !Has("PageClient"));
            Assert.False(C<MenuStrip>("MenuMain").Items.Contains(C<ToolStripMenuItem>("MainFile")));
            Assert.Equal("Pat Lane", C<Label>("TextRemoteName").Text);
            C<TextBox>("TextDescription").Text = "Retirement";
        }, DialogResult.OK, false, host);
        // OK comes back through DoForm. AgeStart comes from the person's ClientAge 65, and
        // Description from the text the body typed.
        Assert.Equal(DialogResult.OK, r);
        Assert.Equal(new object[] { 65, "Retirement" }, new object[] { dataOut.GetInt32("AgeStart"), describe.GetString("Description") });
    }

    [Fact]
    public void AChildStartedAloneHasTheHostsClientAndClosesWithOK()
    {
        DialogResult r = Run(ProdFormMode.Child, delegate
        {
            // Main gets only the Child argument, so this client name comes from the program's own
            // start.
            Assert.Equal("Pat Example", C<Label>("TextRemoteName").Text);
            Tab("PageOutlay");
            Leave("TextPrem1", "100000");
            Tab("PagePreview");
            // No box is raised while the premium is entered and the preview drawn.
            Assert.Empty(boxes);
            Assert.True(C<Canvas>("TheCanvas").PageTotal >= 2);
        }, DialogResult.OK, args: new[] { "Child" });
        Assert.Equal(DialogResult.OK, r);
    }
}
