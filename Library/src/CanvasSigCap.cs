using System.Drawing;

namespace Library {

    /// <summary>
    /// The signature captured for one signature spot of a canvas.
    /// </summary>
    public struct CanvasSigCap {
        public bool signed;
        public Image bitmap;
    }
}
