/*
 * Builds charts with PlotGraph and ChartImage on a ChartList, renders each onto a white 200x100
 * bitmap and checks chosen pixels, so each expected colour follows from mapping chart values into
 * the plot area. Chart sets Ratio 2 to match the bitmap's width over height, Plot wraps PlotData
 * in a coloured PlotList, and Draw renders with black as the first colour argument. One test
 * checks pie bounds in chart units instead of pixels. The last writes a chart to XML, reads it
 * into a new ChartList and compares every pixel of the two renders.
 */
using System.Drawing;
using System.Xml;
using Library;
using Xunit;

// Charts drawn on a 200x100 bitmap, where PlotGraph's plot area runs from (40,25) to (160,85).
public class ChartTests
{
    static readonly Color Red = Color.FromArgb(255, 0, 0), Blue = Color.FromArgb(0, 0, 255);

    static ChartList Chart()
    {
        return new ChartList { Ratio = 2 };
    }

    static PlotList Plot(Color color, params PlotData[] data)
    {
        PlotList plot = new PlotList { TheColor = color };
        foreach (PlotData d in data) plot.Add(d);
        return plot;
    }

    static Bitmap Draw(ChartList chart)
    {
        Bitmap b = new Bitmap(200, 100);
        using (Graphics g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);
            chart.Render(Color.Black, g, new RectangleF(0, 0, 200, 100));
        }
        return b;
    }

    static void Pixel(Color expected, Bitmap b, int x, int y)
    {
        // Colours are compared through ToArgb because Color equality also compares whether a
        // colour is named, so Color.Yellow would not equal the unnamed colour GetPixel returns.
        Assert.Equal(expected.ToArgb(), b.GetPixel(x, y).ToArgb());
    }

    [Fact]
    public void BarsStandAtTheirValuesOverTheBackdropAndAxes()
    {
        ChartList chart = Chart();
        PlotGraph.Backdrop(chart, Color.Yellow);
        PlotList axis = Plot(Color.Empty, new PlotData(0.5f, "50"));
        PlotGraph.XAxis(chart, axis);
        PlotGraph.YAxis(chart, axis);
        PlotGraph.Bar(chart, Plot(Red, new PlotData(0.5f), new PlotData(1f)));
        Bitmap b = Draw(chart);
        // Two bars share the 120-pixel plot width at 60 pixels each. The 0.5 bar tops out at y =
        // 85 - 0.5 * 60 = 55, so (60,70) is red and (60,45) is backdrop. The full bar reaches y =
        // 25, above (130,30).
        Pixel(Red, b, 60, 70);
        Pixel(Color.Yellow, b, 60, 45);
        Pixel(Red, b, 130, 30);
        // x = 95 lies in the first bar's 60-pixel slot yet shows backdrop, so a bar is narrower
        // than its slot.
        Pixel(Color.Yellow, b, 95, 70);
        // The grid line at 0.5 runs across above the first bar; the x axis lies under both.
        Assert.NotEqual(Color.Yellow.ToArgb(), b.GetPixel(65, 55).ToArgb());
        Assert.NotEqual(Color.Yellow.ToArgb(), b.GetPixel(100, 86).ToArgb());
    }

    [Fact]
    public void LineJoinsItsPointsWithNodes()
    {
        ChartList chart = Chart();
        PlotGraph.Line(chart, Plot(Red, new PlotData(0.5f), new PlotData(0.5f)), 0.04f, PlotNode.Circle);
        Bitmap b = Draw(chart);
        // Both points are 0.5, so the line runs level at y = 55. The node around the first point,
        // at x = 70 in the middle of its slot, reaches y = 58, while the line alone leaves y = 60
        // white.
        Pixel(Red, b, 100, 55);
        Pixel(Color.White, b, 100, 60);
        Pixel(Red, b, 70, 58);
    }

    [Fact]
    public void AreaFillsBetweenFromAndTo()
    {
        ChartList chart = Chart();
        PlotGraph.Area(chart, Plot(Red, new PlotData(0.25f, 0.75f), new PlotData(0.25f, 0.75f)));
        Bitmap b = Draw(chart);
        // From 0.25 and to 0.75 map to y = 70 and y = 40, so y = 55 is filled while y = 35 and y =
        // 75 lie outside.
        Pixel(Red, b, 100, 55);
        Pixel(Color.White, b, 100, 35);
        Pixel(Color.White, b, 100, 75);
    }

    [Fact]
    public void PieSlicesTurnClockwiseAndBreakOut()
    {
        ChartList chart = Chart();
        PlotGraph.Pie(chart, Plot(Red, new PlotData(0f, 0.25f)));
        PlotGraph.Pie(chart, Plot(Blue, new PlotData(0.5f, 0.75f) { Option = PlotData.OptBreakout }));
        Bitmap b = Draw(chart);
        // The circle is centred at (100,55) with radius 30; the blue quarter moves up and left.
        Pixel(Red, b, 110, 65);
        // The red quarter starting at 0 shows below and right of the centre, while the same offset
        // to the left stays white. (98,53), just inside the blue quarter's corner, is white
        // because the broken-out slice no longer touches the centre.
        Pixel(Color.White, b, 90, 65);
        Pixel(Blue, b, 85, 40);
        Pixel(Color.White, b, 98, 53);
    }

    [Fact]
    public void PieIsSquaredOnScreenByRatio()
    {
        foreach (float ratio in new float[] { 2f, 0.5f })
        {
            ChartList chart = new ChartList { Ratio = ratio };
            PlotGraph.Pie(chart, Plot(Red, new PlotData(1f)));
            RectangleF r = ((ChartPath)chart.List[0]).Path.GetBounds();
            // Chart units span both sides of the area, so a circle needs a height in units equal
            // to its width times the ratio. This is checked for a wide and a tall ratio.
            Assert.Equal(r.Width * ratio, r.Height, 3);
            // The centre is the plot area's middle: (40+160)/2/200 = 0.5 and (25+85)/2/100 = 0.55.
            Assert.Equal(0.5f, r.X + r.Width / 2, 3);
            Assert.Equal(0.55f, r.Y + r.Height / 2, 3);
        }
    }

    [Fact]
    public void LegendSwatchSitsLeftOfItsLabel()
    {
        ChartList chart = Chart();
        PlotList plot = Plot(Red);
        plot.FSize = 0.2f;
        PlotGraph.Legend(chart, plot, "Value", Blue, new PointF(0.5f, 0.3f));
        Bitmap b = Draw(chart);
        // The legend point (0.5,0.3) is pixel (100,30). The red swatch lies left of it at x = 88,
        // with a white gap at x = 98 before the label.
        Pixel(Red, b, 88, 42);
        Pixel(Color.White, b, 98, 42);
        bool text = false;
        for (int x = 100; x < 160; x++)
            for (int y = 30; y < 50; y++) text |= b.GetPixel(x, y).B > b.GetPixel(x, y).R + 100;
        Assert.True(text);
    }

    [Fact]
    public void ImageIsPlacedByItsPointAndAlignment()
    {
        ChartList chart = Chart();
        chart.Add(new ChartImage { TheImage = Square(Red), ThePoint = new PointF(0.5f, 0.5f), XAlign = ChartXAlign.Center, YAlign = ChartYAlign.Center, Height = 0.2f });
        Bitmap b = Draw(chart);
        // Height 0.2 of 100 pixels gives a 20-pixel square. Centred on (100,50), it spans x 90 to
        // 110 and y 40 to 60, so (91,41) is inside while (88,50) and (100,62) are not.
        Pixel(Red, b, 100, 50);
        Pixel(Red, b, 91, 41);
        Pixel(Color.White, b, 88, 50);
        Pixel(Color.White, b, 100, 62);
    }

    [Fact]
    public void MarkupReadBackDrawsTheSame()
    {
        ChartList chart = Chart();
        PlotGraph.Backdrop(chart, Color.Yellow);
        PlotList plot = Plot(Red, new PlotData(0.2f, "A"), new PlotData(0.7f, "B"), new PlotData(0.4f, "C"));
        plot.Shadow = true;
        plot.Alpha = 0.5f;
        plot.Gamma = 2f;
        PlotGraph.XAxis(chart, plot);
        PlotGraph.Bar(chart, plot);
        PlotGraph.Line(chart, plot, 0.02f, System.Drawing.Drawing2D.DashStyle.Dash, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineCap.Triangle, PlotNode.Diamond);
        PlotGraph.Pie(chart, Plot(Blue, new PlotData(0.1f, 0.6f, "P")));
        chart.Add(new ChartImage { TheImage = Square(Blue), ThePoint = new PointF(0.9f, 0.9f), XAlign = ChartXAlign.Right, YAlign = ChartYAlign.Bottom, Height = 0.1f });
        XmlDocument doc = new XmlDocument();
        doc.AppendChild(doc.CreateElement("Test"));
        XmlElement e = chart.MarkupOut(doc.DocumentElement);
        // The new ChartList keeps its default Ratio until MarkupIn reads the stored one, which the
        // next line checks.
        ChartList back = new ChartList();
        back.MarkupIn(e);
        Assert.Equal(2f, back.Ratio);
        Assert.Equal(chart.List.Count, back.List.Count);
        Bitmap b1 = Draw(chart), b2 = Draw(back);
        // Every pixel must match, so shadow, alpha, gamma, dash, caps, diamond nodes, the labelled
        // pie and the aligned image all come back from the XML.
        for (int x = 0; x < 200; x++)
            for (int y = 0; y < 100; y++) Assert.Equal(b1.GetPixel(x, y), b2.GetPixel(x, y));
    }

    static Bitmap Square(Color color)
    {
        Bitmap b = new Bitmap(10, 10);
        using (Graphics g = Graphics.FromImage(b)) g.Clear(color);
        return b;
    }
}
