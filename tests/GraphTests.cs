/*
 * Tests how Graph draws, writes and reads back its file, and moves its title and legend when
 * dragged in CtrlFloatGraph. They then load the MPDA product's calculation and graph objects from
 * the install folder. Sample and Draw give a fixed two-area graph on a 300 by 200 bitmap, so pixel
 * positions can be checked. Values runs the calculation once, MPDA turns its output into a named
 * graph, and Series reads that graph's file back as XML.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Library;
using Xunit;

public class GraphTests
{
    /// <summary>
    /// These colours are compared by ToArgb against single pixels, so they must match exactly.
    /// </summary>
    static readonly Color Red = Color.FromArgb(255, 0, 0), Blue = Color.FromArgb(0, 0, 255);

    // Two areas over ages 46 to 55: red, added first, in front of blue, which reaches 1,000.
    static Graph Sample()
    {
        // The blank line in Description checks that CR LF pairs survive the file round trip.
        Graph g = new Graph { Name = "AccountValue", Description = "Two\r\n\r\nareas" };
        g.BackdropFade(Color.White, Color.White);
        g.TitleText(new string[] { "Title" }, 0.05f);
        g.DataAdd("Low", 46, 55, Red, 2);
        g.DataAdd("High", 46, 55, Blue, 2);
        for (int age = 46; age <= 55; age++)
        {
            g.SetValue("Low", age, 500);
            g.SetValue("High", age, 1000);
        }
        g.AutoColumn();
        g.AutoRow();
        return g;
    }

    static Bitmap Draw(Graph g)
    {
        Bitmap b = new Bitmap(300, 200);
        // The graph fills the whole bitmap, which fixes the plot-area coordinates the tests use.
        using (Graphics gr = Graphics.FromImage(b)) g.Render(gr, new Rectangle(0, 0, 300, 200));
        return b;
    }

    [Fact]
    public void SeriesAddedFirstLiesInFrontAndRowsReachTheTop()
    {
        Bitmap b = Draw(Sample());
        // The plot area runs from (60,50) to (240,170); 1,000 is its top, 500 its middle.
        Assert.Equal(Red.ToArgb(), b.GetPixel(150, 140).ToArgb());
        Assert.Equal(Blue.ToArgb(), b.GetPixel(150, 80).ToArgb());
        Assert.Equal(Color.White.ToArgb(), b.GetPixel(150, 45).ToArgb());
    }

    [Fact]
    public void FileOutReadBackWithFileInDrawsTheSame()
    {
        Graph g = Sample();
        g.Layout = "0.4,0.2 0.1,0.3";
        // An empty Layout does not replace the one set before it, since the read-back graph still
        // carries it.
        g.Layout = "";
        string file = Path.GetTempFileName();
        g.FileOut(file);
        Graph back = new Graph();
        back.FileIn(file);
        File.Delete(file);
        Assert.Equal("AccountValue", back.Name);
        Assert.Equal("Two\r\n\r\nareas", back.Description);
        Assert.Equal("0.4,0.2 0.1,0.3", back.Layout);
        Bitmap b1 = Draw(g), b2 = Draw(back);
        // Every third pixel on both axes must match, so the read-back graph draws the same as the
        // one written.
        for (int x = 0; x < 300; x += 3)
            for (int y = 0; y < 200; y += 3) Assert.Equal(b1.GetPixel(x, y), b2.GetPixel(x, y));
        // The file was deleted, so a second read fails.
        Assert.ThrowsAny<Exception>(() => back.FileIn(file));
    }

    /// <summary>
    /// The subclass reaches the protected mouse handlers so that a test can drive a whole drag.
    /// </summary>
    class Ctrl : CtrlFloatGraph
    {
        public void Drag(int x1, int y1, int x2, int y2)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        }
    }

    [Fact]
    public void DraggingTheTitleOrLegendChangesTheLayout()
    {
        Graph g = Sample();
        // Positions are fractions of the 300 by 200 graph: the title sits at (150,20) and the
        // legend at (240,20).
        g.TitleX = 0.5f;
        g.TitleY = 0.1f;
        g.LegendX = 0.8f;
        g.LegendY = 0.1f;
        // 450 by 200 keeps the graph 300 by 200 at the left.
        Ctrl c = new Ctrl { Size = new Size(450, 200), TheGraph = g };
        // A move of +30 and +20 pixels is +0.1 on each axis, so the title goes from 0.5,0.1 to
        // 0.6,0.2. Layout lists the title's pair, then the legend's.
        c.Drag(150, 25, 180, 45);
        Assert.Equal("0.6,0.2 0.8,0.1", g.Layout);
        // A move of -30 and +20 takes the legend from 0.8,0.1 to 0.7,0.2.
        c.Drag(245, 25, 215, 45);
        Assert.Equal("0.6,0.2 0.7,0.2", g.Layout);
        // A drag that starts on neither the title nor the legend leaves Layout unchanged.
        c.Drag(150, 190, 100, 100);
        Assert.Equal("0.6,0.2 0.7,0.2", g.Layout);
    }

    /// <summary>
    /// The install folder lies two levels above the test binaries.
    /// </summary>
    static readonly string RPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/"));

    // MPDACalc's Values for 100,000 at 60 in OH with 7,000 a year asked from 70, which gives all
    // three graphs, then MPDAGraph through the loader as FormMPDA calls it.
    static Packet Values(out ProdProfile profile, decimal premium = 100000m)
    {
        profile = new ProdProfile();
        profile.MarkupIn(new ResLoad().LoadString(RPath + "Product.NETRes|_MPDA.xml"), "Profile");
        profile.Root = "Product(MPDA)";
        Packet dataIn = new Packet(), dataOut = new Packet();
        dataIn["PropStateCode"] = "OH";
        dataIn["MP", 60] = premium;
        dataIn["WithType"] = "Amount";
        // A withdrawal of 7,000 is set at each age from 70 through 99.
        for (int age = 70; age < 100; age++) dataIn["MW", age] = 7000m;
        // The calculation object named by the profile's ObjCalc is loaded from the install folder
        // and fills dataOut for the "Values" request.
        ProdCalcLoad.Invoke(RPath, profile.GetString("ObjCalc"), profile, Person(), dataIn, dataOut, "Values");
        return dataOut;
    }

    static Packet Person()
    {
        Packet p = new Packet();
        p["ClientAge"] = 60;
        p["ClientName"] = "Pat Example";
        return p;
    }

    static Graph MPDA(ProdProfile profile, Packet dataOut, string name, int theme = 0, string layout = null)
    {
        Packet option = new Packet();
        option["Graph"] = name;
        option["Theme"] = theme;
        if (layout != null) option["Layout"] = layout;
        Graph g = new Graph();
        // The option packet carries the graph name, the theme and, if given, the layout. The input
        // packet is left empty.
        ProdGraphLoad.Invoke(RPath, profile.GetString("ObjGraph"), profile, Person(), new Packet(), dataOut, option, g);
        return g;
    }

    // A series as FileOut writes it: its name, range and values.
    static XmlElement Series(Graph g, string name)
    {
        string file = Path.GetTempFileName();
        g.FileOut(file);
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        File.Delete(file);
        return (XmlElement)doc.SelectSingleNode("/Graph/Series[@Name='" + name + "']");
    }

    [Fact]
    public void MPDAGraphDrawsEachGraphOfMPDACalcValues()
    {
        ProdProfile profile;
        Packet o = Values(out profile);
        // GraphList names the graphs MPDAGraph may draw from these values.
        Assert.Equal("TotalIncome,TotalPaid,AccountValue", o.GetString("GraphList"));
        Graph g = MPDA(profile, o, "AccountValue", 0, "0.4,0.2 0.1,0.3");
        Assert.Equal("AccountValue", g.Name);
        Assert.Equal("0.4,0.2 0.1,0.3", g.Layout);
        Assert.StartsWith("Based on total premiums of $100,000 and no withdrawals, your contract value will accumulate to at least $134,392 at age 70", g.Description);
        // Values at 60 to 69 are drawn at 61 to 70.
        XmlElement s = Series(g, "Projected Value");
        Assert.Equal("61 70", s.GetAttribute("From") + " " + s.GetAttribute("To"));
        // The first value written is IAVB at age 60, in round-trip "R" form, so the drawn values
        // are not rounded.
        Assert.StartsWith(o.GetDouble("IAVB", 60).ToString("R", CultureInfo.InvariantCulture) + " ", s.InnerText);
        // Income is a running total over 70 to 99, drawn at 71 to 100.
        g = MPDA(profile, o, "TotalIncome");
        Assert.Equal("TotalIncome", g.Name);
        double total = 0;
        // The last point of Total Income must equal the sum of IW over ages 70 to 99.
        for (int age = 70; age < 100; age++) total += o.GetDouble("IW", age);
        Assert.EndsWith(" " + total.ToString("R", CultureInfo.InvariantCulture), Series(g, "Total Income").InnerText);
        Assert.Contains("This is more than you paid into your plan!", g.Description);
        Assert.Contains("At age 100 this reduces to $25,187", g.Description);
        Assert.NotNull(Series(MPDA(profile, o, "TotalPaid"), "Death Benefit"));
    }

    [Fact]
    public void TotalIncomeIsALineOverTheAreas()
    {
        // With 300,000 paid, the income of 7,000 a year lies under the paid area in every year.
        ProdProfile profile;
        Packet o = Values(out profile, 300000m);
        Bitmap b = Draw(MPDA(profile, o, "TotalIncome"));
        // The plot area runs from (60,50) to (240,170); the line crosses it from the first age's
        // slot to the last's, in the income's yellow (255,255,96) smoothed at its edges.
        int income = 0;
        // Each of the 180 columns of the plot area counts once if any pixel in it is yellowish.
        // More than 150 columns means the line spans nearly the whole width.
        for (int x = 60; x < 240; x++)
            for (int y = 50; y < 170; y++)
            {
                Color c = b.GetPixel(x, y);
                if (c.R > 200 && c.G > 200 && c.B < 150) { income++; break; }
            }
        Assert.True(income > 150, income + " columns of income");
    }

    [Fact]
    public void MPDAGraphRefusesAGraphNotListedAndABadTheme()
    {
        ProdProfile profile;
        Packet o = Values(out profile);
        // The first case is a name missing from GraphList, and the second a blank name. The third
        // has an empty output packet, so no graph is listed. The fourth is theme 2, against the 0
        // used elsewhere.
        Assert.Equal("Graph \"Bogus\" not available", Assert.Throws<Exception>(() => MPDA(profile, o, "Bogus")).Message);
        Assert.Equal("Invalid \"Graph\"", Assert.Throws<Exception>(() => MPDA(profile, o, " ")).Message);
        Assert.Equal("Graph \"TotalPaid\" not available", Assert.Throws<Exception>(() => MPDA(profile, new Packet(), "TotalPaid")).Message);
        Assert.Equal("Invalid \"Theme\"", Assert.Throws<Exception>(() => MPDA(profile, o, "TotalPaid", 2)).Message);
    }
}
