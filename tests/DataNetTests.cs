/*
 * Exercises DataNetWeb's client storage against a live store. Each test signs up an agent account
 * with Account, builds a client Packet tied to that account with Client, and passes it to
 * WebPerson.AutoStoreResolve, which either stores a new person or returns one already stored. The
 * resolved person's GuidPerson token then drives MakePacket and ReadTree. The last test checks
 * that WebError.AppendLog adds to the error log beside the test binaries.
 */
using System;
using System.IO;
using Library;
using DataNetWeb;
using Xunit;

// DataNetWeb against the running database that DataNetWeb.Init names (.ci/run starts it);
// each test signs up an account of its own.
public class DataNetTests
{
    public DataNetTests()
    {
        string rpath = AppDomain.CurrentDomain.BaseDirectory;
        // xUnit builds a new instance for each test, so the installed resource file is copied next
        // to the binaries, overwriting any earlier copy, before every test.
        File.Copy(Path.Combine(rpath, "../../install/DataNetWeb.NETRes"), Path.Combine(rpath, "DataNetWeb.NETRes"), true);
    }

    static string Account(WebStore store)
    {
        TableBasic account = (TableBasic)store["UserProfile"].Clone(false);
        account["NameFirst"].MyData = "Jane";
        account["NameLast"].MyData = "Agent";
        // Stats starts as an empty element, and the first test later finds a client count inside
        // it.
        account["Stats"].MyData = "<Stats/>";
        store.Insert(account, "Test", "Sign up");
        // The guid assigned on Insert identifies the account, and Client puts it in AgentGuid to
        // tie each client to this account.
        return account.MyGuid;
    }

    static Packet Client(string account, string first, string middle, int sex, int age, DateTime dob)
    {
        Packet p = new Packet();
        p["AgentTable"] = "UserProfile";
        p["AgentGuid"] = account;
        p["ClientNameFirst"] = first;
        p["ClientNameMiddle"] = middle;
        p["ClientNameLast"] = "Smith";
        p["ClientSex"] = sex;
        p["ClientAge"] = age;
        // A DateTime of zero ticks leaves ClientDOB out, which is how the tests pass a client with
        // no birth date.
        if (dob.Ticks > 0) p["ClientDOB"] = dob;
        p["ClientAddLine1"] = "12 Oak Street";
        p["ClientCity"] = "Springfield";
        p["ClientStateCode"] = "IL";
        p["ClientZip"] = "62701";
        p["ClientPhone"] = "217-555-0100";
        p["ClientEMail"] = "ann@example.com";
        return p;
    }

    [Fact]
    public void NewClientIsStoredThenFoundAgainWithTheLongerMiddleName()
    {
        WebStore store = new WebStore();
        string account = Account(store);
        WebPerson web = new WebPerson();
        TableBasic first = web.AutoStoreResolve("Test", Client(account, "Ann", "B", 1, 0, new DateTime(1950, 3, 1)), store);
        TableBasic again = web.AutoStoreResolve("Test", Client(account, "Ann", "Beth", 1, 0, new DateTime(1950, 3, 1)), store);
        // The second call finds the first person and keeps the longer middle name Beth in the Node
        // text. The account's Stats then count one client, not two.
        Assert.Equal(first.MyGuid, again.MyGuid);
        Assert.Equal("Smith, Ann Beth", again["Node"].GetString());

        TableBasic user = (TableBasic)store["UserProfile"].Clone(false);
        user.MyGuid = account;
        store.Read(user);
        Assert.Contains("<Count Total=\"1\" />", user["Stats"].GetString());
    }

    [Fact]
    public void PacketAndTreeGiveBackTheClientNamedByItsToken()
    {
        WebStore store = new WebStore();
        WebPerson web = new WebPerson();
        TableBasic person = web.AutoStoreResolve("Test", Client(Account(store), "Ann", "B", 1, 0, new DateTime(1950, 3, 1)), store);
        GuidPerson guid = new GuidPerson();
        // The token is copied through its markup, so the test works from a token rebuilt the way a
        // stored one would be.
        guid.MarkupIn(((GuidPerson)person.Tag).MarkupOut());
        // A malformed token changes nothing.
        guid.MarkupIn("<Guid><User Data=");
        Assert.Equal(person.MyGuid, guid.id_person);

        Packet p = web.MakePacket(guid, store);
        Assert.Equal("Jane Agent", p.GetString("AgentName"));
        Assert.Equal("Ann B Smith", p.GetString("ClientName"));
        Assert.Equal(new DateTime(1950, 3, 1), p.GetDateTime("ClientDOB"));
        Assert.Equal("12 Oak Street", p.GetString("ClientAddress"));
        // The locale is composed as city, a comma, state code and zip.
        Assert.Equal("Springfield, IL 62701", p.GetString("ClientLocale"));
        Assert.Equal("217-555-0100", p.GetString("ClientPhone"));
        Assert.Equal("ann@example.com", p.GetString("ClientEMail"));
        // The household's node in the tree holds two children here.
        Assert.Equal(2, web.ReadTree(guid, store).FindNode(guid.id_household).my_child.Count);
        // A token whose person is not in the tree still gives the household's address.
        guid.id_person = Guid.NewGuid().ToString();
        p = web.MakePacket(guid, store);
        // With an unknown person, the address still comes from the household, while the name and
        // phone come back empty.
        Assert.Equal("12 Oak Street||", p.GetString("ClientAddress") + "|" + p.GetString("ClientName") + "|" + p.GetString("ClientPhone"));
    }

    [Fact]
    public void ResolveMatchesOnSurnameSexAndBirthDateOrAgeUnderTheSameAccount()
    {
        WebStore store = new WebStore();
        string account = Account(store);
        WebPerson web = new WebPerson();
        DateTime none = new DateTime(0);
        string ann = web.AutoStoreResolve("Test", Client(account, "Ann", "", 1, 0, new DateTime(1950, 3, 1)), store).MyGuid;
        // Each of these calls differs from Ann in just one of sex, birth year or account, and each
        // one yields a new person.
        Assert.NotEqual(ann, web.AutoStoreResolve("Test", Client(account, "Ann", "", 0, 0, new DateTime(1950, 3, 1)), store).MyGuid);
        Assert.NotEqual(ann, web.AutoStoreResolve("Test", Client(account, "Ann", "", 1, 0, new DateTime(1951, 3, 1)), store).MyGuid);
        Assert.NotEqual(ann, web.AutoStoreResolve("Test", Client(Account(store), "Ann", "", 1, 0, new DateTime(1950, 3, 1)), store).MyGuid);
        // Without a birth date the ages must agree; a first name that differs only scores less.
        string bob = web.AutoStoreResolve("Test", Client(account, "Bob", "", 0, 40, none), store).MyGuid;
        Assert.Equal(bob, web.AutoStoreResolve("Test", Client(account, "Robert", "", 0, 40, none), store).MyGuid);
        // Ages 40 and 41 differ, so without a birth date no match is made.
        Assert.NotEqual(bob, web.AutoStoreResolve("Test", Client(account, "Bob", "", 0, 41, none), store).MyGuid);
        // The extra persons stored above do not stop Ann's exact details from resolving to her
        // again.
        Assert.Equal(ann, web.AutoStoreResolve("Test", Client(account, "Ann", "", 1, 0, new DateTime(1950, 3, 1)), store).MyGuid);
    }

    [Fact]
    public void AppendLogAddsAnEntryToTheErrorLog()
    {
        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MyErrorLog.DefaultFile);
        // The log may hold entries from earlier runs, so only the text after the old content is
        // searched for the new entry.
        string before = File.Exists(log) ? File.ReadAllText(log) : string.Empty;
        new WebError().AppendLog(new InvalidOperationException("Lost connection"));
        string after = File.ReadAllText(log);
        Assert.StartsWith(before, after);
        Assert.Contains("System.InvalidOperationException: Lost connection", after.Substring(before.Length));
    }
}
