/*
 * Exercises the Packet key-value store: defaults for missing keys, indexed array entries, merging
 * with and without overwrite, and a round trip through its markup form. Each test builds its own
 * packets, so no state passes between tests.
 */
using System;
using Library;
using Xunit;

public class PacketTests
{
    [Fact]
    public void MissingKeysReadAsEmptyAndStoredValuesConvert()
    {
        Packet p = new Packet();
        // A missing key reads as the empty or zero value of the requested type instead of
        // throwing, with or without an index.
        Assert.Equal("", p.GetString("None"));
        Assert.Equal("", p.GetString("None", 3));
        Assert.Equal(0, p.GetInt32("None"));
        Assert.Equal(0m, p.GetDecimal("None", 7));
        Assert.False(p.GetBoolean("None"));
        Assert.Empty(p.GetFile("None"));
        p["MW", 2] = -1;
        p["Rate"] = "2.5";
        // The stored int -1 and the string "2.5" both convert to decimal on read.
        Assert.Equal(-1m, p.GetDecimal("MW", 2));
        Assert.Equal(2.5m, p.GetDecimal("Rate"));
        p["JointName"] = string.Empty;
        // TestValue reports whether the key exists, so an empty string still counts as set.
        Assert.True(p.TestValue("JointName"));
        Assert.False(p.TestValue("JointAge"));
    }

    [Fact]
    public void ArraysCountFromZeroToTheHighestIndexSet()
    {
        Packet p = new Packet();
        Assert.False(p.TestArray("MP"));
        Assert.Equal(0, p.SizeArray("MP"));
        p["MP", 4] = 100m;
        Assert.True(p.TestArray("MP"));
        // Setting only index 4 makes the array five long (0 through 4), and the unset slots before
        // it read as zero.
        Assert.Equal(5, p.SizeArray("MP"));
        Assert.Equal(0m, p.GetDecimal("MP", 1));
        // Array entries do not appear in ListValue, which stays empty even though MP is set.
        Assert.Empty(p.ListValue());
    }

    [Fact]
    public void ImportMergesAndKeepsWhatIsHereWithoutOverwrite()
    {
        Packet a = new Packet(), b = new Packet();
        a["Name"] = "A"; a["Age"] = 40;
        b["Name"] = "B"; b["State"] = "OH"; b["MP", 1] = 5m;
        Packet c = new Packet();
        c.Import(a); c.Import(b);
        // Importing b after a overwrites Name by default, while keys found only in a survive: Name
        // ends as "B" and Age stays 40.
        Assert.Equal("B", c.GetString("Name"));
        Assert.Equal(40, c.GetInt32("Age"));
        Assert.Equal(5m, c.GetDecimal("MP", 1));
        // With false as the second argument, the existing Name "A" is kept and only the new key
        // State is added.
        a.Import(b, false);
        Assert.Equal("A", a.GetString("Name"));
        Assert.Equal("OH", a.GetString("State"));
    }

    [Fact]
    public void MarkupRoundTripKeepsTypesTagAndArrays()
    {
        Packet p = new Packet();
        p.Tag = "Person";
        p["Name"] = "Ann <\"&\"> Lee";
        p["Age"] = 61;
        p["Premium"] = 100000.50m;
        p["Qualified"] = true;
        p["DOB"] = new DateTime(1965, 4, 3);
        p["Canvas"] = new byte[] { 1, 2, 250 };
        p["AnnOption", 1] = "Life";
        Packet q = new Packet();
        // MarkupOut(true) writes the root element, which MarkupIn is told to expect as "Packet".
        // The int, decimal, bool, DateTime and byte[] types survive, along with the tag and the
        // characters < " & >.
        q.MarkupIn(p.MarkupOut(true), "Packet");
        Assert.Equal("Person", q.Tag);
        Assert.Equal(p.GetString("Name"), q.GetString("Name"));
        Assert.IsType<int>(q["Age"]);
        Assert.Equal(100000.50m, q["Premium"]);
        Assert.True(q.GetBoolean("Qualified"));
        Assert.Equal(new DateTime(1965, 4, 3), q.GetDateTime("DOB"));
        Assert.Equal(new byte[] { 1, 2, 250 }, q.GetFile("Canvas"));
        // The size is 2 because index 1 was set.
        Assert.Equal(2, q.SizeArray("AnnOption"));
        Assert.Equal("Life", q.GetString("AnnOption", 1));
        // Without its root, the markup is wrapped by the caller, as NETUpdate does.
        Packet r = new Packet();
        r.MarkupIn("<Packet>" + p.MarkupOut(false) + "</Packet>", "Packet");
        Assert.Equal(61, r.GetInt32("Age"));
    }
}
