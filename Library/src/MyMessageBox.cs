/*
 * Builds and shows its own modal dialog in place of the system message box, with a font scaled by
 * factor. The font height sets the padding and the button size, the text is measured with word
 * wrap, and the buttons are laid out right-aligned under the label. The call returns the
 * DialogResult of the button that closed the dialog.
 */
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
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MinimizeBox = f.MaximizeBox = f.ShowInTaskbar = false;
                // A factor of zero or less falls back to 1, so the system message box size is
                // kept; a factor of 1.5 with a 9-point font gives 13.5 points.
                f.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, SystemFonts.MessageBoxFont.Size * (factor <= 0 ? 1f : factor));
                int pad = f.Font.Height;
                // A height of 0 leaves the height free, so only the width is capped at thirty font
                // heights and long text wraps into more lines.
                Size t = TextRenderer.MeasureText(text, f.Font, new Size(f.Font.Height * 30, 0), TextFormatFlags.WordBreak);
                Label l = new Label();
                l.Text = text;
                l.Bounds = new Rectangle(pad, pad, t.Width + 4, t.Height + 4);
                f.Controls.Add(l);
                DialogResult[] results;
                // Each case lists the results in the left-to-right order of their buttons; any
                // value not listed gives a lone OK button.
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: results = new DialogResult[] { DialogResult.OK, DialogResult.Cancel }; break;
                    case MessageBoxButtons.YesNo: results = new DialogResult[] { DialogResult.Yes, DialogResult.No }; break;
                    case MessageBoxButtons.YesNoCancel: results = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                    case MessageBoxButtons.RetryCancel: results = new DialogResult[] { DialogResult.Retry, DialogResult.Cancel }; break;
                    case MessageBoxButtons.AbortRetryIgnore: results = new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                    default: results = new DialogResult[] { DialogResult.OK }; break;
                }
                Size bs = new Size(f.Font.Height * 5, f.Font.Height * 2);
                // With pad 16, buttons are 80 wide with an 8 gap, so two buttons need 2 * 88 + 32
                // = 208 pixels when the label is narrower.
                int width = Math.Max(l.Right + pad, results.Length * (bs.Width + pad / 2) + pad * 2);
                // The row ends pad from the right edge: with width 208 and two buttons, x = 208 -
                // 16 - 176 + 8 = 24, so the buttons sit at 24 and 112 and the second ends at 192.
                int x = width - pad - results.Length * (bs.Width + pad / 2) + pad / 2;
                foreach (DialogResult r in results)
                {
                    Button b = new Button();
                    b.Text = r.ToString();
                    b.DialogResult = r;
                    b.Bounds = new Rectangle(x, l.Bottom + pad, bs.Width, bs.Height);
                    x += bs.Width + pad / 2;
                    f.Controls.Add(b);
                    if (f.AcceptButton == null) f.AcceptButton = b;
                    // The loop overwrites, so in YesNoCancel Escape gives Cancel, not No; a lone
                    // button is both accept and cancel, and AbortRetryIgnore sets no cancel
                    // button.
                    if (r == DialogResult.Cancel || r == DialogResult.No || results.Length == 1) f.CancelButton = b;
                }
                f.ClientSize = new Size(width, l.Bottom + pad * 2 + bs.Height);
                // The icon kind shows in the title bar.
                f.Icon = icon == MessageBoxIcon.Error ? SystemIcons.Error : icon == MessageBoxIcon.Warning ? SystemIcons.Warning
                    : icon == MessageBoxIcon.Question ? SystemIcons.Question : SystemIcons.Information;
                return f.ShowDialog(owner);
            }
        }
    }
}
