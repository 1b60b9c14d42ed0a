using System.Windows;
using System.Windows.Forms;

namespace Library
{
    /// <summary>Lets a WPF window own the Windows Forms dialogs.</summary>
    public static class UIThunk
    {
        /// <summary>
        /// An invisible form over the window, so that a dialog shown with it as parent centres
        /// on the window; null for no window.
        /// </summary>
        public static Form WindowToForm(Window owner)
        {
            Form f = null;
            if (owner != null)
            {
                f = new Form();
                f.StartPosition = FormStartPosition.Manual;
                f.SetBounds((int)owner.Left, (int)owner.Top, (int)owner.ActualWidth, (int)owner.ActualHeight);
            }
            return f;
        }
    }
}
