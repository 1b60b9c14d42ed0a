/*
 * Checks three output paths of a canvas: export to a PDF file, printing through the system
 * printer, and the URL escaping helper. Pages builds a canvas with several pages, which the export
 * and print tests both use. Each of those two tests then reads the resulting PDF back with
 * PdfSharp and counts its pages.
 */
using System;
using System.IO;
using System.Threading;
using Library;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

[Collection("FormMPDA")]
public class OutputTests
{
    // A canvas of the given number of pages, a line of text on each.
    static Canvas Pages(int n)
    {
        Canvas c = new Canvas();
        // Each page is selected by number and its cursor reset to the top margin before text is
        // put, so every page holds one line.
        for (int p = 1; p <= n; p++)
        {
            c.PageNumber = p;
            c.CursorY = c.MarginTop;
            c.PutText("Page " + p + " of the illustration");
            c.NewParagraph();
        }
        return c;
    }

    [Fact]
    public void ExportWritesOnePdfPagePerCanvasPage()
    {
        string f = Path.GetTempFileName();
        Pages(3).ExportToPDF(f);
        PdfDocument d = PdfReader.Open(f, PdfDocumentOpenMode.Import);
        File.Delete(f);
        Assert.Equal(3, d.PageCount);
        // 612 by 792 points is US Letter (8.5 by 11 inches at 72 points per inch). It is checked
        // on the third page to one decimal place.
        Assert.Equal(612, d.Pages[2].Width.Point, 1);
        Assert.Equal(792, d.Pages[2].Height.Point, 1);
    }

    // The cups-pdf printer (README) writes each job into ~/PDF.
    [Fact]
    public void PrintSendsEveryPageToThePrinter()
    {
        // The start time is set one second early so that a file written in the same second as the
        // print call still counts as newer.
        DateTime start = DateTime.Now.AddSeconds(-1);
        DirectoryInfo dir = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"));
        Canvas c = new Canvas();
        c.Reset("");
        Assert.False(c.Status());
        Assert.NotNull(c.Printers);
        c.Import(Pages(2));
        c.Print("Illustration", null, null);
        int pages = 0;
        // Polls up to 60 times, half a second apart (about 30 seconds). A file that is still being
        // written fails to open, is skipped, and is tried again on the next round.
        for (int i = 0; i < 60 && pages == 0; i++)
        {
            Thread.Sleep(500);
            dir.Refresh();
            foreach (FileInfo f in dir.Exists ? dir.GetFiles("*.pdf") : new FileInfo[0])
                try { if (f.LastWriteTime > start) pages = PdfReader.Open(f.FullName, PdfDocumentOpenMode.Import).PageCount; }
                catch { }
        }
        Assert.Equal(2, pages);
    }

    [Fact]
    public void UrlValuesAreEscaped()
    {
        // Letters and "-._~" stay as they are. Every other character, including both UTF-8 bytes
        // of é, becomes %XX in uppercase hex.
        Assert.Equal("Jane%20O%27Neil%20%26%20Co%2F1%2B1%3D2%20%C3%A9-._~", MyUrlEscape.Out("Jane O'Neil & Co/1+1=2 é-._~"));
    }
}
