/*
 * Lets the user choose one of the installed printers from a drop-down list, in a fixed dialog
 * whose layout scales with the message-box font times factor. CanOpen has to run before the dialog
 * is shown, because it fills the list. It reads the kept settings, then selects the printer kept
 * under "Printer" if that name is still listed, otherwise the system default printer, otherwise
 * the first entry. On closing, the choice is written back only when OK closed the dialog, and the
 * settings file is saved either way.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// The dialog that picks the printer to print on, among the installed ones; it offers the
    /// printer chosen last time (kept in its Init file) or else the default one.
    /// </summary>
    public class FormPrinter : Form
    {
        public InitFile Init;
        string IName;
        ComboBox ComboPrinter;

        public FormPrinter(float factor)
        {
            IName = "FormPrinter.Init";
            Init = new InitFile();
            Name = "FormPrinter";
            Text = "Print";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            // A factor of zero or less falls back to 1, so the dialog keeps the system message-box
            // size; a factor of 1.5 on a 9-point font gives 13.5 points.
            Font = new Font(SystemFonts.MessageBoxFont.FontFamily, SystemFonts.MessageBoxFont.Size * (factor <= 0 ? 1f : factor));
            // One font line height is the unit for every bound below, so margins, widths and
            // buttons grow with the font.
            int u = Font.Height;
            Label l = new Label();
            l.Name = "LabelPrinter";
            l.Text = "Printer:";
            l.Bounds = new Rectangle(u, u, u * 20, u + 4);
            ComboPrinter = new ComboBox();
            ComboPrinter.Name = "ComboPrinter";
            ComboPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboPrinter.Bounds = new Rectangle(u, l.Bottom + u / 2, u * 20, u);
            Button ok = new Button(), cancel = new Button();
            ok.Name = "PushOK"; ok.Text = "OK"; ok.DialogResult = DialogResult.OK;
            cancel.Name = "PushCancel"; cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel;
            cancel.Bounds = new Rectangle(ComboPrinter.Right - u * 5, ComboPrinter.Bottom + u, u * 5, u * 2);
            // Cancel ends at the list's right edge, and OK sits 5.5 units further left, leaving
            // half a unit between the two 5-unit buttons; with u = 16, cancel spans 256 to 336 and
            // OK spans 168 to 248.
            ok.Bounds = new Rectangle(cancel.Left - u * 11 / 2, cancel.Top, u * 5, u * 2);
            Controls.AddRange(new Control[] { l, ComboPrinter, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(ComboPrinter.Right + u, cancel.Bottom + u);
            FormClosing += new FormClosingEventHandler(FormPrinter_FormClosing);
        }

        // The chosen printer.
        public string Printer
        {
            get { return ComboPrinter.Text; }
        }

        // Lists the printers; false when there is none to choose.
        public bool CanOpen(Form owner)
        {
            string[] names = new Canvas().Printers;
            if (names == null) return false;
            // A failed load, such as when no settings file exists yet, is ignored, and the list is
            // still filled.
            try { Init.FileLoad(IName); }
            catch { }
            ComboPrinter.Items.AddRange(names);
            string last = Init.GetString("Printer");
            ComboPrinter.SelectedItem = Array.IndexOf(names, last) >= 0 ? last : new PrinterSettings().PrinterName;
            // Falls back to the first printer when neither the kept name nor the default name
            // became the selection.
            if (ComboPrinter.SelectedIndex < 0) ComboPrinter.SelectedIndex = 0;
            return true;
        }

        void FormPrinter_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close records the selection, so a cancelled dialog keeps the earlier
            // choice in the saved file.
            if (DialogResult == DialogResult.OK) Init.TokenSet("Printer", Printer);
            Init.FileSave(IName);
        }
    }
}
