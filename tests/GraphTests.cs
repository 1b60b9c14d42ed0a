using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Library;
using Xunit;

public class GraphTests
{
    static readonly Color Red = Color.FromArgb(255, 0, 0), Blue = Color.FromArgb(0, 0, 255);

    // Two areas over ages 46 to 55: red, added first, in front of blue, which reaches 1,000.
    static Graph Sample()
    {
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
        for (int x = 0; x < 300; x += 3)
            for (int y = 0; y < 200; y += 3) Assert.Equal(b1.GetPixel(x, y), b2.GetPixel(x, y));
        Assert.ThrowsAny<Exception>(() => back.FileIn(file));
    }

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
        g.TitleX = 0.5f;
        g.TitleY = 0.1f;
        g.LegendX = 0.8f;
        g.LegendY = 0.1f;
        // 450 by 200 keeps the graph 300 by 200 at the left.
        Ctrl c = new Ctrl { Size = new Size(450, 200), TheGraph = g };
        c.Drag(150, 25, 180, 45);
        Assert.Equal("0.6,0.2 0.8,0.1", g.Layout);
        c.Drag(245, 25, 215, 45);
        Assert.Equal("0.6,0.2 0.7,0.2", g.Layout);
        c.Drag(150, 190, 100, 100);
        Assert.Equal("0.6,0.2 0.7,0.2", g.Layout);
    }
}
