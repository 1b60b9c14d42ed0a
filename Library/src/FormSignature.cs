/*
 * Collects a handwritten signature as left-button drags drawn onto a bitmap that the pad displays,
 * over a white pad with a gray baseline. CanOpen loads the kept settings. The Load handler then
 * sizes the pad from the font height and Ratio, creates the empty bitmap, lays out the buttons,
 * and restores a kept position. Each move with the left button held draws a round-capped segment
 * from the last point, and the first segment enables OK. Clear empties the bitmap and disables OK
 * again, and closing saves the dialog's place whatever the result.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// The dialog where a client signs with the mouse or a pen, on a pad shaped like the
    /// signature spot (Ratio, width to height) with its line at Base (a fraction of the height).
    /// Signature is the strokes alone, in CPen, on a transparent picture of the pad's size.
    /// </summary>
    public class FormSignature : Form
    {
        public InitFile Init;
        /// <summary>
        /// Ratio is read only when the form loads, while Base is read on every paint.
        /// </summary>
        public float Ratio = 4f, Base = 0.75f;
        public Color CPen = Color.Black;
        string IName;
        PictureBox Pad;
        Button PushOK;
        /// <summary>
        /// Created in the Load handler, so Signature is null until the form has loaded.
        /// </summary>
        Bitmap ink;
        Point last;

        public FormSignature()
        {
            IName = "FormSignature.Init";
            Init = new InitFile();
            Name = "FormSignature";
            Text = "Signature";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Pad = new PictureBox();
            Pad.Name = "Pad";
            Pad.BackColor = Color.White;
            Pad.BorderStyle = BorderStyle.FixedSingle;
            Pad.Cursor = Cursors.Cross;
            Pad.MouseDown += new MouseEventHandler(Pad_MouseDown);
            Pad.MouseMove += new MouseEventHandler(Pad_MouseMove);
            Pad.Paint += new PaintEventHandler(Pad_Paint);
            PushOK = new Button();
            // OK stays disabled until something is drawn, so OK never returns an empty pad.
            PushOK.Name = "PushOK"; PushOK.Text = "OK"; PushOK.DialogResult = DialogResult.OK; PushOK.Enabled = false;
            Button clear = new Button(), cancel = new Button();
            clear.Name = "PushClear"; clear.Text = "Clear";
            clear.Click += new EventHandler(PushClear_Click);
            cancel.Name = "PushCancel"; cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { Pad, clear, PushOK, cancel });
            AcceptButton = PushOK;
            CancelButton = cancel;
            Load += new EventHandler(FormSignature_Load);
            FormClosing += new FormClosingEventHandler(FormSignature_FormClosing);
        }

        public Image Signature
        {
            get { return ink; }
        }

        // Reads the dialog's place from its Init file, when it has one.
        public bool CanOpen(Form owner)
        {
            try { Init.FileLoad(IName); }
            catch { }
            // Returns true whether or not the settings file could be read.
            return true;
        }

        void FormSignature_Load(object sender, EventArgs e)
        {
            int u = Font.Height;
            int w = u * 36;
            // Pad height is its width over Ratio, but at least two units: with u = 15, the width
            // is 540 and the height is 135 for Ratio 4; a Ratio of 40 would give 13, which is
            // raised to 30.
            Pad.Bounds = new Rectangle(u, u, w, Math.Max(u * 2, (int)(w / Ratio)));
            // The bitmap matches the client area inside the border and starts fully transparent,
            // so it holds only the strokes.
            ink = new Bitmap(Pad.ClientSize.Width, Pad.ClientSize.Height);
            Pad.Image = ink;
            Control[] buttons = { Controls["PushClear"], PushOK, Controls["PushCancel"] };
            for (int i = 0; i < 3; i++)
                buttons[i].Bounds = new Rectangle(Pad.Right - (3 - i) * u * 11 / 2 + u / 2, Pad.Bottom + u, u * 5, u * 2);
            ClientSize = new Size(Pad.Right + u, Pad.Bottom + u * 4);
            if (Init.Exists("FormLeft"))
            {
                // Manual placement is needed, or CenterParent would override the restored
                // location.
                StartPosition = FormStartPosition.Manual;
                Location = new Point(Init.GetInt32("FormLeft"), Init.GetInt32("FormTop"));
            }
        }

        void FormSignature_FormClosing(object sender, FormClosingEventArgs e)
        {
            Init.FormSave(this);
            Init.FileSave(IName);
        }

        void Pad_Paint(object sender, PaintEventArgs e)
        {
            // The baseline is painted over the image on screen but never into the bitmap, so
            // Signature has no line; with Base 0.75 on a 135-pixel pad, it lies at y = 101.
            int y = (int)(Pad.ClientSize.Height * Base);
            e.Graphics.DrawLine(Pens.Gray, 0, y, Pad.ClientSize.Width, y);
        }

        void Pad_MouseDown(object sender, MouseEventArgs e)
        {
            // Starting each stroke here keeps a new stroke from joining the end of the previous
            // one.
            last = e.Location;
        }

        void Pad_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Pen width is a sixth of the font height, at least 2 pixels: 2.5 for a 15-pixel font.
            using (Graphics g = Graphics.FromImage(ink))
            using (Pen p = new Pen(CPen, Math.Max(2f, Font.Height / 6f)))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                p.StartCap = p.EndCap = LineCap.Round;
                g.DrawLine(p, last, e.Location);
            }
            last = e.Location;
            PushOK.Enabled = true;
            // Repainting shows the new ink and redraws the baseline over it.
            Pad.Invalidate();
        }

        void PushClear_Click(object sender, EventArgs e)
        {
            // Clearing to transparent returns the bitmap to its empty starting state.
            using (Graphics g = Graphics.FromImage(ink)) g.Clear(Color.Transparent);
            PushOK.Enabled = false;
            Pad.Invalidate();
        }
    }
}
