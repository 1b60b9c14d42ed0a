/*
 * Runs the product form through its DoForm entry point, fills in a client and a first premium once
 * it shows, and then runs a test body that presses the Outlay tab's View and Find buttons. Each
 * click opens a modal dialog and blocks the body, so a 100 ms WinForms timer polls the open forms
 * meanwhile. It answers message boxes itself and hands every other dialog to the next step in the
 * queue through BeginInvoke. After each click returns, the body reads the form's private fields by
 * reflection, and any exception raised inside the form is rethrown once DoForm ends.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Library;
using Xunit;

// The Outlay tab's View and Find dialogs, opened by FormMPDA's own buttons as FormMPDATests opens
// the form. Each dialog that shows is handed to the next step queued for it; each message box is
// answered (No where it asks, else its first button) and its text kept; the collection
// "FormMPDA" runs them apart from the other tests that open windows.
[Collection("FormMPDA")]
public class FormOutlayTests
{
    /// <summary>
    /// The install folder is resolved two levels above the test binaries, and both the executable
    /// and its resource file are read from there.
    /// </summary>
    static string Install = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/"));
    /// <summary>
    /// The form's type is loaded from the built executable rather than referenced, so every field
    /// and handler below is reached by name through reflection with Any.
    /// </summary>
    static Type FormType = Assembly.LoadFrom(Install + "FormMPDA.exe").GetType("FormMPDA.FormMPDA");
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    ProdForm form;
    /// <summary>
    /// Label text of every message box answered, in the order the boxes appeared; tests read the
    /// last entry or the whole list.
    /// </summary>
    ArrayList boxes = new ArrayList();
    /// <summary>
    /// Holds one Action&lt;Form&gt; per expected dialog; each is dequeued once, when a dialog is
    /// visible and no box is open.
    /// </summary>
    Queue steps = new Queue();

    /// <summary>
    /// Reads a private field of the form and casts it; a misspelled name makes GetField return null
    /// and the call throws.
    /// </summary>
    T C<T>(string name) { return (T)FormType.GetField(name, Any).GetValue(form); }
    /// <summary>
    /// Calls an event handler as a click would, with a null sender and empty arguments.
    /// </summary>
    void Call(string name) { FormType.GetMethod(name, Any).Invoke(form, new object[] { null, EventArgs.Empty }); }
    /// <summary>
    /// Sets the text and then raises the box's Leave handler, which is where the form takes up a
    /// typed value.
    /// </summary>
    void Leave(string box, string text) { C<TextBox>(box).Text = text; Call(box + "_Leave"); }
    /// <summary>
    /// Copies the half-open range from..to of a decimal array field, e.g. Slice("ModalWithdrawals",
    /// 60, 63) gives the entries at indices 60, 61 and 62.
    /// </summary>
    decimal[] Slice(string name, int from, int to) { decimal[] a = new decimal[to - from]; Array.Copy(C<decimal[]>(name), from, a, 0, a.Length); return a; }

    // A dialog's own member, or its amount at an age (the indexer) when args are given.
    static object Get(Form f, string name, params object[] args) { return f.GetType().GetProperty(name).GetValue(f, args); }
    /// <summary>
    /// Like Get, but writes; with args it writes through the indexer, e.g. Set(f, "Item", 5000m, 0,
    /// 61).
    /// </summary>
    static void Set(Form f, string name, object value, params object[] args) { f.GetType().GetProperty(name).SetValue(f, value, args); }

    void Run(Action body)
    {
        // Prepares the user folder and the Init file, whose StartUp value is the UTC write time in
        // ticks of the resource file, before the form is created.
        string folder = WorkPath.FolderBuild(WorkPathType.Local, "DRASALIX", "DRASALIX_MPDA");
        Directory.CreateDirectory(folder);
        AppUpdate.LastSet("DRASALIX", "DRASALIX_MPDA", DateTime.Now.Ticks);
        File.WriteAllText(folder + "FormMPDA.Init", "StartUp=" + File.GetLastWriteTimeUtc(Install + "FormMPDA.NETRes").Ticks);
        form = (ProdForm)Activator.CreateInstance(FormType);
        Exception failed = null;
        // Stays -1 until the body has finished; the timer then counts ticks from 0 to retry the
        // close.
        int after = -1;
        // Set while a step is queued or running, so a later tick cannot dispatch a second step on
        // the same dialog.
        bool busy = false;
        form.Shown += delegate
        {
            try
            {
                // All four name boxes get the same text before the client age and premium are
                // entered.
                foreach (string name in new[] { "TextAgentNameFirst", "TextAgentNameLast", "TextClientNameFirst", "TextClientNameLast" }) C<TextBox>(name).Text = "Lane";
                // Client age 60 and a first premium of 100000 put that premium at index 60 of
                // ModalPremiums, which FindPremium checks as mp[0].
                Leave("TextClientAge", "60");
                Leave("TextPrem1", "100000");
                body();
            }
            catch (Exception e) { failed = e; }
            // Closing happens whether the body passed or failed, so DoForm always returns and the
            // failure can be rethrown.
            after = 0;
            form.DialogResult = DialogResult.Cancel;
        };
        Timer t = new Timer { Interval = 100 };
        t.Tick += delegate
        {
            Form dialog = null;
            bool box = false;
            // Iterates a copy, because setting DialogResult on a box can close it and change
            // Application.OpenForms mid-loop.
            foreach (Form f in new ArrayList(Application.OpenForms))
                if (!f.Visible || f == form) continue;
                else if (f.GetType() != typeof(Form)) dialog = f;
                else
                {
                    box = true;
                    // The first button's result is kept unless a later one returns No, which then
                    // wins; a box without buttons is given None.
                    DialogResult answer = DialogResult.None;
                    foreach (Control c in f.Controls)
                        if (c is Label) boxes.Add(c.Text);
                        else if (c is Button && (answer == DialogResult.None || ((Button)c).DialogResult == DialogResult.No)) answer = ((Button)c).DialogResult;
                    f.DialogResult = answer;
                }
            // Once the body is done, the close is requested again every 30 ticks (about 3 seconds)
            // in case an earlier request left the form open.
            if (after >= 0 && ++after % 30 == 0) form.DialogResult = DialogResult.Cancel;
            // Mono fires no tick while one runs: a step runs outside it, so its own boxes are answered.
            if (dialog != null && !box && !busy && steps.Count > 0)
            {
                busy = true;
                dialog.BeginInvoke((Action<Form>)delegate (Form f)
                {
                    try { ((Action<Form>)steps.Dequeue())(f); }
                    catch (Exception e) { failed = e; f.DialogResult = DialogResult.Cancel; }
                    busy = false;
                }, dialog);
            }
        };
        t.Start();
        // DoForm shows the form modally and does not return until it closes, so every test body
        // runs inside its message loop.
        form.DoForm(new Form(), ProdFormMode.Stand, new Packet(), new Packet(), new Packet(), new Packet(), new Packet(), new Packet(), new Canvas(), new ArrayList(), null, null, null);
        t.Dispose();
        if (failed != null) throw new Exception("In the form: " + failed.GetBaseException().Message, failed);
    }

    // A Find dialog: the ages marked to solve, the target, then OK.
    Action<Form> Find(int basis, int age, decimal amount, params int[] marked)
    {
        return delegate (Form f)
        {
            // Writing -1 at row 0 for an age is how the step marks that age to solve.
            foreach (int a in marked) Set(f, "Item", -1m, 0, a);
            // Basis 0 is used with the premium Find and 1 with the withdrawal Find in the tests
            // below.
            Set(f, "Basis", basis); Set(f, "TargetAge", age); Set(f, "TargetAmount", amount);
            f.DialogResult = DialogResult.OK;
        };
    }

    [Fact]
    public void ViewTakesTheWithdrawalOfEachYearAndPutsItBack()
    {
        Run(delegate
        {
            Leave("TextWithAmount", "2000");
            steps.Enqueue((Action<Form>)delegate (Form f)
            {
                // A typed withdrawal of 2000 shows in the dialog up to index 99 and is 0 at index
                // 100.
                Assert.Equal(new object[] { "FormViewOutlay", 2000m, 0m }, new[] { f.Name, Get(f, "Item", 0, 99), Get(f, "Item", 0, 100) });
                Set(f, "Item", 5000m, 0, 61);
                f.DialogResult = DialogResult.OK;
            });
            Call("PushViewWith_Click");
            // Index 61 takes the 5000 set in the dialog while its neighbours keep 2000, and the
            // single amount box is then disabled.
            Assert.Equal(new[] { 2000m, 5000m, 2000m }, Slice("ModalWithdrawals", 60, 63));
            Assert.False(C<TextBox>("TextWithAmount").Enabled);
            // Cancel leaves the withdrawals as they were.
            steps.Enqueue((Action<Form>)delegate (Form f) { Set(f, "Item", 0m, 0, 61); f.DialogResult = DialogResult.Cancel; });
            Call("PushViewWith_Click");
            Assert.Equal(5000m, C<decimal[]>("ModalWithdrawals")[61]);
        });
    }

    [Fact]
    public void FindPremiumFillsTheMarkedYearsToReachTheTarget()
    {
        Run(delegate
        {
            // Marks indices 61 and 62 and asks for 300000 at age 70.
            steps.Enqueue(Find(0, 70, 300000m, 61, 62));
            Call("PushFindPrem_Click");
            decimal[] mp = Slice("ModalPremiums", 60, 64);
            // The two marked years get the same positive premium, index 63 gets none and the first
            // premium stays; the array text is the failure message.
            Assert.True(mp[1] > 0m && mp[1] == mp[2] && mp[3] == 0m && mp[0] == 100000m, string.Join(" ", mp));
            C<TabControl>("TabMain").SelectedTab = C<TabPage>("PageSummary");
            // The output value at index 69 must land within one unit of the 300000 target.
            Assert.InRange(C<Packet>("DataOut").GetDecimal("GSV", 69), 299999m, 300001m);
            // A target the first premium reaches alone needs no more.
            steps.Enqueue(Find(0, 70, 1000m, 61));
            Call("PushFindPrem_Click");
            // The last box answered holds the message for a target the existing premium already
            // meets.
            Assert.Equal("No premium is required to reach the target.", boxes[boxes.Count - 1]);
        });
    }

    [Fact]
    public void FindWithdrawalFillsTheMarkedYearsToReachTheTarget()
    {
        Run(delegate
        {
            // Marks the nine indices 61 to 69 for a target of 80000 at age 70.
            steps.Enqueue(Find(1, 70, 80000m, 61, 62, 63, 64, 65, 66, 67, 68, 69));
            Call("PushFindWith_Click");
            decimal[] mw = Slice("ModalWithdrawals", 60, 71);
            // Index 60 gets no withdrawal, the first and last marked indices get the same positive
            // amount, and index 70 gets none.
            Assert.True(mw[0] == 0m && mw[1] > 0m && mw[1] == mw[9] && mw[10] == 0m, string.Join(" ", mw));
            C<TabControl>("TabMain").SelectedTab = C<TabPage>("PageSummary");
            Assert.InRange(C<Packet>("DataOut").GetDecimal("ISV", 69), 79999m, 80001m);
            // More than the premium grows to without withdrawals cannot be reached.
            steps.Enqueue(Find(1, 70, 5000000m, 61));
            Call("PushFindWith_Click");
            Assert.Equal("The target cannot be reached if any withdrawal is taken.", boxes[boxes.Count - 1]);
        });
    }

    [Fact]
    public void FindRefusesOkWithNoYearMarkedAndKeepsTheCentsOfATypedTarget()
    {
        object typed = null;
        Run(delegate
        {
            // With no age marked, OK is refused with a box and the dialog stays open, so the
            // second step runs on that same dialog.
            steps.Enqueue(Find(0, 70, 300000m));
            steps.Enqueue((Action<Form>)delegate (Form f)
            {
                f.Controls.Find("TextAmount", true)[0].Text = "1234.56";
                // The dialog's own Leave handler is raised so TargetAmount is read after the typed
                // text has been taken up.
                f.GetType().GetMethod("TextAmount_Leave", Any).Invoke(f, new object[] { null, EventArgs.Empty });
                typed = Get(f, "TargetAmount");
                f.DialogResult = DialogResult.Cancel;
            });
            Call("PushFindPrem_Click");
            // The refusal was the first box, both steps were used, index 61 got no premium, and
            // the typed cents survive in TargetAmount.
            Assert.Equal(new object[] { "Select the age(s) to find.", 0, 0m, 1234.56m }, new object[] { boxes[0], steps.Count, C<decimal[]>("ModalPremiums")[61], typed });
        });
    }
}
