using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Library;
using Xunit;

// FormMPDA's Help menu, its first-start tutorial and its home-office lock, through the form's own
// handlers as FormMPDATests runs it; each dialog they open is driven by a timer, as a user would.
public partial class FormMPDATests
{
    // Runs step on each tick with each open dialog of the named type, until disposed.
    static Timer Steps(string type, Action<Form> step)
    {
        Timer t = new Timer { Interval = 100 };
        t.Tick += delegate { foreach (Form d in new ArrayList(Application.OpenForms)) if (d.Visible && d.GetType().Name == type) step(d); };
        t.Start();
        return t;
    }

    // Pages through the tutorial to its end, keeping each page's title (once: a click is lost while
    // a dialog of another test keeps the form disabled).
    static Timer Tutorial(ArrayList seen)
    {
        return Steps("FormShow", d =>
        {
            string title = d.Controls["ShowTitle"].Text;
            if (seen.Count == 0 || (string)seen[seen.Count - 1] != title) seen.Add(title);
            Button next = (Button)d.Controls["PushNext"];
            (next.Enabled ? next : (Button)d.Controls["PushClose"]).PerformClick();
        });
    }

    static object[] Titles()
    {
        XmlDocument x = new XmlDocument();
        x.Load(Install + "Help/Tutor_MPDA.NETPresent");
        ArrayList titles = new ArrayList();
        foreach (XmlElement page in x.DocumentElement.SelectNodes("Page")) titles.Add(page.GetAttribute("Title"));
        return titles.ToArray();
    }

    [Fact]
    public void HelpContentsHandsTheHelpPageToTheBrowser()
    {
        string log = Install + "IExplore.log", cwd = Environment.CurrentDirectory, said = "";
        File.Delete(log);
        // The browser is found in the install folder, where a user starts the program.
        Environment.CurrentDirectory = Install;
        try { Run(ProdFormMode.Stand, delegate { Call("MainHelpContents_Click", null, EventArgs.Empty); }); }
        finally { Environment.CurrentDirectory = cwd; }
        for (int i = 0; i < 100 && said.Length == 0; i++, System.Threading.Thread.Sleep(100)) if (File.Exists(log)) said = File.ReadAllText(log);
        Assert.Equal(Install + "Help\\Help_MPDA.html", said.Trim());
    }

    [Fact]
    public void HelpTutorialPlaysEachPage()
    {
        ArrayList seen = new ArrayList();
        using (Tutorial(seen)) Run(ProdFormMode.Stand, delegate { Call("MainHelpTutorial_Click", null, EventArgs.Empty); });
        Assert.Equal(Titles(), seen.ToArray());
    }

    [Fact]
    public void TheFirstStartPlaysTheTutorialOnce()
    {
        // The first start asks for the update (No ends it); once updated, the next start plays it.
        Run(ProdFormMode.Stand, delegate { }, fresh: true);
        string first = File.ReadAllText(Folder + "FormMPDA.Init");
        ArrayList seen = new ArrayList();
        using (Tutorial(seen)) Run(ProdFormMode.Stand, delegate { }, init: first);
        Assert.Equal(Titles(), seen.ToArray());
        Assert.DoesNotContain("AutoTutorial", File.ReadAllText(Folder + "FormMPDA.Init"));
    }

    [Fact]
    public void HelpAboutShowsTheVersionAndTheNextUpdate()
    {
        ArrayList lines = new ArrayList();
        Run(ProdFormMode.Stand, delegate
        {
            using (Steps("FormAbout", d => { lines.Add(d.Text); foreach (Control c in d.Controls) if (c is Label) lines.Add(c.Text); d.Close(); }))
                Call("MainHelpAbout_Click", null, EventArgs.Empty);
        });
        Assert.Equal(new object[] { "About Flexible Annuity", "Version " + FormType.Assembly.GetName().Version,
            "Next update check: " + DateTime.Now.AddDays(1).ToShortDateString() }, lines.GetRange(0, 3).ToArray());
    }

    [Fact]
    public void CtrlF1RefusesAnEmptyAndAWrongPasswordAndStaysLocked()
    {
        string[] typed = { "", "wrong" };
        Run(ProdFormMode.Stand, delegate
        {
            // Each entry until its refusal is seen, then Cancel.
            using (Steps("FormUnlock", d =>
            {
                if (boxes.Count == typed.Length) { ((Button)d.Controls["PushCancel"]).PerformClick(); return; }
                d.Controls["TextPassword"].Text = typed[boxes.Count];
                ((Button)d.Controls["PushOK"]).PerformClick();
            }))
                Call("FormMPDA_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.F1));
            Assert.False(C<bool>("HomeOffice"));
        });
        Assert.Equal(new object[] { "Enter the password.", "Incorrect password." }, boxes.GetRange(0, 2).ToArray());
        // The dialog made to hand its texts to a language element opens as well (Mono hands a
        // failure of its Load to ThreadException).
        XmlDocument lang = new XmlDocument();
        lang.LoadXml("<Lang />");
        Exception failed = null;
        System.Threading.ThreadExceptionEventHandler caught = (s, e) => failed = e.Exception;
        Application.ThreadException += caught;
        using (Form unlock = (Form)Activator.CreateInstance(FormType.Assembly.GetType("FormMPDA.FormUnlock"), lang.DocumentElement)) { unlock.Show(); unlock.Close(); }
        Application.ThreadException -= caught;
        Assert.Null(failed);
        Assert.Equal("Unlock", lang.DocumentElement["FormUnlock"]["LabelUnlock"].GetAttribute("Text"));
    }
}
