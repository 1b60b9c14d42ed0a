/*
 * Stores cells sparsely in a Hashtable keyed by column and row packed into one long, keeps set
 * widths and heights in two more tables, and tracks the largest column and row seen in MaxX and
 * MaxY. A change ends in Changed, which re-measures the scroll size and repaints unless writes are
 * suspended. Painting builds running edges of columns and rows from those sizes, fills the hot
 * row, draws grid lines and then each cell's text inside its span. Mouse moves map points back to
 * cells through the same sizes to set the hot row and the tip.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// A grid of text cells, 1-based in both directions. A cell takes the font and alignment set
    /// just before it is written (FontName, FontSize, FontBold, CellAlignX, CellAlignY); the first
    /// HeadingSize rows are headings. Widths and heights are set per column and row; a row's
    /// automatic height fits the tallest text in it.
    /// </summary>
    public class CtrlLedger : UserControl
    {
        /// <summary>
        /// A stored cell keeps the font and alignment in force when it was written; its spans count
        /// the columns and rows it covers, starting from its own.
        /// </summary>
        class Cell
        {
            public string Text;
            public Font Font;
            public int AlignX;
            public LedgerAlignY AlignY;
            public int SpanX = 1;
            public int SpanY = 1;
        }

        Hashtable Cells = new Hashtable();
        Hashtable Widths = new Hashtable();
        Hashtable Heights = new Hashtable();
        /// <summary>
        /// The grid's extent; these only grow, through writes and sizes, until Reset sets them back
        /// to 0.
        /// </summary>
        int MaxX;
        int MaxY;
        /// <summary>
        /// Nesting depth of Suspend calls; changes are measured and drawn only while it is 0.
        /// </summary>
        int Suspended;
        /// <summary>
        /// The row drawn highlighted, or -1 for none.
        /// </summary>
        int HotRow = -1;
        ToolTip Tip = new ToolTip();

        public string FontName = "Microsoft Sans Serif";
        public int FontSize = 10;
        public bool FontBold;
        public int CellAlignX;
        public LedgerAlignY CellAlignY;
        public int HeadingSize;
        public int FootnoteSize;
        public int SelectedX = -1;
        public int SelectedY = -1;
        public bool Effects;
        public bool HotTracking;
        public bool TipActive;
        public bool UseVisualStyleBackColor;
        public LedgerAutoSelect AutoSelect;
        public LedgerGridLines GridLines;
        bool scroll_h;
        bool scroll_v;

        public CtrlLedger()
        {
            DoubleBuffered = true;
            AutoScroll = true;
        }

        public bool CanScrollH
        {
            get { return scroll_h; }
            set { scroll_h = value; Measure(); }
        }

        public bool CanScrollV
        {
            get { return scroll_v; }
            set { scroll_v = value; Measure(); }
        }

        public string this[int x, int y]
        {
            // An unwritten cell reads as an empty string.
            get { Cell c = (Cell)Cells[Key(x, y)]; return c == null ? string.Empty : c.Text; }
            set
            {
                // Each write makes a new cell, so an earlier span on that spot is lost and the
                // current font and alignment settings apply.
                Cell c = new Cell();
                c.Text = value;
                // A size of zero or less becomes 1 point.
                c.Font = new Font(FontName, FontSize <= 0 ? 1 : FontSize, FontBold ? FontStyle.Bold : FontStyle.Regular);
                c.AlignX = CellAlignX;
                c.AlignY = CellAlignY;
                Cells[Key(x, y)] = c;
                MaxX = Math.Max(MaxX, x);
                MaxY = Math.Max(MaxY, y);
                Changed();
            }
        }

        public void Reset()
        {
            Cells.Clear();
            Widths.Clear();
            Heights.Clear();
            MaxX = MaxY = 0;
            // Heading rows are cleared too, along with the cells and sizes.
            HeadingSize = 0;
            HotRow = -1;
            AutoScrollPosition = Point.Empty;
            Changed();
        }

        // Suspend and Resume bracket a batch of writes, so the grid is measured and drawn once.
        public void Suspend()
        {
            Suspended++;
        }

        public void Resume()
        {
            // The count never goes below 0, and Changed remeasures only once the last Suspend is
            // matched.
            if (Suspended > 0) Suspended--;
            Changed();
        }

        public void SetSpan(int x, int y, int w, int h)
        {
            Cell c = (Cell)Cells[Key(x, y)];
            // A span can only be set on a written cell; elsewhere the call does nothing.
            if (c == null) return;
            c.SpanX = Math.Max(1, w);
            c.SpanY = Math.Max(1, h);
            Changed();
        }

        public void XSize(int x, int width)
        {
            Widths[x] = width;
            MaxX = Math.Max(MaxX, x);
            Changed();
        }

        public void YSize(int y, int height)
        {
            Heights[y] = height;
            MaxY = Math.Max(MaxY, y);
            Changed();
        }

        // The height that fits the tallest single-row cell of row y, with a small margin.
        public int YAuto(int y)
        {
            int h = 0;
            for (int x = 1; x <= MaxX; x++)
            {
                Cell c = (Cell)Cells[Key(x, y)];
                // Cells spanning several rows are left out, and an empty row gives 4.
                if (c != null && c.SpanY == 1) h = Math.Max(h, TextRenderer.MeasureText(c.Text, c.Font).Height);
            }
            return h + 4;
        }

        static long Key(int x, int y)
        {
            // The column goes in the high 32 bits and the row in the low 32; the cast to uint
            // keeps a row's sign bits out of the column's half, and OnPaint splits the key back
            // the same way.
            return ((long)x << 32) | (uint)y;
        }

        int ColWidth(int x)
        {
            // A column without a set width is 80 pixels wide.
            return Widths.ContainsKey(x) ? (int)Widths[x] : 80;
        }

        int RowHeight(int y)
        {
            // A row without a set height fits its text through YAuto.
            return Heights.ContainsKey(y) ? (int)Heights[y] : YAuto(y);
        }

        void Changed()
        {
            if (Suspended > 0) return;
            Measure();
            Invalidate();
        }

        void Measure()
        {
            int w = 0, h = 0;
            for (int x = 1; x <= MaxX; x++) w += ColWidth(x);
            for (int y = 1; y <= MaxY; y++) h += RowHeight(y);
            // Only directions with scrolling on get a minimum size; in the other directions the
            // grid is clipped.
            AutoScrollMinSize = new Size(scroll_h ? w : 0, scroll_v ? h : 0);
        }

        // The cell under a point of the client area, as (x, y); (0, 0) when there is none.
        Point CellAt(Point p)
        {
            Point at = Point.Empty;
            // AutoScrollPosition is negative when scrolled, so the edges start left of or above
            // the client area.
            int left = AutoScrollPosition.X, top = AutoScrollPosition.Y;
            // Example: with default widths and no scroll, p.X 170 lies in column 3, which spans
            // 160 to 239; the loop stops at the first hit.
            for (int x = 1; x <= MaxX && at.X == 0; left += ColWidth(x), x++)
                if (p.X >= left && p.X < left + ColWidth(x)) at.X = x;
            for (int y = 1; y <= MaxY && at.Y == 0; top += RowHeight(y), y++)
                if (p.Y >= top && p.Y < top + RowHeight(y)) at.Y = y;
            return at.X == 0 || at.Y == 0 ? Point.Empty : at;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point at = CellAt(e.Location);
            // Heading rows and points outside any cell give no hot row.
            int row = at.Y > HeadingSize ? at.Y : -1;
            if (HotTracking && row != HotRow) { HotRow = row; Invalidate(); }
            // The tip shows the whole text of the cell under the mouse, which may be cut off with
            // an ellipsis when drawn.
            if (TipActive) Tip.SetToolTip(this, at.IsEmpty ? string.Empty : this[at.X, at.Y]);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (HotRow != -1) { HotRow = -1; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // left[x] is the left edge of column x and left[MaxX + 1] is the grid's right edge;
            // top works the same way for rows.
            int[] left = new int[MaxX + 2];
            int[] top = new int[MaxY + 2];
            left[1] = AutoScrollPosition.X;
            top[1] = AutoScrollPosition.Y;
            for (int x = 1; x <= MaxX; x++) left[x + 1] = left[x] + ColWidth(x);
            for (int y = 1; y <= MaxY; y++) top[y + 1] = top[y] + RowHeight(y);
            if (HotRow > 0 && HotRow <= MaxY)
                g.FillRectangle(SystemBrushes.Highlight, left[1], top[HotRow], left[MaxX + 1] - left[1], RowHeight(HotRow));
            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                if ((GridLines & LedgerGridLines.X) != 0)
                    for (int x = 1; x <= MaxX + 1; x++) g.DrawLine(pen, left[x], top[1], left[x], top[MaxY + 1]);
                if ((GridLines & LedgerGridLines.Y) != 0)
                    for (int y = 1; y <= MaxY + 1; y++) g.DrawLine(pen, left[1], top[y], left[MaxX + 1], top[y]);
            }
            foreach (DictionaryEntry d in Cells)
            {
                Cell c = (Cell)d.Value;
                int x = (int)((long)d.Key >> 32), y = (int)((long)d.Key & 0xffffffff);
                // A span reaching past the grid is cut at its last column or row.
                int x2 = Math.Min(x + c.SpanX, MaxX + 1), y2 = Math.Min(y + c.SpanY, MaxY + 1);
                // The text sits 2 pixels in from each side of the cell's columns.
                Rectangle r = new Rectangle(left[x] + 2, top[y], left[x2] - left[x] - 4, top[y2] - top[y]);
                TextFormatFlags f = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
                // AlignX is an int compared against LedgerAlignX values; any other value aligns
                // left.
                f |= c.AlignX == (int)LedgerAlignX.Center ? TextFormatFlags.HorizontalCenter : c.AlignX == (int)LedgerAlignX.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
                f |= c.AlignY == LedgerAlignY.Center ? TextFormatFlags.VerticalCenter : c.AlignY == LedgerAlignY.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.Top;
                // Text on the hot row uses the highlight text colour so it can be read on the
                // fill.
                Color fore = y == HotRow ? SystemColors.HighlightText : ForeColor;
                TextRenderer.DrawText(g, c.Text, c.Font, r, fore, f);
            }
        }
    }
}
