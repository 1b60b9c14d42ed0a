/*
 * Gives a popup a borderless black shadow window, 4 pixels down and right of it and the same size.
 * Start sets the shadow's owner, and ShadowTo places and shows it under the popup. FadeIn and
 * FadeOut step both windows' opacity together, with the shadow reaching a quarter of the popup's
 * opacity, and Stop hides the shadow.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// The drop shadow of a popup: a dark window, a little down and right of the popup and
    /// under it, that fades in and out with it.
    /// </summary>
    public class FormShadow : Form
    {
        const int Offset = 4;
        const double Dark = 0.25;

        public FormShadow()
        {
            BackColor = Color.Black;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Opacity = 0.0;
        }

        /// <summary>
        /// The shadow appears without taking focus from the popup or its owner.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        public void Start(Form owner)
        {
            Owner = owner;
        }

        public void ShadowTo(Form popup)
        {
            Bounds = new Rectangle(popup.Left + Offset, popup.Top + Offset, popup.Width, popup.Height);
            Visible = true;
            popup.BringToFront();
        }

        public void FadeIn(Form popup)
        {
            Fade(popup, 0, 10);
        }

        public void FadeOut(Form popup)
        {
            Fade(popup, 10, 0);
        }

        void Fade(Form popup, int from, int to)
        {
            // k runs from `from` to `to` inclusive, one step toward `to` each time, and breaks
            // only after drawing the frame at `to`; FadeIn therefore draws 11 frames ending at
            // popup 1.0 and shadow 0.25. At 15 ms per frame, this blocks the calling thread for
            // about 165 ms.
            for (int k = from; ; k += from < to ? 1 : -1)
            {
                popup.Opacity = k / 10.0;
                Opacity = Dark * k / 10.0;
                // Repaints the popup before the pause, so each opacity step is visible.
                popup.Update();
                Thread.Sleep(15);
                if (k == to)
                {
                    break;
                }
            }
        }

        public void Stop()
        {
            Visible = false;
        }
    }
}
