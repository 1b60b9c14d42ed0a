/*
 * Exercises the File menu of the product form on a freshly emptied Storage folder: Save, Save As,
 * New, Open, Backup and Restore, plus the prompt raised when a changed quote is closed. A WinForms
 * timer gives each newly visible dialog one entry from the answers queue. A list dialog selects
 * the row whose tag matches, a name or file dialog has the string typed and its accept button
 * pressed, and a message box takes the DialogResult. Box texts and listed rows are recorded for
 * the assertions, and saved quotes are read straight back from the store with FileStore.Load.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Library;
using Xunit;

// FormMPDA's quote files, run as in tests/FormMPDATests.cs: DoForm on the program in install/,
// driven through its File menu handlers. Each dialog the store raises takes the next answer:
// a DialogResult for a message box (No when none is queued), a name for Save As, the quote to
// pick in Open, a file for the Backup and Restore dialogs.
[Collection("FormMPDA")]
public class FormStoreTests
{
    static string Install = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/"));
    static Type FormType = Assembly.LoadFrom(Install + "FormMPDA.exe").GetType("FormMPDA.FormMPDA");
    static string Folder = WorkPath.FolderBuild(WorkPathType.Local, "DRASALIX", "DRASALIX_MPDA");
    /// <summary>
    /// The Storage subfolder of the user folder; Run deletes it so every test starts with no
    /// quotes.
    /// </summary>
    static string Store = Folder + "Storage" + Path.DirectorySeparatorChar;
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    ProdForm form;
    Queue answers = new Queue();
    /// <summary>
    /// boxes keeps message box texts, listed keeps every Open list row as its subitem texts joined
    /// with '|', and done keeps forms already answered.
    /// </summary>
    ArrayList boxes = new ArrayList(), listed = new ArrayList(), done = new ArrayList();

    T C<T>(string name) { return (T)FormType.GetField(name, Any).GetValue(form); }
    void Menu(string item) { FormType.GetMethod("MainFile" + item + "_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty }); }
    void Leave(string box, string text) { C<TextBox>(box).Text = text; FormType.GetMethod(box + "_Leave", Any).Invoke(form, new object[] { null, EventArgs.Empty }); }
    void Tab(string page) { C<TabControl>("TabMain").SelectedTab = C<TabPage>(page); }
    string Text(string box) { return C<TextBox>(box).Text; }
    /// <summary>
    /// Loads a stored quote by name and reads a key from the Packet at position 1 of what Load
    /// returns.
    /// </summary>
    string Stored(string name, string key) { return ((Packet)FileStore.Load(Store, name)[1]).GetString(key); }

    /// <summary>
    /// Searches only the form's direct children and returns the first match, or null.
    /// </summary>
    static Control Find(Form f, Predicate<Control> which)
    {
        foreach (Control c in f.Controls) if (which(c)) return c;
        return null;
    }

    /// <summary>
    /// Gives a dialog one answer; an empty queue answers No.
    /// </summary>
    void Answer(Form f)
    {
        object a = answers.Count > 0 ? answers.Dequeue() : DialogResult.No;
        // Only a control of exactly type ListView counts, which is how the Open dialog is
        // recognised.
        ListView list = (ListView)Find(f, c => c.GetType() == typeof(ListView));
        // The name field is a TextBox or an editable drop-down combo; its presence also marks the
        // dialog as one whose label is not recorded.
        Control name = Find(f, c => c is TextBox || c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
        if (list != null)
        {
            foreach (ListViewItem item in list.Items)
            {
                string row = string.Empty;
                foreach (ListViewItem.ListViewSubItem s in item.SubItems) row += s.Text + "|";
                listed.Add(row);
                // Rows are recorded in list order, and the row whose tag equals the queued name is
                // selected before OK.
                if ((string)item.Tag == (string)a) item.Selected = true;
            }
            f.DialogResult = DialogResult.OK;
        }
        else if (a is string)
        {
            // Save As, or a file dialog: the name typed, then its accept button pressed.
            name.Text = (string)a;
            // Pressed once this tick is over, so that a box it raises is answered in turn; a dialog
            // still open after it (a name refused) takes the next answer.
            Button ok = (Button)Find(f, c => c is Button && (c.Text == "OK" || c.Text == "Save" || c.Text == "Open"));
            f.BeginInvoke((MethodInvoker)delegate { ok.PerformClick(); done.Remove(f); });
        }
        else
        {
            Label l = (Label)Find(f, c => c is Label);
            // A label is recorded only when the form has no name field, so only message box texts
            // reach boxes.
            if (l != null && name == null) boxes.Add(l.Text);
            f.DialogResult = (DialogResult)a;
        }
    }

    // DoForm in Stand mode on an emptied store; body runs once the form is shown, then the form
    // is closed (each answer to the save prompt is taken from the queue).
    void Run(Action body)
    {
        // The store is removed before the form starts, so nothing from an earlier test can be
        // listed or opened.
        if (Directory.Exists(Store)) Directory.Delete(Store, true);
        Directory.CreateDirectory(Folder);
        AppUpdate.LastSet("DRASALIX", "DRASALIX_MPDA", DateTime.Now.Ticks);
        File.WriteAllText(Folder + "FormMPDA.Init", "StartUp=" + File.GetLastWriteTimeUtc(Install + "FormMPDA.NETRes").Ticks);
        form = (ProdForm)Activator.CreateInstance(FormType);
        Exception failed = null;
        // Stays -1 until the body has finished, then counts ticks for the close retry.
        int after = -1;
        form.Shown += delegate
        {
            try { body(); }
            catch (Exception e) { failed = e; }
            after = 0;
            // Closing raises the save prompt for a changed quote, which is answered from the queue
            // like any other box.
            form.DialogResult = DialogResult.Cancel;
        };
        Timer t = new Timer { Interval = 100 };
        t.Tick += delegate
        {
            foreach (Form f in new ArrayList(Application.OpenForms))
                if (f != form && f.Visible && f.Enabled && !done.Contains(f)) { done.Add(f); Answer(f); }
            // A close refused (Cancel) is tried again, out of this tick so its prompt is answered.
            if (after >= 0 && ++after % 30 == 0) form.BeginInvoke((MethodInvoker)delegate { form.DialogResult = DialogResult.None; form.DialogResult = DialogResult.Cancel; });
        };
        t.Start();
        form.DoForm(new Form(), ProdFormMode.Stand, new Packet(), new Packet(), new Packet(), new Packet(), new Packet(), new Packet(), new Canvas(), new ArrayList(), null, null, null);
        t.Dispose();
        if (failed != null) throw new Exception("In the form: " + failed.GetBaseException().Message, failed);
    }

    /// <summary>
    /// Fills agents and client, age 60, and the first premium, then leaves the Summary tab
    /// selected.
    /// </summary>
    void Quote(string first, string last, string premium)
    {
        C<TextBox>("TextAgentNameFirst").Text = "Al"; C<TextBox>("TextAgentNameLast").Text = "Agent";
        C<TextBox>("TextClientNameFirst").Text = first; C<TextBox>("TextClientNameLast").Text = last;
        Leave("TextClientAge", "60");
        // The premium is entered with the Outlay tab selected.
        Tab("PageOutlay");
        Leave("TextPrem1", premium);
        Tab("PageSummary");
    }

    [Fact]
    public void SavedQuotesAreListedAndOpenWithEveryPageAsSaved()
    {
        Run(delegate
        {
            Quote("Pat", "Lane", "100000");
            Tab("PageOutlay");
            Leave("TextPrem2", "20000");
            Leave("TextWithAmount", "5000");
            C<RadioButton>("RadioIncAnn").Checked = true;
            foreach (object o in C<ComboBox>("DropAnnAge").Items) if (o.ToString() == "70") C<ComboBox>("DropAnnAge").SelectedItem = o;
            C<CheckBox>("CheckAnnOpt2").Checked = true;
            Tab("PageSummary");
            // Row 5, column 9 of the summary grid, the graph name, the page count and the graph
            // count are kept to compare after reopening.
            string row = C<CtrlLedger>("GridSummary")[5, 9];
            Tab("PageGraph");
            string graph = C<CtrlFloatGraph>("PreviewGraph").TheGraph.Name;
            Tab("PagePreview");
            int pages = C<Canvas>("TheCanvas").PageTotal, graphs = C<ArrayList>("GraphList").Count;
            // Save As refuses an empty name and asks again.
            answers.Enqueue(""); answers.Enqueue(DialogResult.OK); answers.Enqueue("Lane");
            Menu("SaveAs");
            Assert.Equal("Enter a name.", boxes[boxes.Count - 1]);
            Assert.Equal("Pat", Stored("Lane", "ClientNameFirst"));
            // Saved again under the same name, without asking.
            C<TextBox>("TextClientNameFirst").Text = "Patty";
            Menu("Save");
            Assert.Equal("Patty", Stored("Lane", "ClientNameFirst"));
            // New clears the form; the queue is empty here, so any prompt it raised would be
            // answered No.
            Menu("New");
            Assert.Equal("", Text("TextClientNameFirst"));
            Quote("Sam", "Stone", "50000");
            // Save on a quote that has never been saved asks for a name.
            answers.Enqueue("Stone");
            Menu("Save");
            answers.Enqueue("Lane");
            Menu("Open");
            // Each row holds agent, client, product, premiums and the stored name; the Lane row
            // already shows the resaved first name.
            Assert.Equal(new object[] { "Agent, Al|Lane, Patty|Sample Flexible Premium Deferred Annuity|$100,000.00 year 1, $20,000.00 year 2|Lane|",
                "Agent, Al|Stone, Sam|Sample Flexible Premium Deferred Annuity|$50,000.00 year 1|Stone|" }, listed.ToArray());
            Assert.Equal(new[] { "Al", "Patty", "60", "$100,000.00", "$20,000.00", "$5,000.00", "70" },
                new[] { Text("TextAgentNameFirst"), Text("TextClientNameFirst"), Text("TextClientAge"), Text("TextPrem1"), Text("TextPrem2"), Text("TextWithAmount"), C<ComboBox>("DropAnnAge").Text });
            Assert.True(C<RadioButton>("RadioIncAnn").Checked && C<CheckBox>("CheckAnnOpt2").Checked);
            Assert.Equal(pages, C<Canvas>("TheCanvas").PageTotal);
            Assert.Equal(graphs, C<ArrayList>("GraphList").Count);
            Tab("PageSummary");
            Assert.Equal(row, C<CtrlLedger>("GridSummary")[5, 9]);
            Tab("PageGraph");
            Assert.Equal(graph, C<CtrlFloatGraph>("PreviewGraph").TheGraph.Name);
            // Every queued answer was used, so no dialog went unanswered or was asked twice.
            Assert.Empty(answers);
        });
    }

    [Fact]
    public void EachQuoteOpensWithItsOwnAgentEMail()
    {
        Run(delegate
        {
            Quote("Pat", "Lane", "100000");
            C<TextBox>("TextAgentEMail").Text = "al@lane.example";
            answers.Enqueue("Lane");
            Menu("SaveAs");
            Menu("New");
            Quote("Sam", "Stone", "50000");
            C<TextBox>("TextAgentEMail").Text = "al@stone.example";
            answers.Enqueue("Stone");
            Menu("SaveAs");
            answers.Enqueue("Lane");
            // Opening one quote after the other shows that the e-mail comes from each stored
            // quote, not from the last one typed.
            Menu("Open");
            Assert.Equal("al@lane.example", Text("TextAgentEMail"));
            answers.Enqueue("Stone");
            Menu("Open");
            Assert.Equal("al@stone.example", Text("TextAgentEMail"));
        });
    }

    [Fact]
    public void NewAsksToSaveAChangedQuote()
    {
        Run(delegate
        {
            Quote("Pat", "Lane", "100000");
            // Cancel at the prompt keeps the changed quote in the form.
            answers.Enqueue(DialogResult.Cancel);
            Menu("New");
            Assert.Equal("Pat", Text("TextClientNameFirst"));
            // With nothing queued the prompt gets No, so the quote is discarded and the store
            // stays empty.
            Menu("New");
            Assert.Equal("", Text("TextClientNameFirst"));
            Assert.Empty(Directory.GetFiles(Store));
            Quote("Sam", "Stone", "50000");
            // Yes at the prompt leads to the name dialog, which takes "Kept" before the form is
            // cleared.
            answers.Enqueue(DialogResult.Yes); answers.Enqueue("Kept");
            Menu("New");
            Assert.Equal("", Text("TextClientNameFirst"));
            Assert.Equal("Sam", Stored("Kept", "ClientNameFirst"));
            Assert.Equal(new[] { "Save changes?", "Save changes?", "Save changes?" }, boxes.ToArray());
        });
    }

    [Fact]
    public void ClosingAChangedQuoteCancelStaysNoDiscardsYesSaves()
    {
        // Queued before Run, so they answer the close prompts: Cancel keeps the form open until
        // the retry, then No discards.
        answers.Enqueue(DialogResult.Cancel); answers.Enqueue(DialogResult.No);
        Run(delegate { Quote("Pat", "Lane", "100000"); });
        Assert.Equal(2, boxes.Count);
        Assert.Empty(Directory.GetFiles(Store));
        answers.Enqueue(DialogResult.Yes); answers.Enqueue("Closed");
        Run(delegate { Quote("Pat", "Lane", "100000"); });
        Assert.Equal("Pat", Stored("Closed", "ClientNameFirst"));
        // boxes is kept across both runs of this instance, so the one Yes prompt makes three in
        // all.
        Assert.Equal(3, boxes.Count);
    }

    [Fact]
    public void BackupRestoresTheStoreIntoAnEmptiedOne()
    {
        // A unique temp name, so the backup file cannot collide with another run.
        string backup = Path.Combine(Path.GetTempPath(), "FormStoreTests" + Guid.NewGuid().ToString("N") + ".NETRes");
        Run(delegate
        {
            Quote("Pat", "Lane", "100000");
            answers.Enqueue("Lane");
            Menu("SaveAs");
            string saved = File.ReadAllText(Store + "Lane.xml");
            // The file dialog takes the backup path, then the box reporting the count is answered
            // OK.
            answers.Enqueue(backup); answers.Enqueue(DialogResult.OK);
            Menu("Backup");
            // The store is deleted, so the restore has to rebuild it from the backup alone.
            Directory.Delete(Store, true);
            answers.Enqueue(backup); answers.Enqueue(DialogResult.OK);
            Menu("Restore");
            File.Delete(backup);
            Assert.Equal(new[] { "Files saved to the backup: 1", "Files restored: 1" }, boxes.ToArray());
            // The restored quote file matches the saved one in content.
            Assert.Equal(saved, File.ReadAllText(Store + "Lane.xml"));
        });
    }
}
