using System;
using System.IO;
using Library;
using DataNetCommon;
using DataNetWeb;

// Does a web site's part for DataNetWeb against the running database (DataNetWeb.Init names
// it). Run it from the install folder: mono DataNetExample.exe web
class DataNetExample
{
    static int Main(string[] args)
    {
        switch (args.Length > 0 ? args[0].ToLower() : string.Empty)
        {
            case "web": return WebExample();
        }
        Console.WriteLine("Examples: web");
        return 1;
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
        string token = ((GuidPerson)first.Tag).MarkupOut();
        Console.WriteLine("New client " + first["Node"].GetString() + ", token " + token);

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
        wrong.MarkupIn("<Guid><User Data=");
        Console.WriteLine("Malformed token read: user \"" + wrong.id_user + "\", person \"" + wrong.id_person + "\"");

        TableBasic user = (TableBasic)store["UserProfile"].Clone(false);
        user.MyGuid = account.MyGuid;
        store.Read(user);
        Console.WriteLine("Account stats " + user["Stats"].GetString());

        new WebError().AppendLog(new InvalidOperationException("Example error"));
        string log = new AssemblyInfo().RPath + MyErrorLog.DefaultFile;
        Console.WriteLine("Error log " + MyErrorLog.DefaultFile + ": " + File.ReadAllLines(log).Length + " lines");
        return 0;
    }

    static void Print(System.Collections.ArrayList nodes, string indent)
    {
        foreach (BasicNodeData n in nodes)
        {
            Console.WriteLine(indent + n.my_table.MyName + " " + n.my_table["Node"]?.GetString());
            Print(n.my_child, indent + "  ");
        }
    }
}
