using System;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// Long shows the year in four digits, Short in two.
    /// </summary>
    public enum CtrlDateStyle { Short, Long }

    /// <summary>
    /// A date picker. Mute blanks the shown date while another control drives the value (Value
    /// keeps it); AllowNull adds a check box, and NullValue is true while it is unchecked. Dates
    /// outside the picker's range are held at its ends.
    /// </summary>
    public class CtrlDate : UserControl
    {
        DateTimePicker Picker = new DateTimePicker();
        CtrlDateStyle style = CtrlDateStyle.Long;
        string pattern = string.Empty;
        bool mute;

        public event EventHandler ValueChanged;

        public CtrlDate()
        {
            Picker.Dock = DockStyle.Fill;
            Picker.ValueChanged += delegate(object sender, EventArgs e) { if (ValueChanged != null) ValueChanged(this, e); };
            Controls.Add(Picker);
            Height = Picker.Height;
            Show();
        }

        static DateTime Hold(DateTime d)
        {
            if (d < DateTimePicker.MinimumDateTime) return DateTimePicker.MinimumDateTime;
            if (d > DateTimePicker.MaximumDateTime) return DateTimePicker.MaximumDateTime;
            return d;
        }

        public DateTime Value
        {
            get { return Picker.Value; }
            set { Picker.Value = Hold(value < Picker.MinDate ? Picker.MinDate : value > Picker.MaxDate ? Picker.MaxDate : value); }
        }

        public DateTime MinDate
        {
            get { return Picker.MinDate; }
            set { Picker.MinDate = Hold(value); }
        }

        public DateTime MaxDate
        {
            get { return Picker.MaxDate; }
            set { Picker.MaxDate = Hold(value); }
        }

        public bool AllowNull
        {
            get { return Picker.ShowCheckBox; }
            set { Picker.ShowCheckBox = value; }
        }

        public bool NullValue
        {
            get { return Picker.ShowCheckBox && !Picker.Checked; }
            set { Picker.Checked = !value; }
        }

        public CtrlDateStyle Style
        {
            get { return style; }
            set { style = value; Show(); }
        }

        public string CustomPattern
        {
            get { return pattern; }
            set { pattern = value == null ? string.Empty : value; Show(); }
        }

        public bool Mute
        {
            get { return mute; }
            set { mute = value; Show(); }
        }

        new void Show()
        {
            Picker.Format = DateTimePickerFormat.Custom;
            Picker.CustomFormat = mute ? " " : pattern.Length > 0 ? pattern : style == CtrlDateStyle.Long ? "MM/dd/yyyy" : "MM/dd/yy";
            Picker.Invalidate();
        }
    }
}
