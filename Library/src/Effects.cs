using System.Drawing;
using System.Drawing.Drawing2D;

namespace Library
{
    /// <summary>Raised look for panels that are painted by hand.</summary>
    public static class Effects
    {
        /// <summary>A raised edge: light on the top and left, dark on the bottom and right.</summary>
        public static void Make3dEdge(Graphics g, Rectangle r)
        {
            using (Pen light = new Pen(Color.FromArgb(160, Color.White)))
            using (Pen dark = new Pen(Color.FromArgb(160, Color.Black)))
            {
                g.DrawLine(light, r.Left, r.Top, r.Right - 1, r.Top);
                g.DrawLine(light, r.Left, r.Top, r.Left, r.Bottom - 1);
                g.DrawLine(dark, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                g.DrawLine(dark, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            }
        }

        /// <summary>A sheen over the face: white fading out from the top down to the middle.</summary>
        public static void Make3dFace(Graphics g, Rectangle r)
        {
            Rectangle top = new Rectangle(r.X + 1, r.Y + 1, r.Width - 2, r.Height / 2);
            using (Brush b = new LinearGradientBrush(top, Color.FromArgb(48, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
            {
                g.FillRectangle(b, top);
            }
        }
    }
}
