using System.Drawing;

namespace Library {

    /// <summary>
    /// The tag of a signature spot's hot spot in the preview: which spot, on which page (from 1),
    /// and how its signature is captured (width to height ratio, baseline as a fraction of the height, pen color).
    /// </summary>
    public class CanvasSigTag {
        public string name;
        public int page;
        public bool certify;
        public float ratio;
        public float baseline;
        public Color color;
    }
}
