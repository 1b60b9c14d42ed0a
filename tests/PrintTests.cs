/*
 * Drives the template and canvas pipeline that builds printed illustrations. Lay writes a small
 * RTF document to a temporary file and reads it into a Template. It then runs logic, substitution
 * and table filling, and lays the result onto a Canvas sized from the document's paper size. Words
 * saves a canvas in its file format and returns the bytes as UTF-8 text, so tests can search for
 * words. The loader test runs a product calculation and its print module from the install folder,
 * and the last test round-trips a canvas with a signature capture through its file format.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Library;
using Xunit;

public class PrintTests
{
    /// <summary>
    /// The install folder sits two levels above the test binaries. It ends with a separator because
    /// file names are appended to it directly.
    /// </summary>
    static string Install = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/")) + Path.DirectorySeparatorChar;

    // The words on a canvas, as its file holds them.
    static string Words(Canvas c)
    {
        string f = Path.GetTempFileName();
        c.FileOut(f);
        string s = Encoding.UTF8.GetString(File.ReadAllBytes(f));
        File.Delete(f);
        return s;
    }

    static Canvas Lay(string rtf, params string[] tokens)
    {
        string f = Path.GetTempFileName();
        // paperw12240 and paperh7920 are in twips (1/1440 inch), so the page is 8.5 by 5.5 inches.
        // The doccomm entry VNum=7 appears in info.Comments and is asserted right after reading.
        File.WriteAllText(f, @"{\rtf1\ansi\deff0{\fonttbl{\f0\froman Times New Roman;}}{\info{\doccomm VNum=7}}\paperw12240\paperh7920 " + rtf + "}");
        Template t = new Template();
        TemplateInfo info = t.FileRead(f);
        File.Delete(f);
        Assert.Equal("7", info.Comments.GetString("VNum"));
        // Tokens come in name/value pairs, so an odd-length list would index past its end.
        for (int i = 0; i < tokens.Length; i += 2) t.SubToken(tokens[i], tokens[i + 1]);
        // These calls run in this order before layout, and DoTable supplies two rows separated by
        // a newline.
        t.DoLogic(); t.DoSub(); t.TableClear(); t.DoTable("Row one\nRow two");
        Canvas c = new Canvas();
        // The canvas page takes the template's paper size, so the layout matches the RTF page.
        c.SetPageSize(1, new Size(info.PageXSize, info.PageYSize));
        t.ToCanvas(c);
        return c;
    }

    [Fact]
    public void IllustrationPagesThroughTheLoader()
    {
        ProdProfile profile = new ProdProfile();
        profile.MarkupIn(new ResLoad().LoadString(Install + "Product.NETRes|_MPDA.xml"), "Profile");
        profile.Root = "Product(MPDA)";
        Packet person = new Packet(), dataIn = new Packet(), dataOut = new Packet(), option = new Packet();
        person["ClientName"] = "Jane Q Public"; person["ClientNameFirst"] = "Jane"; person["ClientDOB"] = new DateTime(1960, 3, 4);
        person["AgentName"] = "Al Agent"; person["AgentAgency"] = "Acme Agency";
        dataIn["DateOfProposal"] = new DateTime(2026, 1, 15); dataIn["PropStateCode"] = "OH"; dataIn["PropStateName"] = "Ohio";
        dataIn["MP", 65] = 50000m;
        ProdCalcLoad.Invoke(Install, profile.GetString("ObjCalc"), profile, person, dataIn, dataOut, "Values");

        Canvas canvas = new Canvas();
        // With no page chosen in option, the print module throws. Setting the cover and ledger
        // pages then yields three pages.
        Assert.Throws<Exception>(() => ProdPrintLoad.Invoke(Install, profile.GetString("ObjPrint"), profile, person, dataIn, dataOut, option, canvas));
        option["PageCover"] = 1; option["PageLedger"] = 1;
        ProdPrintLoad.Invoke(Install, profile.GetString("ObjPrint"), profile, person, dataIn, dataOut, option, canvas);
        Assert.Equal(3, canvas.PageTotal);
        string words = Words(canvas);
        foreach (string w in new[] { "Jane", "Public", "Acme", "Ohio", "FPDA-01", "Deferred", "January" }) Assert.Contains(w, words);
        Assert.DoesNotContain("License", words);
        Assert.True(canvas.HasSigCap("Client"));
        Assert.False(canvas.GetSigCap("Client").signed);
        Assert.Equal(816, canvas.Draw(2).Width);
    }

    [Fact]
    public void TemplateLogicSubstitutionAndPages()
    {
        // The outer $IF $On keeps its body, so "kept" appears. The nested $IF $Off takes its $ELSE
        // branch ("otherwise"), and the last $IF $Off drops "gone". $CNameFirst must be replaced
        // whole rather than as $CName followed by "First", which the check on "First" confirms.
        string rtf = @"$IF $On\par kept $CNameFirst $CName\par $IF $Off\par dropped\par $ELSE\par otherwise\par $ENDIF\par $ENDIF\par $IF $Off\par gone\par $ENDIF\par $Table\par\page second\par";
        Canvas c = Lay(rtf, "$On", "", "$CName", "Jane Doe", "$CNameFirst", "Jane");
        Assert.Equal(2, c.PageTotal);
        string words = Words(c);
        foreach (string w in new[] { "kept", "otherwise", "second", "Row", "two" }) Assert.Contains(w, words);
        foreach (string w in new[] { "dropped", "gone", "First", "$IF", "$Table" }) Assert.DoesNotContain(w, words);

        // A paragraph longer than the page runs on to the next one.
        Assert.Equal(2, Lay(new StringBuilder().Insert(0, "word ", 300).ToString() + @"\par").PageTotal);
    }

    [Fact]
    public void CanvasFileRoundTrip()
    {
        // The second page holds a SIGNATURE field for Client, which creates the signature capture
        // read below.
        Canvas c = Lay(@"Signed here\par\page {\field{\*\fldinst SIGNATURE Client}{\fldrslt }}\par");
        CanvasSigCap cap = c.GetSigCap("Client");
        // The capture is marked signed and given a 40 by 10 bitmap. The file round trip below must
        // keep both the flag and the width.
        cap.signed = true; cap.bitmap = new Bitmap(40, 10);
        c.SetSigCap("Client", cap);
        c.ImageType = "JPEG";
        string f = Path.GetTempFileName();
        c.FileOut(f);
        Canvas d = new Canvas();
        d.FileIn(f);
        Assert.Equal(2, d.PageTotal);
        Assert.True(d.GetSigCap("Client").signed);
        Assert.Equal(40, d.GetSigCap("Client").bitmap.Width);
        Assert.True(((Bitmap)d.GetSigCap("Client").bitmap).GetPixel(1, 1).R > 240);
        Assert.Contains("Signed", Words(d));
        // Content that is not in canvas format must make FileIn throw.
        File.WriteAllText(f, "not a canvas");
        Assert.ThrowsAny<Exception>(() => d.FileIn(f));
        File.Delete(f);
    }
}
