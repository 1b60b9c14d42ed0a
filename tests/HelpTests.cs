using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Library;
using Xunit;

// FormMPDA's Help menu and home-office lock as its handlers call them, on what the build ships
// into the install folder; each dialog is driven by a timer, as a user would click it.
public class HelpTests
{
    static readonly string RPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/"));

    // Shows a dialog and runs a step on each tick of one timer; another reads and closes each
    // error message box that opens, as Mono fires no timer inside its own tick.
    static DialogResult Drive(ArrayList said, EventHandler step, Func<DialogResult> show)
    {
        Timer boxes = new Timer(), steps = new Timer();
        boxes.Interval = steps.Interval = 50;
        boxes.Tick += delegate
        {
            foreach (Form f in new ArrayList(Application.OpenForms))
                if (f.Visible && f.Text == "Error") { said.Add(f.Controls[0].Text); f.Close(); }
        };
        steps.Tick += step;
        boxes.Start();
        steps.Start();
        try { return show(); }
        finally { boxes.Dispose(); steps.Dispose(); }
    }

    [Fact]
    public void TheTutorialPlaysEachPageOfItsFile()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(folder);
        InitFile init = new InitFile();
        init.FileSave(folder + "FormMPDA.Init");
        FormShow fs = new FormShow();
        fs.RPath = RPath;
        fs.Init.Parent = init;
        fs.TheShow.FileIn(RPath + "Help\\Tutor_MPDA.NETPresent");
        ArrayList seen = new ArrayList();
        Drive(seen, delegate
        {
            seen.Add(fs.Controls["ShowTitle"].Text);
            Button next = (Button)fs.Controls["PushNext"];
            (next.Enabled ? next : (Button)fs.Controls["PushClose"]).PerformClick();
        }, delegate { fs.DoShow(null); return fs.DialogResult; });
        XmlDocument d = new XmlDocument();
        d.Load(RPath + "Help/Tutor_MPDA.NETPresent");
        ArrayList titles = new ArrayList();
        foreach (XmlElement page in d.DocumentElement.SelectNodes("Page")) titles.Add(page.GetAttribute("Title"));
        Assert.Equal(titles.ToArray(), seen.ToArray());
        Assert.True(File.Exists(folder + "FormShow.Init"));
    }

    [Fact]
    public void HelpContentsHandsTheHelpPageToTheBrowser()
    {
        string target = RPath + "Help\\Help_MPDA.html", cwd = Environment.CurrentDirectory;
        File.Delete(RPath + "IExplore.log");
        Assert.True(File.Exists(target));
        // As FormMPDA's ShowHelpFile starts it, from the install folder.
        Environment.CurrentDirectory = RPath;
        try { Process.Start("IExplore.exe", "\"" + target + "\"").WaitForExit(); }
        finally { Environment.CurrentDirectory = cwd; }
        Assert.Equal(target, File.ReadAllText(RPath + "IExplore.log").Trim());
    }

    [Fact]
    public void HomeOfficeRefusesAnEmptyAndAWrongPasswordAndStaysLocked()
    {
        // FormMPDA ships no password, so it hands the dialog an empty one.
        Assert.DoesNotContain("UnlockPass", new ResLoad().LoadString(RPath + "FormMPDA.NETRes|Initialize.Init"));
        FormMPDA.FormUnlock fu = new FormMPDA.FormUnlock(1f, string.Empty);
        string[] typed = { string.Empty, "wrong" };
        int n = 0;
        ArrayList said = new ArrayList();
        Assert.Equal(DialogResult.Cancel, Drive(said, delegate
        {
            if (n == typed.Length) { ((Button)fu.Controls["PushCancel"]).PerformClick(); return; }
            fu.Controls["TextPassword"].Text = typed[n++];
            ((Button)fu.Controls["PushOK"]).PerformClick();
        }, fu.ShowDialog));
        Assert.Equal(new object[] { "Enter the password.", "Incorrect password." }, said.ToArray());
    }
}
