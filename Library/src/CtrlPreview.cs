/*
 * Holds page images by index, together with click areas given in fractions of a page, and lays the
 * pages out top to bottom, each under a title and centred with a gap around it. Place computes a
 * page's scrolled rectangle from the heights of the pages above it. Painting and hit testing both
 * use Place, so hot spots follow the pages as they scroll or as the width changes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Library {

    /// <summary>
    /// Called with the tag of the hot spot that was clicked, such as a CanvasSigTag.
    /// </summary>
    public delegate void EventPreviewHotSpot(object tag);

    /// <summary>
    /// Shows the drawn pages of a canvas one below the other, scrolling, and reports clicks on their hot spots.
    /// </summary>
    public class CtrlPreview : Panel {
        const int Gap = 16;
        ArrayList pages = new ArrayList();
        ArrayList spots = new ArrayList();      // object[] { page index, RectangleF in fractions of the page, tag }

        public bool DrawBorder = true, DrawPaper = true, DrawShadow = true, UseVisualStyleBackColor;
        public Font TitleFont = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
        public event EventPreviewHotSpot HotSpot;

        public CtrlPreview() {
            AutoScroll = true;
            DoubleBuffered = true;
        }

        // The drawing resolution at which a page of that width fills the control's width.
        public int PixelPerInch(decimal inches) {
            // Example: a client width of 700 with a 17-pixel scroll bar leaves 651 pixels, and 8.5
            // inches then gives 76; zero or negative inches give 96, and the result is never under
            // 8.
            int w = ClientSize.Width - 2 * Gap - SystemInformation.VerticalScrollBarWidth;
            return Math.Max(8, inches > 0 ? (int)(w / inches) : 96);
        }

        public void Reset() {
            pages.Clear(); spots.Clear();
            AutoScrollMinSize = Size.Empty;
            Invalidate();
        }

        public Image this[int index] {
            set {
                while (pages.Count <= index) pages.Add(null);
                pages[index] = value;
                int h = Gap;
                foreach (Image i in pages) if (i != null) h += TitleFont.Height + i.Height + Gap;
                AutoScrollMinSize = new Size(0, h);
                Invalidate();
            }
        }

        internal void AddHotSpot(int page, RectangleF where, object tag) {
            spots.Add(new object[] { page, where, tag });
        }

        // Where each page stands in the control, scrolled.
        Rectangle Place(int index) {
            int y = Gap + AutoScrollPosition.Y;
            for (int p = 0; p < index; p++) if (pages[p] != null) y += TitleFont.Height + ((Image)pages[p]).Height + Gap;
            Image i = (Image)pages[index];
            // Pages narrower than the control are centred; wider ones start Gap pixels from the
            // left.
            return new Rectangle(Math.Max(Gap, (ClientSize.Width - i.Width) / 2), y + TitleFont.Height, i.Width, i.Height);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            for (int p = 0; p < pages.Count; p++) {
                if (pages[p] == null) continue;
                Rectangle r = Place(p);
                e.Graphics.DrawString("Page " + (p + 1) + " of " + pages.Count, TitleFont, SystemBrushes.ControlText, r.X, r.Y - TitleFont.Height);
                if (DrawShadow) e.Graphics.FillRectangle(Brushes.Gray, r.X + 4, r.Y + 4, r.Width, r.Height);
                if (DrawPaper) e.Graphics.FillRectangle(Brushes.White, r);
                e.Graphics.DrawImage((Image)pages[p], r);
                if (DrawBorder) e.Graphics.DrawRectangle(Pens.Black, r);
            }
        }

        object SpotAt(Point at) {
            foreach (object[] s in spots) {
                int p = (int)s[0];
                // Spots on pages not yet set are skipped, and the first matching spot in the order
                // added wins.
                if (p >= pages.Count || pages[p] == null) continue;
                Rectangle r = Place(p);
                RectangleF f = (RectangleF)s[1];
                if (new RectangleF(r.X + f.X * r.Width, r.Y + f.Y * r.Height, f.Width * r.Width, f.Height * r.Height).Contains(at)) return s[2];
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            Cursor = SpotAt(e.Location) != null ? Cursors.Hand : Cursors.Default;
        }

        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            object tag = SpotAt(e.Location);
            // Nothing is raised when no handler is attached or the click hits no spot.
            if (tag != null && HotSpot != null) HotSpot(tag);
        }
    }
}
