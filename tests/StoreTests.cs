/*
 * Saves sample quotes into a temporary folder store, loads them back, lists them and backs them up
 * and restores them, and checks each result. The constructor points the store at a fresh folder
 * under the temp path and sets the listing columns. Dispose removes that folder afterwards. Quote
 * builds the packets that Save hands to the store, and the tests then read files from PathToStore.
 */
using System;
using System.Collections;
using System.IO;
using Library;
using Xunit;

public class StoreTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own store and its own temp
    /// folder.
    /// </summary>
    MyStore Store = new MyStore();

    public StoreTests()
    {
        // A rooted gate puts the build's data folder, and so the store, under the temp folder.
        Store.TheGate = Path.Combine(Path.GetTempPath(), "StoreTests" + Guid.NewGuid().ToString("N"));
        Store.TheBuild = "MPDA";
        Store.FileDir = "Storage";
        // Each column is a caption, a tab, then a packet tag and a key. The listing test expects
        // the quote's own name in the last column, which has no path.
        Store.Columns.Add("Agent\tPerson/AgentNameReverse");
        Store.Columns.Add("Client\tPerson/ClientNameReverse");
        Store.Columns.Add("Product\tProduct/ProductName");
        Store.Columns.Add("Premium\tIn/TextPremium");
        Store.Columns.Add("Description");
    }

    public void Dispose()
    {
        // The delete is recursive, so the store folder and any backup file under the gate go with
        // it.
        if (Directory.Exists(Store.TheGate)) Directory.Delete(Store.TheGate, true);
    }

    /// <summary>
    /// Returns the packets in the order Product, Person, In, Out, Preview. Only slot 1 of Graphs is
    /// filled here, and the first test adds slot 0.
    /// </summary>
    static ArrayList Quote(string client, string premium)
    {
        Packet product = new Packet { Tag = "Product" }, person = new Packet { Tag = "Person" }, inData = new Packet { Tag = "In" };
        Packet preview = new Packet { Tag = "Preview" };
        product["ProductName"] = "MPDA 7";
        person["ClientNameReverse"] = client;
        person["ClientAge"] = 40;
        person["ClientDOB"] = new DateTime(1986, 5, 17);
        inData["Premium"] = 100000m;
        inData["TextPremium"] = premium;
        preview["Canvas"] = new byte[] { 0xFF, 0xD8, 0, 60, 38 };
        preview["IsSigned"] = true;
        preview["Graphs", 1] = new byte[] { 1, 2, 3 };
        return new ArrayList { product, person, inData, new Packet { Tag = "Out" }, preview };
    }

    void Save(string name, ArrayList packets)
    {
        // Passes null for the first three arguments and 1f, the same values the first test gives
        // Load.
        Store.Save(null, null, null, 1f, name, packets);
    }

    [Fact]
    public void SavedQuoteLoadsBackWithItsTagsAndValues()
    {
        // Graph 0 goes in and out as PullDataPreview and PushDataPreview carry it, through a file.
        string file = Path.Combine(Store.TheGate, "Graph.tmp");
        Directory.CreateDirectory(Store.TheGate);
        Graph graph = new Graph();
        graph.Name = "Values";
        graph.FileOut(file);
        // The client name holds angle brackets, an ampersand, quotes and a newline, so the load
        // checks that stored text keeps them exactly.
        ArrayList quote = Quote("Doe, <Jane> & \"Jo\"\nJr", "100,000.00");
        ((Packet)quote[4])["Graphs", 0] = RawFile.Read(file);
        Save("Doe 2026", quote);
        ArrayList back = FileStore.Load(Store.PathToStore, "Doe 2026");
        string tags = string.Empty;
        foreach (Packet p in back) tags += p.Tag + " ";
        // The loop adds a space after each tag, so the expected string ends with one.
        Assert.Equal("Product Person In Out Preview ", tags);
        Packet person = (Packet)back[1], inData = (Packet)back[2], preview = (Packet)back[4];
        Assert.Equal("Doe, <Jane> & \"Jo\"\nJr", person.GetString("ClientNameReverse"));
        Assert.Equal(40, person["ClientAge"]);
        Assert.Equal(new DateTime(1986, 5, 17), person["ClientDOB"]);
        Assert.Equal(100000m, inData["Premium"]);
        Assert.Equal(new byte[] { 0xFF, 0xD8, 0, 60, 38 }, preview.GetFile("Canvas"));
        Assert.True(preview.GetBoolean("IsSigned"));
        // Slots 0 and 1 are both filled, so the size is 2.
        Assert.Equal(2, preview.SizeArray("Graphs"));
        Assert.Equal(new byte[] { 1, 2, 3 }, preview.GetFile("Graphs", 1));
        RawFile.Write(file, preview.GetFile("Graphs", 0));
        graph = new Graph();
        graph.FileIn(file);
        Assert.Equal("Values", graph.Name);
        // The instance Load reads the same saved quote, so all 5 packets come back.
        Assert.Equal(5, Store.Load(null, null, null, 1f, "Doe 2026").Count);
        // FormMPDA's New falls back to its own defaults when the default quote can't be loaded.
        Assert.ThrowsAny<Exception>(() => FileStore.Load(Store.PathToStore, "Gone"));
    }

    [Fact]
    public void ListingShowsEachColumnsValueOrTheQuotesName()
    {
        Save("b smith", Quote("Smith, Bob", "5,000.00"));
        ArrayList doe = Quote("Doe, Jane", "100,000.00");
        ((Packet)doe[1])["AgentNameReverse"] = "Roe, Rick";
        Save("A Doe", doe);
        // A cut-off file must still appear in the listing, with empty cells and its name.
        File.WriteAllText(Store.PathToStore + "Broken.xml", "<Store><Packet");
        SortedList rows = Store.List();
        // Ordinal order would put "Broken" before "b smith", so this order shows the keys sorted
        // without regard to case.
        Assert.Equal(new object[] { "A Doe", "b smith", "Broken" }, new ArrayList(rows.Keys).ToArray());
        Assert.Equal(new[] { "Roe, Rick", "Doe, Jane", "MPDA 7", "100,000.00", "A Doe" }, (string[])rows["A Doe"]);
        // Agent is empty because this quote never sets AgentNameReverse.
        Assert.Equal(new[] { "", "Smith, Bob", "MPDA 7", "5,000.00", "b smith" }, (string[])rows["b smith"]);
        Assert.Equal(new[] { "", "", "", "", "Broken" }, (string[])rows["Broken"]);
    }

    [Fact]
    public void NamesMustBeGivenAndFitAFileName()
    {
        // NameError returns an empty string for a usable name and a message otherwise.
        Assert.NotEqual("", MyStore.NameError(""));
        foreach (string bad in new[] { "a/b", "a\\b", "a:b", "a?", "<a>" })
            Assert.NotEqual("", MyStore.NameError(bad));
        Assert.Equal("", MyStore.NameError("Doe, Jane 2026-12-13 #2"));
    }

    [Fact]
    public void BackupRestoresIntoAnEmptiedStoreAndOverSameNamedQuotes()
    {
        string backup = Path.Combine(Store.TheGate, "Backup.NETRes");
        Save("Doe", Quote("Doe, Jane", "100,000.00"));
        Save("Roe", Quote("Roe, Rick", "5,000.00"));
        Assert.Equal(2, Store.BackupFile(backup));
        // The whole store folder goes, so the restore must recreate it.
        Directory.Delete(Store.PathToStore, true);
        Assert.Equal(2, Store.RestoreFile(backup));
        Assert.Equal("Roe, Rick", ((string[])Store.List()["Roe"])[1]);
        Assert.Equal(new byte[] { 1, 2, 3 }, ((Packet)FileStore.Load(Store.PathToStore, "Roe")[4]).GetFile("Graphs", 1));

        // A name matches the stored one whatever its case.
        Save("DOE", Quote("Doe, John", "1.00"));
        Save("New", Quote("New, Ned", "2.00"));
        Assert.Equal("Doe, John", ((string[])Store.List()["Doe"])[1]);
        // Doe and Roe are written back over the current files. New is not in the backup and stays,
        // which leaves 3 files.
        Assert.Equal(2, Store.RestoreFile(backup));
        Assert.Equal(3, Directory.GetFiles(Store.PathToStore).Length);
        SortedList rows = Store.List();
        Assert.Equal(new object[] { "Doe", "New", "Roe" }, new ArrayList(rows.Keys).ToArray());
        Assert.Equal("Doe, Jane", ((string[])rows["Doe"])[1]);
    }
}
