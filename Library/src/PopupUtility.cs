using System.Drawing;
using System.Windows.Forms;

namespace Library
{
    public static class PopupUtility
    {
        /// <summary>
        /// The screen place of a popup centred on its owner (on the screen's working area when
        /// there is no owner), moved by x and y and kept on that screen.
        /// </summary>
        public static Point Location(Form owner, Form popup, int x, int y)
        {
            Rectangle on = owner != null && owner.Visible ? owner.Bounds : Screen.PrimaryScreen.WorkingArea;
            Rectangle screen = Screen.FromRectangle(on).WorkingArea;
            Point p = new Point(on.X + (on.Width - popup.Width) / 2 + x, on.Y + (on.Height - popup.Height) / 2 + y);
            p.X = System.Math.Max(screen.X, System.Math.Min(p.X, screen.Right - popup.Width));
            p.Y = System.Math.Max(screen.Y, System.Math.Min(p.Y, screen.Bottom - popup.Height));
            return p;
        }
    }
}
