/*
 * Keeps one decimal array per page and mirrors it in a DataGridView, where grid column x + 1 shows
 * page x and column 0 shows the row index. Reset fixes the age range and drops every page, so
 * pages must be added after it; Add sizes its array from the current row count and fills it
 * through Set. Every write goes through Set, which limits the value and writes both the array and
 * the cell text; a write can come from code, from a typed edit ending in Grid_CellEndEdit, or from
 * a pick in the right-click menu. Get ends any open edit first, so text still being typed is
 * counted.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// An editor of amounts by age: a row for each age from Reset's start to its stop, both
    /// included, and a column for each page that Add gives. A left click edits a cell, a right
    /// click offers the page's driver choices ("label\tvalue"). A driver value may lie outside
    /// min and max and shows as its label; any other amount is kept within min and max and
    /// rounded to the page's digits. Ages outside the range read as 0 and are not written.
    /// </summary>
    public class CtrlEditOutlay : UserControl
    {
        /// <summary>
        /// State of one column: its limits and digits, the driver labels with their values at
        /// matching indexes, and the amounts indexed by age minus age_start.
        /// </summary>
        class Page
        {
            public int Format;
            public int Digits;
            public decimal Min;
            public decimal Max;
            public ArrayList Labels = new ArrayList();
            public ArrayList Values = new ArrayList();
            public decimal[] Amounts;
        }

        DataGridView Grid = new DataGridView();
        ContextMenuStrip Choices = new ContextMenuStrip();
        ArrayList Pages = new ArrayList();
        int age_start;
        /// <summary>
        /// With age_start 0 and age_stop -1 every age loop runs no times, so before the first Reset
        /// the grid has no rows and Get and Set ignore every age.
        /// </summary>
        int age_stop = -1;
        int index_mode;
        float font_scale = 1F;

        // Format 1 shows a page's amounts as currency in FormInfo, any other as a plain number.
        public NumberFormatInfo FormInfo = new CultureInfo("en-US", false).NumberFormat;
        // The designer's setting; the grid always draws on the window colour.
        public bool UseVisualStyleBackColor;

        public CtrlEditOutlay()
        {
            Grid.Dock = DockStyle.Fill;
            Grid.AllowUserToAddRows = Grid.AllowUserToDeleteRows = Grid.AllowUserToResizeRows = false;
            Grid.RowHeadersVisible = Grid.MultiSelect = false;
            Grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            // Cells open for typing only through BeginEdit in the click handler, because the edit
            // mode is programmatic.
            Grid.EditMode = DataGridViewEditMode.EditProgrammatically;
            Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            Grid.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            Grid.BackgroundColor = SystemColors.Window;
            Grid.Columns.Add("Index", "Age");
            Grid.Columns[0].ReadOnly = true;
            Grid.Columns[0].FillWeight = 40;
            Grid.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Grid.Columns[0].DefaultCellStyle.SelectionBackColor = SystemColors.Window;
            Grid.Columns[0].DefaultCellStyle.SelectionForeColor = SystemColors.WindowText;
            Grid.CellEndEdit += new DataGridViewCellEventHandler(Grid_CellEndEdit);
            Grid.CellMouseClick += new DataGridViewCellMouseEventHandler(Grid_CellMouseClick);
            Controls.Add(Grid);
        }

        // The grid's font is the control's font times FontScale.
        public float FontScale
        {
            get { return font_scale; }
            // Raising OnFontChanged rebuilds the grid's font with the new factor.
            set { font_scale = value; OnFontChanged(EventArgs.Empty); }
        }

        // 0 numbers the rows by age, 1 by year from 1.
        public int IndexMode
        {
            get { return index_mode; }
            set { index_mode = value; ShowIndex(); }
        }

        /// <summary>
        /// Example: Reset(60, 64) leaves five rows, for ages 60 to 64, and no pages.
        /// </summary>
        public void Reset(int age_start, int age_stop)
        {
            // Ending the edit first lets Grid_CellEndEdit store the pending text while its page
            // still exists; after Pages.Clear its page lookup would fail.
            Grid.EndEdit();
            Grid.Rows.Clear();
            while (Grid.Columns.Count > 1) Grid.Columns.RemoveAt(1);
            Pages.Clear();
            this.age_start = age_start;
            this.age_stop = age_stop;
            for (int age = age_start; age <= age_stop; age++) Grid.Rows.Add();
            ShowIndex();
        }

        public void Add(string heading, int format, int digits, decimal min, decimal max)
        {
            Add(new string[] { heading }, format, digits, min, max, null);
        }

        public void Add(string heading, int format, int digits, decimal min, decimal max, ArrayList keys)
        {
            Add(new string[] { heading }, format, digits, min, max, keys);
        }

        public void Add(string[] heading, int format, int digits, decimal min, decimal max)
        {
            Add(heading, format, digits, min, max, null);
        }

        public void Add(string[] heading, int format, int digits, decimal min, decimal max, ArrayList keys)
        {
            Page p = new Page();
            p.Format = format;
            p.Digits = digits;
            p.Min = min;
            p.Max = max;
            if (keys != null)
            {
                // Each key must hold a tab: "None\t-1" gives label None and value -1, with the
                // value read in the invariant culture, so its decimal point is always a dot.
                foreach (string key in keys)
                {
                    int tab = key.IndexOf('\t');
                    p.Labels.Add(key.Substring(0, tab));
                    p.Values.Add(decimal.Parse(key.Substring(tab + 1), CultureInfo.InvariantCulture));
                }
            }
            p.Amounts = new decimal[Grid.Rows.Count];
            Pages.Add(p);
            // The heading's parts become lines of the header, which wraps; the new grid column x
            // holds page x - 1.
            int x = Grid.Columns.Add("Page" + Pages.Count, string.Join("\n", heading));
            Grid.Columns[x].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            Grid.Columns[x].SortMode = DataGridViewColumnSortMode.NotSortable;
            // Filling through Set makes every cell show text and applies the limits, so with min 5
            // a new column starts at 5, or at a driver's label when 0 is one of its values.
            for (int age = age_start; age <= age_stop; age++) Set(x - 1, age, 0m);
        }

        public decimal Get(int x, int y)
        {
            // Commits text still being typed, so its value is stored before it is read.
            Grid.EndEdit();
            if (x < 0 || x >= Pages.Count || y < age_start || y > age_stop) return 0m;
            return ((Page)Pages[x]).Amounts[y - age_start];
        }

        public void Set(int x, int y, decimal value)
        {
            if (x < 0 || x >= Pages.Count || y < age_start || y > age_stop) return;
            Page p = (Page)Pages[x];
            // The stored value is the limited one, so the array and the cell text agree.
            decimal v = p.Amounts[y - age_start] = Limit(p, value);
            int i = p.Values.IndexOf(v);
            string digits = p.Digits.ToString(CultureInfo.InvariantCulture);
            // A driver value shows its label; otherwise Format 1 with Digits 2 shows 1234.5 as
            // "$1,234.50" in en-US currency, and a plain number with Digits 0 shows 1235 as
            // "1,235".
            Grid.Rows[y - age_start].Cells[x + 1].Value = i >= 0 ? (string)p.Labels[i] : v.ToString((p.Format == 1 ? "C" : "N") + digits, FormInfo);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // The new font is the control's size in points times the factor; for example, 8.25 pt
            // at 1.5 gives 12.375 pt.
            Grid.Font = new Font(Font.FontFamily, Font.SizeInPoints * font_scale, Font.Style, GraphicsUnit.Point);
        }

        /// <summary>
        /// Driver values pass unchanged; any other value is clamped, then rounded with halves away
        /// from zero: with min 0, max 100 and one digit, 123.45 becomes 100 and 12.35 becomes 12.4.
        /// </summary>
        static decimal Limit(Page p, decimal value)
        {
            if (p.Values.Contains(value)) return value;
            return Math.Round(Math.Max(p.Min, Math.Min(p.Max, value)), p.Digits, MidpointRounding.AwayFromZero);
        }

        void ShowIndex()
        {
            Grid.Columns[0].HeaderText = index_mode == 0 ? "Age" : "Year";
            // In year mode, ages 60 to 64 show as 1 to 5.
            for (int age = age_start; age <= age_stop; age++)
                Grid.Rows[age - age_start].Cells[0].Value = index_mode == 0 ? age : age - age_start + 1;
        }

        // Typed text is a driver label or an amount; text that is neither reads as 0.
        void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Page p = (Page)Pages[e.ColumnIndex - 1];
            // Convert.ToString turns a null cell value into an empty string, which matches no
            // label and parses to 0.
            string text = Convert.ToString(Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value).Trim();
            decimal value = 0m;
            int i;
            // Labels match ignoring case, so typing "none" picks the label "None".
            for (i = 0; i < p.Labels.Count; i++)
                if (string.Compare(text, (string)p.Labels[i], true) == 0) break;
            // Other text is read in the FormInfo currency style, which accepts a symbol, group
            // separators and parentheses; a failed parse leaves value at 0.
            if (i < p.Labels.Count) value = (decimal)p.Values[i];
            else decimal.TryParse(text, NumberStyles.Currency, FormInfo, out value);
            Set(e.ColumnIndex - 1, age_start + e.RowIndex, value);
        }

        void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on the index column or the header row do nothing.
            if (e.ColumnIndex < 1 || e.RowIndex < 0) return;
            // Any open edit is committed before the current cell moves.
            Grid.EndEdit();
            DataGridViewCell cell = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            Grid.CurrentCell = cell;
            Page p = (Page)Pages[e.ColumnIndex - 1];
            // BeginEdit(true) selects the cell's whole text, so typing replaces it.
            if (e.Button == MouseButtons.Left) Grid.BeginEdit(true);
            else if (e.Button == MouseButtons.Right && p.Labels.Count > 0)
            {
                Choices.Items.Clear();
                for (int i = 0; i < p.Labels.Count; i++)
                {
                    ToolStripItem item = Choices.Items.Add((string)p.Labels[i]);
                    item.Tag = p.Values[i];
                    // The handler takes the clicked cell's column and row from e and the value
                    // from the item's Tag, then stores it through Set like a typed value.
                    item.Click += delegate(object s, EventArgs a) { Set(e.ColumnIndex - 1, age_start + e.RowIndex, (decimal)((ToolStripItem)s).Tag); };
                }
                Choices.Show(Cursor.Position);
            }
        }
    }
}
