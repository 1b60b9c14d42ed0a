using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Library {

    /// <summary>
    /// The page surface that plug-ins print onto and the programs preview, print and store.
    /// Every position and size is in twips, 1440 to the inch; pages are numbered from 1.
    /// </summary>
    public partial class Canvas {
        // One word of text, or a signature spot when sig is set, placed on a page.
        [Serializable]
        class Item {
            public int page, x, y, w, h;
            public string text, font, sig;
            public float size;
            public FontStyle style;
            public Item Copy() { return (Item)MemberwiseClone(); }
        }

        static Graphics measure = MakeMeasure();
        ArrayList pages = new ArrayList();      // Size of each page
        ArrayList items = new ArrayList();
        ArrayList line = new ArrayList();       // words of the line being set, not yet placed
        Hashtable caps = new Hashtable(StringComparer.OrdinalIgnoreCase);
        int page_number, line_width;
        bool error;

        public int MarginTop, MarginBottom, MarginLeft, MarginRight, MarginIndent;
        public int CursorY;
        public string FontName;
        public int FontSize;
        public bool FontBold, FontItalic, FontUnder;
        // 0 left, 1 center, 2 right, 3 both edges.
        public int Justify;
        public int DrawResolution = 96;
        // Image format of the signatures that FileOut writes.
        public string ImageType = "PNG";

        public Canvas() {
            Reset();
        }

        static Graphics MakeMeasure() {
            Graphics g = Graphics.FromImage(new Bitmap(1, 1));
            g.PageUnit = GraphicsUnit.Pixel;
            return g;
        }

        public void Reset() {
            pages.Clear(); items.Clear(); line.Clear(); caps.Clear();
            page_number = 1; line_width = 0;
            MarginTop = MarginBottom = MarginLeft = MarginRight = 1440; MarginIndent = 0;
            CursorY = MarginTop;
            FontName = "Times New Roman"; FontSize = 12;
            FontBold = FontItalic = FontUnder = false;
            Justify = 0;
            error = false;
        }

        // Clears the canvas for the named printer ("" for none); Status tells whether it was found.
        public void Reset(string printer) {
            Reset();
            error = printer.Length > 0 && !new PrinterSettings { PrinterName = printer }.IsValid;
            printer_name = printer;
        }

        // True when the last Reset found an error.
        public bool Status() {
            return error;
        }

        public int PageTotal {
            get { return pages.Count; }
        }

        public int PageNumber {
            get { return page_number; }
            set { Flush(); page_number = value; PageSize(value); }
        }

        public int PageMaxWidth {
            get {
                int w = pages.Count == 0 ? 12240 : 0;
                foreach (Size s in pages) w = Math.Max(w, s.Width);
                return w;
            }
        }

        public void SetPageSize(int page, Size size) {
            PageSize(page);
            pages[page - 1] = size;
        }

        // Size of a page, adding pages up to it in the size of the last one.
        Size PageSize(int page) {
            while (pages.Count < page)
                pages.Add(pages.Count == 0 ? new Size(12240, 15840) : pages[pages.Count - 1]);
            return (Size)pages[page - 1];
        }

        // Ends the line being set and starts a paragraph at CursorY.
        public void NewParagraph() {
            Flush();
        }

        // Continues on the next page, at its top margin.
        internal void NewPage() {
            PageNumber = page_number + 1;
            CursorY = MarginTop;
        }

        public void PutText(string text) {
            // Measured in a font of one pixel a twip.
            Font f = new Font(FontName, FontSize * 20, (FontBold ? FontStyle.Bold : 0) | (FontItalic ? FontStyle.Italic : 0) | (FontUnder ? FontStyle.Underline : 0), GraphicsUnit.Pixel);
            int h = (int)f.GetHeight(measure);
            int space = Width("a a", f) - Width("aa", f);
            // An empty text still takes a line of its height.
            string[] words = text.Length == 0 ? new string[] { "" } : text.Split(' ');
            for (int i = 0; i < words.Length; i++) {
                if (i > 0 && line.Count > 0) line_width += space;
                if (words[i].Length == 0 && text.Length > 0) continue;
                Item t = new Item();
                t.text = words[i]; t.font = FontName; t.size = FontSize; t.style = f.Style; t.h = h;
                t.w = Width(words[i], f);
                Put(t);
            }
            f.Dispose();
        }

        static int Width(string s, Font f) {
            return (int)measure.MeasureString(s, f, PointF.Empty, StringFormat.GenericTypographic).Width;
        }

        // A signature spot of the given size in twips, set in the line like a word.
        internal void PutSigSpot(string name, int w, int h) {
            Item t = new Item();
            t.sig = name; t.w = w; t.h = h;
            Put(t);
            if (!caps.ContainsKey(name)) caps[name] = new CanvasSigCap();
        }

        void Put(Item t) {
            if (line.Count > 0 && line_width + t.w > Avail()) Flush(true);
            t.x = line_width;
            line_width += t.w;
            line.Add(t);
        }

        int Avail() {
            return PageSize(page_number).Width - MarginLeft - MarginRight - MarginIndent;
        }

        void Flush() {
            Flush(false);
        }

        // Places the words of the line by Justify and moves the cursor below it, to the next page if it does not fit.
        void Flush(bool wrap) {
            if (line.Count == 0) return;
            int h = 0;
            foreach (Item t in line) h = Math.Max(h, t.h);
            if (CursorY + h > PageSize(page_number).Height - MarginBottom && CursorY > MarginTop) {
                page_number++; PageSize(page_number);
                CursorY = MarginTop;
            }
            Item last = (Item)line[line.Count - 1];
            int extra = Avail() - last.x - last.w;
            int x = MarginLeft + MarginIndent + (Justify == 1 ? extra / 2 : Justify == 2 ? extra : 0);
            for (int i = 0; i < line.Count; i++) {
                Item t = (Item)line[i];
                t.page = page_number;
                t.x += x + (Justify == 3 && wrap && line.Count > 1 ? extra * i / (line.Count - 1) : 0);
                t.y = CursorY + h - t.h;
                items.Add(t);
            }
            CursorY += h;
            line.Clear(); line_width = 0;
        }

        // Appends the pages of another canvas after these.
        public void Import(Canvas c) {
            Flush();
            int n = pages.Count;
            pages.AddRange(c.pages);
            foreach (Item t in c.items) {
                Item u = t.Copy();
                u.page += n;
                items.Add(u);
            }
            foreach (DictionaryEntry e in c.caps) caps[e.Key] = e.Value;
        }

        public bool HasSigCap(string name) {
            return caps.ContainsKey(name);
        }

        public CanvasSigCap GetSigCap(string name) {
            return caps.ContainsKey(name) ? (CanvasSigCap)caps[name] : new CanvasSigCap();
        }

        public void SetSigCap(string name, CanvasSigCap cap) {
            caps[name] = cap;
        }

        // Draws a page at DrawResolution pixels per inch.
        public Image Draw(int page) {
            Flush();
            Size s = PageSize(page);
            Bitmap b = new Bitmap(Math.Max(1, s.Width * DrawResolution / 1440), Math.Max(1, s.Height * DrawResolution / 1440));
            using (Graphics g = Graphics.FromImage(b)) {
                g.Clear(Color.White);
                float k = DrawResolution / 1440f;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                foreach (Item t in items) {
                    if (t.page != page) continue;
                    RectangleF r = new RectangleF(t.x * k, t.y * k, t.w * k, t.h * k);
                    if (t.sig == null) {
                        using (Font f = new Font(t.font, t.size * DrawResolution / 72f, t.style, GraphicsUnit.Pixel))
                            g.DrawString(t.text, f, Brushes.Black, r.X, r.Y, StringFormat.GenericTypographic);
                        continue;
                    }
                    CanvasSigCap c = GetSigCap(t.sig);
                    if (c.signed && c.bitmap != null) g.DrawImage(c.bitmap, r);
                    else g.FillRectangle(Brushes.LightYellow, r);
                    g.DrawLine(Pens.Black, r.Left, r.Top + r.Height * 0.75f, r.Right, r.Top + r.Height * 0.75f);
                }
            }
            return b;
        }

        // Draws every page into the preview, with a hot spot on each signature spot.
        public void ToPreview(CtrlPreview preview) {
            preview.Reset();
            for (int p = 1; p <= PageTotal; p++) preview[p - 1] = Draw(p);
            foreach (Item t in items) {
                if (t.sig == null) continue;
                Size s = PageSize(t.page);
                CanvasSigTag tag = new CanvasSigTag();
                tag.name = t.sig; tag.page = t.page; tag.ratio = (float)t.w / t.h; tag.baseline = 0.75f; tag.color = Color.Blue;
                preview.AddHotSpot(t.page - 1, new RectangleF((float)t.x / s.Width, (float)t.y / s.Height, (float)t.w / s.Width, (float)t.h / s.Height), tag);
            }
        }

        public void FileOut(string path) {
            Flush();
            Hashtable sigs = new Hashtable();
            foreach (DictionaryEntry e in caps) {
                CanvasSigCap c = (CanvasSigCap)e.Value;
                MemoryStream m = new MemoryStream();
                if (c.signed && c.bitmap != null) {
                    // JPEG keeps no transparency: the signature goes onto white paper first.
                    Bitmap w = new Bitmap(c.bitmap.Width, c.bitmap.Height);
                    using (Graphics g = Graphics.FromImage(w)) {
                        g.Clear(Color.White);
                        g.DrawImage(c.bitmap, 0, 0, w.Width, w.Height);
                    }
                    w.Save(m, ImageType.ToUpper() == "JPEG" ? ImageFormat.Jpeg : ImageFormat.Png);
                }
                sigs[e.Key] = new object[] { c.signed, m.ToArray() };
            }
            using (FileStream f = File.Create(path))
                new BinaryFormatter().Serialize(f, new object[] { pages, items, sigs });
        }

        // Reads a canvas that FileOut wrote; throws when the file is not one.
        public void FileIn(string path) {
            object[] o;
            using (FileStream f = File.OpenRead(path))
                o = (object[])new BinaryFormatter().Deserialize(f);
            Reset();
            pages = (ArrayList)o[0];
            items = (ArrayList)o[1];
            foreach (DictionaryEntry e in (Hashtable)o[2]) {
                object[] v = (object[])e.Value;
                CanvasSigCap c = new CanvasSigCap();
                c.signed = (bool)v[0];
                byte[] raw = (byte[])v[1];
                if (raw.Length > 0) c.bitmap = new Bitmap(new MemoryStream(raw));
                caps[e.Key] = c;
            }
        }
    }
}
