/*
 * Checks the DataNetUtil and DataNetModule helpers on TableBasic records built in memory. The
 * first test moves a group record into a Packet with TableGroup.Pull, then into an RTF Template
 * and a token SortedList. It renders the template to a Canvas file and searches that file's bytes.
 * The second test wraps a record in ModuleData and checks the names and addresses that ComposeData
 * builds from it.
 */
using System.Collections;
using System.IO;
using System.Text;
using Library;
using DataNetModule;
using DataNetUtil;
using Xunit;

public class DataNetUtilTests
{
    // A group record into a packet, a template and a token list; without a payer the $Payer
    // tokens stay in the template, and those an earlier payer left in the list stay too.
    [Fact]
    public void GroupGoesIntoTemplateAndTokensWithItsPayerOnlyWhenItHasOne()
    {
        string rtf = Path.GetTempFileName();
        // A temporary RTF file holds two tokens: $GroupName fills from the group, and
        // $PayerOrganization fills only when the group has a payer.
        File.WriteAllText(rtf, @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs24 $GroupName $PayerOrganization\par}");
        TableBasic t = new TableBasic("Group", "GroupIdentity", "GroupNumber", "Name", "HasPayer", "PayerNameFirst", "PayerNameLast", "PayerOrganization", "PayerCity", "PayerStateCode", "PayerZip", "DiscountList");
        t["GroupIdentity"].MyData = 1001L;
        t["Name"].MyData = "Teachers";
        t["PayerNameFirst"].MyData = "Paul";
        t["PayerNameLast"].MyData = "Payne";
        t["PayerOrganization"].MyData = "Schools";
        t["PayerCity"].MyData = "Springfield";
        t["PayerStateCode"].MyData = "IL";
        // The list is declared outside the loop, so the pass without a payer still sees the
        // entries the payer pass added.
        SortedList tokens = new SortedList();
        foreach (bool payer in new bool[] { true, false })
        {
            t["HasPayer"].MyData = payer;
            Packet p = new Packet();
            TableGroup.Pull(p, t, 0);
            Assert.Equal(1001L, p["GroupIdendity"]);
            Template layout = new Template();
            layout.FileRead(rtf);
            TableGroup.ToTemplate(layout, p);
            // DoSub replaces the tokens, so after rendering the group name is present and the
            // literal payer token remains only without a payer.
            layout.DoSub();
            Canvas c = new Canvas();
            layout.ToCanvas(c);
            string file = Path.GetTempFileName();
            c.FileOut(file);
            // The canvas file's bytes are read as UTF-8 so plain text can be searched for in it.
            string drawn = Encoding.UTF8.GetString(File.ReadAllBytes(file));
            Assert.Contains("Teachers", drawn);
            Assert.Equal(!payer, drawn.Contains("$PayerOrganization"));
            TableGroup.ToHash(tokens, p);
            Assert.Equal("Paul Payne", tokens["$PayerName"]);
            Assert.Equal("Springfield, IL", tokens["$PayerLocale"]);
        }
    }

    [Fact]
    public void ComposedNamesAndAddressesTakeTheFieldsThePrefixNames()
    {
        TableBasic t = new TableBasic("Group", "NameFirst", "NameMiddle", "NameLast", "NameTitle", "PayerAddress", "PayerAddress2", "PayerCity", "PayerStateCode", "PayerStateName", "PayerZip", "PayerCountry");
        foreach (string[] f in new[] { new[] { "NameFirst", "Ann" }, new[] { "NameLast", "Smith" }, new[] { "PayerAddress", "12 Oak Street" }, new[] { "PayerCity", "Springfield" }, new[] { "PayerStateCode", "IL" }, new[] { "PayerStateName", "Illinois" }, new[] { "PayerZip", "62701" } })
            t[f[0]].MyData = f[1];
        ModuleData d = ModuleData.FromTable(t);
        // With no title, NameFormal falls back to first and last name.
        Assert.Equal("Ann Smith", ComposeData.NameFull(d, ""));
        Assert.Equal("Smith, Ann", ComposeData.NameFullReverse(d, ""));
        Assert.Equal("Ann Smith", ComposeData.NameFormal(d, ""));
        Assert.Equal("12 Oak Street", ComposeData.Address(d, "Payer"));
        Assert.Equal("Springfield, IL 62701", ComposeData.Locale(d, "Payer", 0));
        t["NameTitle"].MyData = "Dr.";
        t["PayerAddress2"].MyData = "Suite 4";
        t["PayerCountry"].MyData = "USA";
        d = ModuleData.FromTable(t);
        // Once a title is set, NameFormal gives the title and surname, and Address adds the second
        // address line after a comma.
        Assert.Equal("Dr. Smith", ComposeData.NameFormal(d, ""));
        Assert.Equal("12 Oak Street, Suite 4", ComposeData.Address(d, "Payer"));
        // With 1, AddFull gives one line each for address, address 2, locale with the state name
        // instead of its code, and country, joined by CRLF. Locale with 0 used the code.
        Assert.Equal("12 Oak Street\r\nSuite 4\r\nSpringfield, Illinois 62701\r\nUSA", ComposeData.AddFull(d, "Payer", 1));
    }
}
