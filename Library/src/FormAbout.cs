using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// The About box of a program: the picture About.BMP of its resource file, its version, the
    /// day of the next update check when one is known, and the company links, each opened in the
    /// browser when clicked. The text grows with the font factor of View > Font Size.
    /// </summary>
    public class FormAbout : Form
    {
        public FormAbout(float factor, string res_file, string update_next, ArrayList links)
        {
            Name = "FormAbout";
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Font = new Font(Font.FontFamily, Font.Size * (factor <= 0 ? 1f : factor));
            int pad = Font.Height, y = pad;
            PictureBox picture = new PictureBox();
            picture.Bounds = new Rectangle(pad, pad, pad * 10, pad * 7);
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.BorderStyle = BorderStyle.FixedSingle;
            picture.Image = new ResLoad().LoadImage(res_file + "|About.BMP");
            Controls.Add(picture);
            ArrayList lines = new ArrayList();
            lines.Add("Version " + Assembly.GetCallingAssembly().GetName().Version);
            if (update_next.Length > 0) lines.Add("Next update check: " + update_next);
            lines.AddRange(links);
            for (int i = 0; i < lines.Count; i++, y += pad * 3 / 2)
            {
                Label l = i < lines.Count - links.Count ? new Label() : new LinkLabel();
                l.Name = "Line" + i;
                l.Text = (string)lines[i];
                l.Bounds = new Rectangle(picture.Right + pad, y, pad * 18, pad * 5 / 4);
                if (l is LinkLabel) ((LinkLabel)l).LinkClicked += delegate { Process.Start("IExplore.exe", "\"" + l.Text + "\""); };
                Controls.Add(l);
            }
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Bounds = new Rectangle(picture.Right + pad * 13, Math.Max(y, picture.Bottom) + pad, pad * 5, pad * 2);
            Controls.Add(ok);
            AcceptButton = CancelButton = ok;
            ClientSize = new Size(ok.Right + pad, ok.Bottom + pad);
        }
    }
}
