using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// Scales a form and its controls by a grow rate, always from the layout the form had when
    /// the sizer was made, so that rates don't add up.
    /// </summary>
    public class Sizer
    {
        Form TheForm;
        Size FormClient;
        ArrayList Items = new ArrayList();

        class Item
        {
            public Control Ctrl;
            public Rectangle Bounds;
            public Font Font;
        }

        public Sizer(Form form)
        {
            TheForm = form;
            FormClient = form.ClientSize;
            Add(form);
        }

        void Add(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                Item i = new Item();
                i.Ctrl = c;
                i.Bounds = c.Bounds;
                i.Font = c.Font;
                Items.Add(i);
                Add(c);
            }
        }

        static int Grow(int n, float rate)
        {
            return (int)(n * rate + 0.5f);
        }

        static Size Grow(Size s, float rate)
        {
            return new Size(Grow(s.Width, rate), Grow(s.Height, rate));
        }

        /// <summary>
        /// Gives every control its first place, size and font grown by the rate, in a form of its
        /// first client size grown by the rate (parents before children, so anchors don't move
        /// what has been placed). The minimum size of an earlier rate is let go first, so that a
        /// smaller rate makes the form smaller.
        /// </summary>
        public void Update(float rate)
        {
            TheForm.SuspendLayout();
            TheForm.MinimumSize = Size.Empty;
            TheForm.ClientSize = Grow(FormClient, rate);
            foreach (Item i in Items)
            {
                i.Ctrl.Font = new Font(i.Font.FontFamily, i.Font.Size * rate, i.Font.Style, i.Font.Unit);
                i.Ctrl.Bounds = new Rectangle(Grow(i.Bounds.X, rate), Grow(i.Bounds.Y, rate), Grow(i.Bounds.Width, rate), Grow(i.Bounds.Height, rate));
            }
            TheForm.ResumeLayout(false);
        }

        public void FormSize(float rate)
        {
            TheForm.ClientSize = Grow(FormClient, rate);
        }

        /// <summary>The form may not be made smaller than its first size grown by the rate.</summary>
        public void FormMin(float rate)
        {
            TheForm.MinimumSize = Grow(FormClient, rate) + (TheForm.Size - TheForm.ClientSize);
        }
    }
}
