using System.Collections;
using System.Windows.Forms;
using Library;
using Xunit;

// Its form is a plain Form, which the FormMPDA tests would answer as a message box.
[Collection("FormMPDA")]
public class CtrlEditOutlayTests
{
    static CtrlEditOutlay Editor(ArrayList keys)
    {
        CtrlEditOutlay e = new CtrlEditOutlay();
        e.Reset(60, 64);
        e.Add("Amount", 1, 2, 0m, 1000m, keys);
        return e;
    }

    // Types text into the cell of an age, as a left click and the keyboard do.
    static decimal Type(CtrlEditOutlay e, int age, string text)
    {
        DataGridView grid = (DataGridView)e.Controls[0];
        grid.CurrentCell = grid.Rows[age - 60].Cells[1];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        return e.Get(0, age);
    }

    [Fact]
    public void AgesRunFromStartToStopBothIncluded()
    {
        CtrlEditOutlay e = Editor(null);
        e.Set(0, 60, 5m);
        e.Set(0, 64, 7m);
        e.Set(0, 65, 9m);
        Assert.Equal(5, ((DataGridView)e.Controls[0]).Rows.Count);
        Assert.Equal(new[] { 5m, 7m, 0m, 0m, 0m }, new[] { e.Get(0, 60), e.Get(0, 64), e.Get(0, 65), e.Get(0, 59), e.Get(1, 60) });
    }

    [Fact]
    public void AmountsStayWithinMinAndMaxAndTheDigits()
    {
        using (Form f = new Form())
        {
            CtrlEditOutlay e = Editor(null);
            f.Controls.Add(e);
            f.Show();
            e.Set(0, 60, 5000m);
            e.Set(0, 61, -3m);
            Assert.Equal(new[] { 1000m, 0m }, new[] { e.Get(0, 60), e.Get(0, 61) });
            Assert.Equal(new[] { 12.35m, 1000m, 0m, 0m }, new[] { Type(e, 62, "12.345"), Type(e, 63, "$2,500"), Type(e, 64, "-50"), Type(e, 60, "none") });
            Assert.Equal("$12.35", ((DataGridView)e.Controls[0]).Rows[2].Cells[1].Value);
        }
    }

    [Fact]
    public void DriverChoicesPassTheLimitsAndShowTheirLabels()
    {
        using (Form f = new Form())
        {
            CtrlEditOutlay e = Editor(new ArrayList { "$0.00\t0", "Interest\t-1" });
            f.Controls.Add(e);
            f.Show();
            e.Set(0, 60, -1m);
            e.Set(0, 61, -2m);
            DataGridView grid = (DataGridView)e.Controls[0];
            Assert.Equal(new object[] { "Interest", "$0.00" }, new[] { grid.Rows[0].Cells[1].Value, grid.Rows[1].Cells[1].Value });
            // An edit that leaves the label as it was keeps the choice; a typed label picks one.
            Assert.Equal(new[] { -1m, -1m, 0m }, new[] { Type(e, 60, "Interest"), Type(e, 62, "interest"), Type(e, 61, "$0.00") });
        }
    }
}
