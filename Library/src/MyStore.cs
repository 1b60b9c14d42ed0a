/*
 * Keeps each record as one file with FileStore.Ext in PathToStore and drives the dialogs around
 * them. List reads every file to fill the rows of the Open dialog; Stored maps a typed name onto
 * the casing of a file already there; NameError checks a name before Save As accepts it. Backup
 * packs every stored file into one compressed ResFile, and Restore extracts the entries whose
 * names end in the extension back into the folder. Failures in Load, Save, Backup and Restore are
 * shown with MyMessageBox and not passed to the caller.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace Library
{
    /// <summary>
    /// A program's named records, each a list of tagged packets kept by FileStore in the folder
    /// FileDir of the build's data folder, with the dialogs that open, name, back up and restore
    /// them. Columns lists "Heading\tTag/Key" (that value of the packet so tagged) or a heading
    /// alone (the record's name); DefName, when CanDef, names the record a new one starts from.
    /// </summary>
    public class MyStore
    {
        /// <summary>
        /// Passed with WorkPathType.Local to WorkPath.FolderBuild to find the data folder that
        /// PathToStore extends.
        /// </summary>
        public string TheGate = string.Empty;
        public string TheBuild = string.Empty;
        /// <summary>
        /// The name of the subfolder of the records, also used as the default name of a backup
        /// file.
        /// </summary>
        public string FileDir = string.Empty;
        public bool CanDef;
        /// <summary>
        /// Compared without regard to case; the Default button of Select changes it, and the caller
        /// keeps it.
        /// </summary>
        public string DefName = string.Empty;
        public ArrayList Columns = new ArrayList();

        public string PathToStore
        {
            // The path ends with a separator, so a record name and FileStore.Ext can be appended
            // directly.
            get { return WorkPath.FolderBuild(WorkPathType.Local, TheGate, TheBuild) + FileDir + Path.DirectorySeparatorChar; }
        }

        public void Make()
        {
            // CreateDirectory does nothing when the folder is there, so Make can run before every
            // write.
            Directory.CreateDirectory(PathToStore);
        }

        // The name picked from the list of records, or "" when cancelled.
        public string Select(Form owner, InitFile init, XmlElement lang, float factor)
        {
            using (Form f = Dialog("Open", factor))
            {
                int pad = f.Font.Height;
                ListView list = new ListView();
                list.View = View.Details;
                list.FullRowSelect = true;
                list.MultiSelect = false;
                list.HideSelection = false;
                list.Bounds = new Rectangle(pad, pad, pad * 40, pad * 16);
                // Each column gets an equal share of the list width less 4 pixels: with pad 16 and
                // three columns, (640 - 4) / 3 = 212 pixels each.
                foreach (string c in Columns) list.Columns.Add(c.Split('\t')[0], (pad * 40 - 4) / Columns.Count);
                // The rows come sorted by name without regard to case; the row's texts fill the
                // item, and the name goes into Tag, which is what the dialog returns.
                SortedList rows = List();
                foreach (DictionaryEntry e in rows)
                {
                    ListViewItem item = new ListViewItem((string[])e.Value);
                    item.Tag = e.Key;
                    if (string.Compare((string)e.Key, DefName, true) == 0) item.Font = new Font(f.Font, FontStyle.Bold);
                    list.Items.Add(item);
                }
                f.Controls.Add(list);
                Button cancel = Add(f, "Cancel", DialogResult.Cancel, list.Right - pad * 5, list.Bottom + pad);
                Button open = Add(f, "Open", DialogResult.OK, cancel.Left - pad * 5 - pad / 2, cancel.Top);
                f.AcceptButton = open;
                f.CancelButton = cancel;
                // Open stays disabled until a row is selected, so Enter cannot close the dialog
                // with OK and no choice.
                open.Enabled = false;
                list.SelectedIndexChanged += delegate { open.Enabled = list.SelectedItems.Count > 0; };
                list.DoubleClick += delegate { if (list.SelectedItems.Count > 0) open.PerformClick(); };
                if (CanDef)
                {
                    // The default toggles: the record picked becomes it, or stops being it.
                    Button def = Add(f, "Default", DialogResult.None, open.Left - pad * 5 - pad / 2, open.Top);
                    // The Default button has DialogResult.None, so clicking it leaves the dialog
                    // open; every item's font is reset, because the row that was the default can
                    // be any row.
                    def.Click += delegate
                    {
                        if (list.SelectedItems.Count == 0) return;
                        string name = (string)list.SelectedItems[0].Tag;
                        DefName = string.Compare(name, DefName, true) == 0 ? string.Empty : name;
                        foreach (ListViewItem item in list.Items)
                            item.Font = new Font(f.Font, string.Compare((string)item.Tag, DefName, true) == 0 ? FontStyle.Bold : FontStyle.Regular);
                    };
                }
                f.ClientSize = new Size(list.Right + pad, cancel.Bottom + pad);
                // Cancel, closing the window, or OK with nothing selected all give "".
                if (f.ShowDialog(owner) != DialogResult.OK || list.SelectedItems.Count == 0) return string.Empty;
                return (string)list.SelectedItems[0].Tag;
            }
        }

        // An unreadable record is reported and gives no packets.
        public ArrayList Load(Form owner, InitFile init, XmlElement lang, float factor, string path)
        {
            try
            {
                return FileStore.Load(PathToStore, path);
            }
            catch (Exception ex)
            {
                // Only the exception's message is shown, under the caption "Open".
                MyMessageBox.Show(owner, ex.Message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Error, factor, lang);
                return new ArrayList();
            }
        }

        // The name a record is to be saved under, or "" when cancelled; a name already stored
        // is taken only when the user agrees to replace that record.
        public string NameTag(Form owner, InitFile init, XmlElement lang, float factor)
        {
            using (Form f = Dialog("Save As", factor))
            {
                int pad = f.Font.Height;
                Label l = new Label();
                l.Text = "Name:";
                l.Bounds = new Rectangle(pad, pad, pad * 20, pad + 4);
                TextBox text = new TextBox();
                text.Bounds = new Rectangle(pad, l.Bottom, pad * 20, pad);
                f.Controls.Add(l);
                f.Controls.Add(text);
                Button cancel = Add(f, "Cancel", DialogResult.Cancel, text.Right - pad * 5, text.Bottom + pad);
                // OK has DialogResult.None, so the dialog stays open until its handler sets the
                // result; a bad name or a refused replace leaves it open for another try.
                Button ok = Add(f, "OK", DialogResult.None, cancel.Left - pad * 5 - pad / 2, cancel.Top);
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                ok.Click += delegate
                {
                    // The name is trimmed before it is checked, and the check for an existing file
                    // goes through Stored, so "smith" finds "Smith" and asks before replacing it.
                    string name = text.Text.Trim(), error = NameError(name);
                    if (error.Length > 0)
                        MyMessageBox.Show(f, error, f.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, factor, lang);
                    else if (!File.Exists(PathToStore + Stored(name) + FileStore.Ext)
                        || MyMessageBox.Show(f, "\"" + name + "\" is stored already. Replace it?", f.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, factor, lang) == DialogResult.Yes)
                        f.DialogResult = DialogResult.OK;
                };
                f.ClientSize = new Size(text.Right + pad, cancel.Bottom + pad);
                // The text that is returned is what was typed, trimmed, not the stored casing;
                // Save maps it through Stored.
                return f.ShowDialog(owner) == DialogResult.OK ? text.Text.Trim() : string.Empty;
            }
        }

        // A failure is reported; the record is then not saved.
        public void Save(Form owner, InitFile init, XmlElement lang, float factor, string name, ArrayList packets)
        {
            try
            {
                // Make comes first, so the first save creates the folder; Stored keeps an existing
                // file's casing, so saving "smith" over "Smith" writes the same file.
                Make();
                FileStore.Save(PathToStore, Stored(name), packets);
            }
            catch (Exception ex)
            {
                MyMessageBox.Show(owner, ex.Message, "Save", MessageBoxButtons.OK, MessageBoxIcon.Error, factor, lang);
            }
        }

        public void Backup(Form owner, InitFile init, XmlElement lang, float factor)
        {
            using (SaveFileDialog d = new SaveFileDialog())
            {
                d.Filter = "Backup (*.NETRes)|*.NETRes";
                d.FileName = FileDir + ".NETRes";
                if (d.ShowDialog(owner) != DialogResult.OK) return;
                // Report runs the job and shows either the count or the error message.
                Report(owner, "Backup", lang, factor, delegate { return "Files saved to the backup: " + BackupFile(d.FileName); });
            }
        }

        // Each record of the backup replaces the stored one of its name; the others stay.
        public void Restore(Form owner, InitFile init, XmlElement lang, float factor)
        {
            using (OpenFileDialog d = new OpenFileDialog())
            {
                d.Filter = "Backup (*.NETRes)|*.NETRes";
                if (d.ShowDialog(owner) != DialogResult.OK) return;
                Report(owner, "Restore", lang, factor, delegate { return "Files restored: " + RestoreFile(d.FileName); });
            }
        }

        internal int BackupFile(string file)
        {
            Make();
            // The backup takes every file in the folder with the extension; the count returned is
            // the number of files found.
            string[] files = Directory.GetFiles(PathToStore, "*" + FileStore.Ext);
            ResFile res = new ResFile();
            res.Make(file);
            res.Insert(file, files, ResCompress.On);
            return files.Length;
        }

        internal int RestoreFile(string file)
        {
            Make();
            int count = 0;
            // Entry names may carry folders, so only the file name is kept; entries without the
            // extension are skipped and not counted.
            foreach (ResFileDirEntry e in new ResFile().GetDir(file).Directory)
            {
                string name = Path.GetFileName(e.Name);
                if (!name.EndsWith(FileStore.Ext, StringComparison.OrdinalIgnoreCase)) continue;
                // The name goes through Stored, so an entry "smith" overwrites an existing "Smith"
                // file and no second file of the same name in another case is made.
                name = Stored(name.Substring(0, name.Length - FileStore.Ext.Length));
                // The source is the backup file and the entry name joined by "|".
                new ResLoad().Extract(file + "|" + e.Name, PathToStore + name + FileStore.Ext);
                count++;
            }
            return count;
        }

        // The records by name, each with the texts of its columns; an unreadable one lists blank.
        internal SortedList List()
        {
            SortedList result = new SortedList(StringComparer.OrdinalIgnoreCase);
            // A missing folder gives an empty list and is not created here.
            if (!Directory.Exists(PathToStore)) return result;
            foreach (string file in Directory.GetFiles(PathToStore, "*" + FileStore.Ext))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                ArrayList packets;
                // An unreadable file gets no packets, so its tagged columns stay blank while a
                // name column still shows the name.
                try { packets = FileStore.Load(PathToStore, name); }
                catch { packets = new ArrayList(); }
                string[] row = new string[Columns.Count];
                for (int c = 0; c < row.Length; c++)
                {
                    string[] column = ((string)Columns[c]).Split('\t');
                    // A column without a tab shows the record's name; a tagged column starts
                    // blank.
                    row[c] = column.Length < 2 ? name : string.Empty;
                    if (column.Length < 2) continue;
                    // "Age\tClient/Age" looks for packets tagged "Client" without regard to case
                    // and takes their "Age" value; when several packets match, the last one wins.
                    string[] key = column[1].Split('/');
                    foreach (Packet p in packets)
                        if (p.Tag is string && string.Compare((string)p.Tag, key[0], true) == 0) row[c] = p.GetString(key[1]);
                }
                result[name] = row;
            }
            return result;
        }

        // Names match without regard to case, as in the file names of Windows: the stored
        // record that a name matches, or the name itself.
        string Stored(string name)
        {
            // The first file whose name matches without regard to case gives its own casing; with
            // no folder or no match, the name is kept as typed.
            if (Directory.Exists(PathToStore))
                foreach (string file in Directory.GetFiles(PathToStore, "*" + FileStore.Ext))
                    if (string.Compare(Path.GetFileNameWithoutExtension(file), name, true) == 0) return Path.GetFileNameWithoutExtension(file);
            return name;
        }

        // Why a name can't name a stored file, or "" when it can.
        internal static string NameError(string name)
        {
            if (name.Length == 0) return "Enter a name.";
            // The fixed list covers the characters Windows forbids; the platform list adds control
            // characters and any others it holds.
            if (name.IndexOfAny("\\/:*?\"<>|".ToCharArray()) >= 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return "A name may not hold any of \\ / : * ? \" < > |";
            return string.Empty;
        }

        delegate string Job();

        static void Report(Form owner, string caption, XmlElement lang, float factor, Job job)
        {
            string text;
            MessageBoxIcon icon = MessageBoxIcon.Information;
            // An exception from the job turns into its message, shown with the error icon in place
            // of the information icon.
            try { text = job(); }
            catch (Exception ex) { text = ex.Message; icon = MessageBoxIcon.Error; }
            MyMessageBox.Show(owner, text, caption, MessageBoxButtons.OK, icon, factor, lang);
        }

        static Form Dialog(string caption, float factor)
        {
            Form f = new Form();
            f.Text = caption;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            // These dialogs center on their owner, unlike MyMessageBox, which centers on the
            // screen.
            f.StartPosition = FormStartPosition.CenterParent;
            f.MinimizeBox = f.MaximizeBox = f.ShowInTaskbar = false;
            f.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, SystemFonts.MessageBoxFont.Size * (factor <= 0 ? 1f : factor));
            return f;
        }

        static Button Add(Form f, string text, DialogResult result, int x, int y)
        {
            Button b = new Button();
            b.Text = text;
            b.DialogResult = result;
            // Buttons are 5 by 2 font heights, the same size as those of MyMessageBox, so the
            // layouts that step by pad * 5 line up.
            b.Bounds = new Rectangle(x, y, f.Font.Height * 5, f.Font.Height * 2);
            f.Controls.Add(b);
            return b;
        }
    }
}
