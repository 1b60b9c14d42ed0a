using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Library {

    // The canvas's output: to a printer and to a PDF file, each page as the preview draws it.
    public partial class Canvas {
        // Pixels per inch of the page pictures that go to a printer or a PDF file.
        const int OutputResolution = 200;
        string printer_name = "";

        // Names of the installed printers; null when there is none.
        public string[] Printers {
            get {
                PrinterSettings.StringCollection s = PrinterSettings.InstalledPrinters;
                if (s.Count == 0) return null;
                string[] names = new string[s.Count];
                for (int i = 0; i < names.Length; i++) names[i] = s[i];
                return names;
            }
        }

        // Prints every page on the printer of the last Reset ("" for the default one) as one document.
        // The owner and language element are taken for the callers' sake.
        public void Print(string title, Form owner, XmlElement lang) {
            Flush();
            PrintDocument d = new PrintDocument();
            d.DocumentName = title;
            if (printer_name.Length > 0) d.PrinterSettings.PrinterName = printer_name;
            d.PrintController = new StandardPrintController();
            // One paper size for the document, the first page's: Mono does not change it page by page.
            Size z1 = PageSize(1);
            d.DefaultPageSettings.PaperSize = new PaperSize("Page", (int)(z1.Width / 14.4f), (int)(z1.Height / 14.4f));
            int page = 1;
            d.PrintPage += delegate(object s, PrintPageEventArgs e) {
                Size z = PageSize(page);
                using (Image im = OutputPage(page))
                    e.Graphics.DrawImage(im, -e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY, z.Width / 14.4f, z.Height / 14.4f);
                e.HasMorePages = ++page <= PageTotal;
            };
            d.Print();
        }

        // Writes every page to a PDF file; throws when it cannot.
        public void ExportToPDF(string path) {
            Flush();
            PdfDocument doc = new PdfDocument();
            for (int p = 1; p <= PageTotal; p++) {
                Size z = PageSize(p);
                PdfPage pp = doc.AddPage();
                pp.Width = XUnit.FromPoint(z.Width / 20.0);
                pp.Height = XUnit.FromPoint(z.Height / 20.0);
                using (Image im = OutputPage(p))
                using (MemoryStream m = new MemoryStream()) {
                    im.Save(m, ImageFormat.Png);
                    m.Position = 0;
                    using (XGraphics g = XGraphics.FromPdfPage(pp))
                    using (XImage x = XImage.FromStream(m))
                        g.DrawImage(x, 0, 0, pp.Width.Point, pp.Height.Point);
                }
            }
            doc.Save(path);
        }

        Image OutputPage(int page) {
            int r = DrawResolution;
            DrawResolution = OutputResolution;
            try { return Draw(page); }
            finally { DrawResolution = r; }
        }
    }
}
