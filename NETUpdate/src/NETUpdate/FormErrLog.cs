/*
 * Builds a fixed-size dialog listing the logged errors in a read-only box, with an OK button that
 * Enter also presses. It centres on the form that shows it modally.
 */
using System.Windows.Forms;

/////////////////////////////////////////////////////////////////////////////

namespace NETUpdate
{
	using System;
	using System.Drawing;

	///////////////////////////////////////////////////////////////////////

	/// <summary>The errors an update run logged, shown when the run ends</summary>
	public class FormErrLog : System.Windows.Forms.Form
	{
		/// <summary>Initialize a new FormErrLog</summary>
		public FormErrLog(string errLog)
		{
			Label label = new Label();
			label.Text = "Some files could not be updated:";
			label.SetBounds(8, 8, 400, 20);

			TextBox text = new TextBox();
			text.Multiline = true;
			text.ReadOnly = true;
			// With wrapping off and both scroll bars, each logged line stays on one row and
			// scrolls sideways when it is wider than the 400-pixel box.
			text.ScrollBars = ScrollBars.Both;
			text.WordWrap = false;
			text.Text = errLog;
			text.SetBounds(8, 32, 400, 160);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(333, 200, 75, 24);

			Controls.AddRange(new Control[] { label, text, ok });
			AcceptButton = ok;
			ClientSize = new Size(416, 232);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Internet Update - Errors";
		}
	}
}
