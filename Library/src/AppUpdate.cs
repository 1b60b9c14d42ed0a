using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
    /// <summary>
    /// NetIllegal: no internet update for this build; TimeIllegal: not due yet; Test: due.
    /// </summary>
    public enum UpdateAction { NetIllegal, TimeIllegal, Test }

    /// <summary>
    /// The internet update of a program: when the last one ran (kept per gate and build in the
    /// user's folder for that build), whether the next is due, the question, and the start of the
    /// updater NETUpdate.exe from the program folder with the service settings. The updater
    /// brings the folder up to date and starts the program again.
    /// </summary>
    public static class AppUpdate
    {
        static string LastFile(string gate, string build)
        {
            string folder = WorkPath.FolderBuild(WorkPathType.Local, gate, build);
            Directory.CreateDirectory(folder);
            return folder + "AppUpdate.Init";
        }

        // The ticks of the last update, 0 when none is on record (an update is then due).
        public static long LastGet(string gate, string build)
        {
            InitFile f = new InitFile();
            try { f.FileLoad(LastFile(gate, build)); }
            catch { }
            return (long)f.GetDecimal("UpdateLast");
        }

        public static void LastSet(string gate, string build, long ticks)
        {
            InitFile f = new InitFile();
            f.TokenSet("UpdateLast", ticks);
            f.FileSave(LastFile(gate, build));
        }

        // delay is "DayCount=n". A last time below 0 forbids the update, 0 makes it due; next gets
        // the day the next check falls due.
        public static UpdateAction UpdateTest(string delay, long last, ref string next)
        {
            next = string.Empty;
            if (last < 0L) return UpdateAction.NetIllegal;
            InitFile f = new InitFile();
            f.FileText(delay);
            DateTime due = last == 0L ? DateTime.Now : new DateTime(last).AddDays(f.GetInt32("DayCount"));
            next = due.ToShortDateString();
            return DateTime.Now >= due ? UpdateAction.Test : UpdateAction.TimeIllegal;
        }

        public static DialogResult UpdateAsk(Form the_parent, XmlElement lang, float factor, ProxySetup p_setup, bool at_start)
        {
            string text = at_start ? "It is time to check for an update of this program over the internet.  Check now?  No closes the program; it asks again at the next start."
                : "Check for an update of this program over the internet now?";
            return MyMessageBox.Show(the_parent, text, "Internet Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question, factor, lang);
        }

        // Throws when the updater cannot be started.
        public static void Invoke(Form the_parent, XmlElement lang, ProxySetup p_setup, string url, int timeout, string gate, string key, string build, string rpath)
        {
            string updater = rpath + "NETUpdate.exe";
            if (!File.Exists(updater)) throw new Exception("The updater " + updater + " is missing.");
            Assembly program = Assembly.GetEntryAssembly();
            string app = program == null ? "Null" : Path.GetFileName(program.Location);
            ProcessStartInfo start = new ProcessStartInfo(updater, timeout + " \"" + url + "\" \"" + gate + "\" \"" + key + "\" \"" + build + "\" \"" + app + "\"");
            start.UseShellExecute = false;
            start.WorkingDirectory = rpath;
            Process.Start(start);
        }
    }
}
