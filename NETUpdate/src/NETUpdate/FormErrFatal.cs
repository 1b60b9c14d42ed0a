/*
 * Builds a fixed-size dialog that shows a fatal message in a read-only box under a caption, with a
 * single OK button. It centres on the form that shows it modally.
 */
using System.Windows.Forms;

/////////////////////////////////////////////////////////////////////////////

namespace NETUpdate
{
	using System;
	using System.Drawing;

	///////////////////////////////////////////////////////////////////////

	/// <summary>The error that stopped an update run</summary>
	public class FormErrFatal : System.Windows.Forms.Form
	{
		/// <summary>Initialize a new FormErrFatal</summary>
		public FormErrFatal(string message)
		{
			Label label = new Label();
			label.Text = "The update could not be completed:";
			label.SetBounds(8, 8, 400, 20);

			TextBox text = new TextBox();
			text.Multiline = true;
			text.ReadOnly = true;
			// A multiline box wraps by default, so with only a vertical bar a long message wraps
			// and scrolls down inside its 400x80 area.
			text.ScrollBars = ScrollBars.Vertical;
			text.Text = message;
			text.SetBounds(8, 32, 400, 80);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(333, 120, 75, 24);

			Controls.AddRange(new Control[] { label, text, ok });
			// Enter presses OK, and the button's DialogResult closes the dialog with
			// DialogResult.OK.
			AcceptButton = ok;
			ClientSize = new Size(416, 152);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Internet Update - Error";
		}
	}
}
