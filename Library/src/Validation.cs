using System;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// A refused value: the message and the control that holds the value, and the tab page the
    /// control sits on, so the form can show it.
    /// </summary>
    public class Validation : Exception
    {
        public Control FormControl;
        public TabPage FormTab;

        public Validation(string message, Control control) : base(message)
        {
            FormControl = control;
            for (Control c = control; c != null && FormTab == null; c = c.Parent) FormTab = c as TabPage;
        }
    }
}
