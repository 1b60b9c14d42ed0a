/*
 * Builds a fixed-size dialog with a notice and two buttons, Retry and Abort. Each button closes it
 * with its own DialogResult, and Enter presses Retry.
 */
using System.Windows.Forms;

/////////////////////////////////////////////////////////////////////////////

namespace NETUpdate
{
	using System;
	using System.Drawing;

	///////////////////////////////////////////////////////////////////////

	/// <summary>A failed service call: Abort gives up, Retry (or closing) tries again</summary>
	public class FormRetryFail : System.Windows.Forms.Form
	{
		/// <summary>Initialize a new FormRetryFail</summary>
		public FormRetryFail()
		{
			Label label = new Label();
			label.Text =
				"The Internet update service could not be reached,\r\n" +
				"or it refused the request.\r\n\r\n" +
				"Check your connection, then retry or abort the update.";
			label.SetBounds(8, 8, 320, 64);

			Button retry = new Button();
			retry.Text = "Retry";
			retry.DialogResult = DialogResult.Retry;
			// The buttons line up right: Retry spans 170 to 245, and Abort spans 253 to 328, which
			// leaves 8 pixels before the 336-pixel client edge.
			retry.SetBounds(170, 80, 75, 24);

			Button abort = new Button();
			abort.Text = "Abort";
			abort.DialogResult = DialogResult.Abort;
			abort.SetBounds(253, 80, 75, 24);

			Controls.AddRange(new Control[] { label, retry, abort });
			// Closing by the title bar's close box returns Cancel, which is neither Retry nor
			// Abort.
			AcceptButton = retry;
			ClientSize = new Size(336, 112);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Internet Update";
		}
	}
}
