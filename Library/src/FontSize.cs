using System.Drawing;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// The five font sizes of View > Font Size, Smallest (0) to Largest (4), and the factor each
    /// scales a form by.
    /// </summary>
    public static class FontSize
    {
        static float[] Factors = new float[] { 0.8f, 0.9f, 1f, 1.25f, 1.5f };

        public static float Factor(int size)
        {
            return Factors[Validate(size)];
        }

        public static int Validate(int size)
        {
            return size < 0 ? 0 : size >= Factors.Length ? Factors.Length - 1 : size;
        }

        // The first size of a new user: Medium, or the largest smaller size at which a form of the
        // minimum size fits the screen.
        public static int StartUp(Size minimum)
        {
            Size area = Screen.PrimaryScreen.WorkingArea.Size;
            int size = 2;
            while (size > 0 && (minimum.Width * Factors[size] > area.Width || minimum.Height * Factors[size] > area.Height)) size--;
            return size;
        }
    }
}
