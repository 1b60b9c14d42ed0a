using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
    /// <summary>
    /// A message box drawn in the program's own font size: the text and buttons grow with the
    /// font factor of View > Font Size. The language element is accepted for the callers' sake;
    /// the button words are the system's.
    /// </summary>
    public static class MyMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, float factor, XmlElement lang)
        {
            using (Form f = new Form())
            {
                f.Text = caption;
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.StartPosition = FormStartPosition.CenterParent;
                f.MinimizeBox = f.MaximizeBox = f.ShowInTaskbar = false;
                f.AutoSize = true;
                f.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                f.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, SystemFonts.MessageBoxFont.Size * (factor <= 0 ? 1f : factor));
                FlowLayoutPanel all = new FlowLayoutPanel();
                all.FlowDirection = FlowDirection.TopDown;
                all.AutoSize = true;
                all.Padding = new Padding(12);
                Label l = new Label();
                l.Text = text;
                l.AutoSize = true;
                l.MaximumSize = new Size((int)(400 * Math.Max(1f, factor)), 0);
                l.Margin = new Padding(0, 0, 0, 12);
                all.Controls.Add(l);
                FlowLayoutPanel row = new FlowLayoutPanel();
                row.AutoSize = true;
                row.Anchor = AnchorStyles.Right;
                DialogResult[] results;
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: results = new DialogResult[] { DialogResult.OK, DialogResult.Cancel }; break;
                    case MessageBoxButtons.YesNo: results = new DialogResult[] { DialogResult.Yes, DialogResult.No }; break;
                    case MessageBoxButtons.YesNoCancel: results = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                    case MessageBoxButtons.RetryCancel: results = new DialogResult[] { DialogResult.Retry, DialogResult.Cancel }; break;
                    case MessageBoxButtons.AbortRetryIgnore: results = new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                    default: results = new DialogResult[] { DialogResult.OK }; break;
                }
                foreach (DialogResult r in results)
                {
                    Button b = new Button();
                    b.Text = r.ToString();
                    b.DialogResult = r;
                    b.AutoSize = true;
                    row.Controls.Add(b);
                    if (f.AcceptButton == null) f.AcceptButton = b;
                    if (r == DialogResult.Cancel || r == DialogResult.No || results.Length == 1) f.CancelButton = b;
                }
                all.Controls.Add(row);
                f.Controls.Add(all);
                // The icon kind shows in the title bar.
                f.Icon = icon == MessageBoxIcon.Error ? SystemIcons.Error : icon == MessageBoxIcon.Warning ? SystemIcons.Warning
                    : icon == MessageBoxIcon.Question ? SystemIcons.Question : SystemIcons.Information;
                return f.ShowDialog(owner);
            }
        }
    }
}
