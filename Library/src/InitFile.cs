using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// A file of named tokens, one "Name=Value" a line; a line that starts with ';' is a comment.
    /// A name that is not a rooted path is taken in the folder of the Parent's file, so a dialog
    /// keeps its own file beside its program's ("FormFindOutlay.Init" beside "FormMPDA.Init").
    /// </summary>
    public class InitFile
    {
        public InitFile Parent;
        string FilePath;
        Hashtable Tokens;

        public InitFile()
        {
            FilePath = string.Empty;
            Tokens = new Hashtable(StringComparer.OrdinalIgnoreCase);
        }

        // The file's path is kept even when it cannot be read, so a child can still find its
        // folder after a first start with no file. A child's file that is not there yet (a
        // dialog's first open) loads no tokens; FileSave makes it.
        public void FileLoad(string name)
        {
            FilePath = Resolve(name);
            if (Parent != null && !File.Exists(FilePath)) FileText(string.Empty);
            else FileText(File.ReadAllText(FilePath));
        }

        public void FileSave(string name)
        {
            FilePath = Resolve(name);
            StringBuilder b = new StringBuilder();
            foreach (DictionaryEntry e in Tokens)
                b.Append((string)e.Key).Append('=').Append((string)e.Value).Append("\r\n");
            File.WriteAllText(FilePath, b.ToString());
        }

        public void FileText(string text)
        {
            Tokens.Clear();
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line[0] == ';' || eq <= 0) continue;
                Tokens[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        string Resolve(string name)
        {
            if (Path.IsPathRooted(name)) return name;
            for (InitFile p = Parent; p != null; p = p.Parent)
                if (p.FilePath.Length > 0) return Path.Combine(Path.GetDirectoryName(p.FilePath), name);
            return Path.GetFullPath(name);
        }

        public bool Exists(string name)
        {
            return Tokens.ContainsKey(name);
        }

        public string GetString(string name)
        {
            string s = (string)Tokens[name];
            return s == null ? string.Empty : s;
        }

        public int GetInt32(string name)
        {
            return MyConvert.ToInt32(GetString(name));
        }

        public decimal GetDecimal(string name)
        {
            decimal result;
            return decimal.TryParse(GetString(name), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0m;
        }

        public bool GetBoolean(string name)
        {
            return MyConvert.ToBoolean(GetString(name));
        }

        public void TokenSet(string name, object value)
        {
            Tokens[name] = value is decimal ? ((decimal)value).ToString(CultureInfo.InvariantCulture) : MyConvert.ToString(value);
        }

        public void TokenClear(string name)
        {
            Tokens.Remove(name);
        }

        // The window's place and size, as FormSave kept them.
        public void FormLoad(Form form)
        {
            if (!Exists("FormWidth")) return;
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new System.Drawing.Rectangle(GetInt32("FormLeft"), GetInt32("FormTop"), GetInt32("FormWidth"), GetInt32("FormHeight"));
            if (GetBoolean("FormMaximized")) form.WindowState = FormWindowState.Maximized;
        }

        public void FormSave(Form form)
        {
            System.Drawing.Rectangle r = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            TokenSet("FormLeft", r.Left);
            TokenSet("FormTop", r.Top);
            TokenSet("FormWidth", r.Width);
            TokenSet("FormHeight", r.Height);
            TokenSet("FormMaximized", form.WindowState == FormWindowState.Maximized);
        }
    }
}
