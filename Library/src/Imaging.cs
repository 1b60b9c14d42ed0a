using System.Drawing;

namespace Library
{
    public static class Imaging
    {
        /// <summary>
        /// Fades a picture from the alpha "top" on its first row to "bottom" on its last, each
        /// pixel keeping that share of its own alpha.
        /// </summary>
        public static void AlphaFade(Bitmap b, ImagingFade fade, int top, int bottom)
        {
            for (int y = 0; y < b.Height; y++)
            {
                int a = b.Height > 1 ? top + (bottom - top) * y / (b.Height - 1) : top;
                for (int x = 0; x < b.Width; x++)
                {
                    Color c = b.GetPixel(x, y);
                    b.SetPixel(x, y, Color.FromArgb(c.A * a / 255, c));
                }
            }
        }
    }
}
