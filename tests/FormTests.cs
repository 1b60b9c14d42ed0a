/*
 * Tests several form helpers, each on objects it builds itself: state lists filled into combo
 * boxes from an init override, age tracking by last and nearest birthday, ledger row heights,
 * font-size bounds, locating a refused control's tab page, and a start-up check keyed to a
 * resource file's write time. Only the last test touches disk, and it does so in a fresh temporary
 * folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Library;
using Xunit;

public class FormTests
{
    [Fact]
    public void StatesCascadeByIndexAndFallBackToTheDefault()
    {
        StateList list = new StateList();
        InitFile init = new InitFile();
        // The override gives OH a new name and gives DC an empty entry.
        init.FileText("OH=Ohio State\nDC=");
        list.Override(init);
        ComboBox agent = new ComboBox(), client = new ComboBox();
        list.DropFill(agent);
        list.DropFill(client);
        // Filling a combo box leaves nothing selected.
        Assert.Equal(-1, agent.SelectedIndex);
        MyState state = new MyState();
        state.Default = "OH";
        // The lookup ignores case, so "tx" finds the TX item.
        StateItem tx = state.GetStateItem(agent, "tx");
        Assert.Equal("TX", tx.StateCode);
        // Both combo boxes were filled from one list, so the same code sits at the same index in
        // each.
        Assert.Equal(agent.Items.IndexOf(tx), client.Items.IndexOf(state.GetStateItem(client, "TX")));
        // The override emptied DC, so the lookup falls back to the Default code OH and returns the
        // name the override gave it.
        Assert.Equal("Ohio State", state.GetStateItem(client, "DC").StateName);
        // The first TX item changes the held code from the default. The TX item of the other combo
        // box is then no change, and null neither changes nor clears the code.
        Assert.True(state.Changed(tx));
        Assert.False(state.Changed(state.GetStateItem(client, "TX")));
        Assert.False(state.Changed(null));
        Assert.Equal("TX", state.StateCode);
    }

    [Fact]
    public void AgeLastAndNearestChangeOnlyWhenTheAgeMoves()
    {
        MyAge age = new MyAge();
        // On a first call any age counts as a change.
        Assert.True(age.Changed(40));
        Assert.Equal(40, age.AgeNearest);
        // Forty years and three days back keeps both the last and the nearest age at 40, so
        // nothing moves.
        Assert.False(age.Changed(DateTime.Today.AddYears(-40).AddDays(-3)));
        // Seven months past the 40th birthday is nearer the 41st.
        Assert.True(age.Changed(DateTime.Today.AddYears(-40).AddMonths(-7)));
        Assert.Equal(40, age.AgeLast);
        Assert.Equal(41, age.AgeNearest);
    }

    [Fact]
    public void LedgerCellsTakeTheirAlignmentAndSpan()
    {
        // FormMPDA writes CellAlignX as (int)LedgerAlignX: 0, 1, 2.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { (int)LedgerAlignX.Left, (int)LedgerAlignX.Center, (int)LedgerAlignX.Right });
        CtrlLedger grid = new CtrlLedger();
        grid.FontSize = 10;
        grid[1, 1] = "Name";
        // YAuto gives row 1's automatic height for the cells and font size in place.
        int small = grid.YAuto(1);
        grid.FontSize = 24;
        grid[2, 1] = "Guaranteed";
        Assert.True(grid.YAuto(1) > small);
        // Reset empties every cell, and an empty row's automatic height is then 4.
        grid.Reset();
        Assert.Equal(string.Empty, grid[2, 1]);
        Assert.Equal(4, grid.YAuto(1));
    }

    [Fact]
    public void FontSizesStayInTheMenu()
    {
        // Validate clamps into 0 to 4: -1 becomes 0 and 9 becomes 4.
        Assert.Equal(new[] { 0, 2, 4 }, new[] { FontSize.Validate(-1), FontSize.Validate(2), FontSize.Validate(9) });
        Assert.Equal(1f, FontSize.Factor(2));
        Assert.True(FontSize.Factor(0) < 1f && FontSize.Factor(4) > 1f);
    }

    [Fact]
    public void ARefusedValueNamesItsControlAndPage()
    {
        TabPage page = new TabPage();
        Panel panel = new Panel();
        TextBox box = new TextBox();
        panel.Controls.Add(box);
        page.Controls.Add(panel);
        Validation v = new Validation("Enter the initial premium.", box);
        // FormTab is found by walking up from the text box through the panel to the page.
        Assert.Same(page, v.FormTab);
        Assert.Same(box, v.FormControl);
    }

    [Fact]
    public void AFreshStartIsSeenOncePerInstalledResourceFile()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(folder);
        File.WriteAllText(folder + "FormMPDA.NETRes", "1");
        Hashtable info = new Hashtable();
        info["ResourceFile"] = "FormMPDA.NETRes";
        InitFile init = new InitFile();
        // The same InitFile keeps the record between runs. The first run and the run after the
        // file's write time moves report a fresh start, and the repeat between them does not.
        Assert.True(StartUp.Run(null, folder, info, init));
        Assert.False(StartUp.Run(null, folder, info, init));
        File.SetLastWriteTimeUtc(folder + "FormMPDA.NETRes", DateTime.UtcNow.AddDays(1));
        Assert.True(StartUp.Run(null, folder, info, init));
    }
}
