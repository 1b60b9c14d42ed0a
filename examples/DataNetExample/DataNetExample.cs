/*
 * Runs one of two examples chosen by the first argument and returns its exit code. The group
 * example fills a TableBasic group record and turns it into a Packet, an RTF layout drawn to PNG,
 * and a sorted token list, once with a payer and once without. The web example creates an account
 * through WebStore and sends a client through WebPerson. It reads the client back by its token,
 * reads the tree and the account, and then logs an error.
 */
using System;
using System.Collections;
using System.IO;
using Library;
using DataNetCommon;
using DataNetUtil;
using DataNetWeb;

// Does a caller's part for DataNetUtil and a web site's part for DataNetWeb, against the running
// database that DataNetWeb.Init names. Run it from the install folder:
// mono DataNetExample.exe group <folder> | web
class DataNetExample
{
    static int Main(string[] args)
    {
        // With no argument the switch sees the empty string, matches no case, and falls to the
        // usage line with exit code 1.
        switch (args.Length > 0 ? args[0].ToLower() : string.Empty)
        {
            case "group": return GroupExample(args[1]);
            case "web": return WebExample();
        }
        Console.WriteLine("Examples: group <folder> | web");
        return 1;
    }

    // A group record with a payer, then without one, into a packet, a template drawn to a PNG
    // in the folder, and a token list; without a payer the $Payer tokens stay as they are.
    static int GroupExample(string folder)
    {
        Directory.CreateDirectory(folder);
        string rtf = Path.Combine(folder, "Group.RTF");
        // The $ words in the RTF are the tokens that ToTemplate and DoSub replace. The verbatim
        // string keeps the RTF backslashes as they are written.
        File.WriteAllText(rtf, @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs24 Group $GroupNumber: $GroupName\par Payer: $PayerName, $PayerOrganization\par $PayerAddress, $PayerLocale\par}");
        TableBasic t = new TableBasic("Group", "GroupIdentity", "GroupNumber", "Name", "HasPayer", "PayerNameFirst", "PayerNameLast", "PayerOrganization", "PayerAddress", "PayerAddress2", "PayerCity", "PayerStateCode", "PayerStateName", "PayerCountry", "PayerZip", "PayerPhone", "PayerEMail", "DiscountList");
        t["GroupIdentity"].MyData = 1001L;
        t["GroupNumber"].MyData = "G-1001";
        t["Name"].MyData = "Teachers Union";
        t["PayerNameFirst"].MyData = "Paul";
        t["PayerNameLast"].MyData = "Payne";
        t["PayerOrganization"].MyData = "County Schools";
        t["PayerAddress"].MyData = "1 Main Street";
        t["PayerCity"].MyData = "Springfield";
        t["PayerStateCode"].MyData = "IL";
        t["PayerZip"].MyData = "62701";
        // The same record goes through twice with only HasPayer changed, so the two PNGs and token
        // lists differ only by the payer flag.
        foreach (bool payer in new bool[] { true, false })
        {
            t["HasPayer"].MyData = payer;
            Packet p = new Packet();
            TableGroup.Pull(p, t, 0);
            // The template is read from the file again on each pass, so the second pass starts
            // from the unsubstituted text rather than from the first pass's result.
            Template layout = new Template();
            layout.FileRead(rtf);
            TableGroup.ToTemplate(layout, p);
            layout.DoSub();
            Canvas c = new Canvas();
            layout.ToCanvas(c);
            string png = Path.Combine(folder, payer ? "WithPayer.png" : "WithoutPayer.png");
            c.Draw(1).Save(png);
            // A SortedList keeps its entries in key order, so the tokens print sorted.
            SortedList tokens = new SortedList();
            TableGroup.ToHash(tokens, p);
            Console.WriteLine((payer ? "With" : "Without") + " a payer: " + png);
            foreach (DictionaryEntry e in tokens)
                Console.WriteLine("  " + e.Key + " = " + e.Value);
        }
        return 0;
    }

    // Signs up an account, sends a client for it twice, reads the client back through its
    // token and logs an error.
    static int WebExample()
    {
        WebStore store = new WebStore();
        TableBasic account = (TableBasic)store["UserProfile"].Clone(false);
        account["NameFirst"].MyData = "Jane";
        account["NameLast"].MyData = "Agent";
        account["Agency"].MyData = "Example Agency";
        account["Stats"].MyData = "<Stats/>";
        store.Insert(account, "Website", "Sign up");
        Console.WriteLine("Account " + account.MyGuid);

        Packet client = new Packet();
        client["AgentTable"] = "UserProfile";
        // AgentGuid ties the client to the account inserted above, through the table that
        // AgentTable names.
        client["AgentGuid"] = account.MyGuid;
        client["AgentTag"] = "Example";
        client["ClientNameFirst"] = "Ann";
        client["ClientNameMiddle"] = "B";
        client["ClientNameLast"] = "Smith";
        client["ClientSex"] = 1;
        client["ClientDOB"] = new DateTime(1950, 3, 1);
        client["ClientAddLine1"] = "12 Oak Street";
        client["ClientCity"] = "Springfield";
        client["ClientStateCode"] = "IL";
        client["ClientStateName"] = "Illinois";
        client["ClientZip"] = "62701";
        client["ClientPhone"] = "217-555-0100";
        client["ClientEMail"] = "ann@example.com";
        WebPerson web = new WebPerson();
        TableBasic first = web.AutoStoreResolve("Website", client);
        // The client's GuidPerson is held in Tag; its markup is the token read back further down.
        string token = ((GuidPerson)first.Tag).MarkupOut();
        Console.WriteLine("New client " + first["Node"].GetString() + ", token " + token);

        // The client is sent again with only the middle name changed. The printed MyGuid
        // comparison shows whether AutoStoreResolve matched it to the first person.
        client["ClientNameMiddle"] = "Beth";
        TableBasic again = web.AutoStoreResolve("Website", client);
        Console.WriteLine("Sent again: same person " + (again.MyGuid == first.MyGuid) + ", now " + again["Node"].GetString());

        GuidPerson guid = new GuidPerson();
        guid.MarkupIn(token);
        Packet p = web.MakePacket(guid);
        foreach (string key in new string[] { "AgentName", "ClientName", "ClientDOB", "ClientAge", "ClientAddress", "ClientLocale", "ClientPhone", "ClientEMail" })
            Console.WriteLine("  " + key + " = " + p.GetString(key));
        BasicTreeData tree = web.ReadTree(guid);
        Print(tree.my_child, "  ");

        GuidPerson wrong = new GuidPerson();
        // This deliberately cut-off token shows what id_user and id_person hold after MarkupIn is
        // given broken markup.
        wrong.MarkupIn("<Guid><User Data=");
        Console.WriteLine("Malformed token read: user \"" + wrong.id_user + "\", person \"" + wrong.id_person + "\"");

        // A fresh clone carrying only the account's MyGuid is read from the store. The Stats
        // printed are therefore what the store holds, not the value set at sign-up.
        TableBasic user = (TableBasic)store["UserProfile"].Clone(false);
        user.MyGuid = account.MyGuid;
        store.Read(user);
        Console.WriteLine("Account stats " + user["Stats"].GetString());

        new WebError().AppendLog(new InvalidOperationException("Example error"));
        // The log is read from the install folder under MyErrorLog.DefaultFile and its lines are
        // counted. ReadAllLines throws if that file is absent.
        string log = new AssemblyInfo().RPath + MyErrorLog.DefaultFile;
        Console.WriteLine("Error log " + MyErrorLog.DefaultFile + ": " + File.ReadAllLines(log).Length + " lines");
        return 0;
    }

    /// <summary>
    /// Walks the node tree depth first, printing each node's table name and Node value, indented
    /// two more spaces per level.
    /// </summary>
    static void Print(System.Collections.ArrayList nodes, string indent)
    {
        foreach (BasicNodeData n in nodes)
        {
            // If the indexer gives null for Node, ?. adds nothing to the line instead of throwing.
            Console.WriteLine(indent + n.my_table.MyName + " " + n.my_table["Node"]?.GetString());
            Print(n.my_child, indent + "  ");
        }
    }
}
