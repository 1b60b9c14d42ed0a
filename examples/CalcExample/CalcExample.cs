using System;
using System.Drawing;
using System.Text.RegularExpressions;
using Library;

// Does a host's part for the calculator plug-ins: loads one by name from the install folder, runs
// an action and prints what comes back. Run it from the install folder:
//   mono CalcExample.exe <plug-in> <action> [Product=<index>] [name=value] [name[i]=value] ...
// Each value goes into both the person and the input packet, as text; each plug-in reads its own
// keys from the packet it uses. With Product=<index> the plug-in is a product calculator, given
// the profiles of Product.NETRes rooted at that product; with Graphs=<folder> as well, each graph
// of its GraphList is drawn by the profile's ObjGraph to <folder>/<name>.png, as FormMPDA shows it.
class CalcExample
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("Usage: CalcExample <plug-in> <action> [Product=<index>] [name=value] [name[i]=value] ...");
            return 1;
        }
        string rpath = new AssemblyInfo().RPath;
        Packet person = new Packet(), dataIn = new Packet(), dataOut = new Packet();
        string product = null, graphs = null;
        for (int i = 2; i < args.Length; i++)
        {
            Match m = Regex.Match(args[i], @"^(\w+)(?:\[(\d+)\])?=(.*)$");
            if (!m.Success) { Console.WriteLine("Not name=value: " + args[i]); return 1; }
            string name = m.Groups[1].Value, value = m.Groups[3].Value;
            if (string.Compare(name, "Product", true) == 0) product = value;
            else if (string.Compare(name, "Graphs", true) == 0) graphs = value;
            else if (m.Groups[2].Success) person[name, int.Parse(m.Groups[2].Value)] = dataIn[name, int.Parse(m.Groups[2].Value)] = value;
            else person[name] = dataIn[name] = value;
        }
        try
        {
            if (product == null) BaseCalcLoad.Invoke(rpath, args[0], person, dataIn, dataOut, args[1]);
            else ProdCalcLoad.Invoke(rpath, args[0], Profile(rpath, product), person, dataIn, dataOut, args[1]);
            if (graphs != null) Draw(rpath, Profile(rpath, product), person, dataIn, dataOut, graphs);
        }
        catch (Exception e)
        {
            Console.WriteLine("Refused: " + e.Message);
            return 2;
        }
        // An action that answers in the input packet (AnnOptionCalc's PrepDataIn) leaves the
        // output packet empty.
        Print(dataOut.ListValue().Length > 0 ? dataOut : dataIn);
        return 0;
    }

    // The profiles of every _*.xml entry of Product.NETRes, as FormMPDA loads them.
    static ProdProfile Profile(string rpath, string index)
    {
        ProdProfile profile = new ProdProfile();
        foreach (ResFileDirEntry e in new ResFile().GetDir(rpath + "Product.NETRes").Directory)
            if (e.Name.StartsWith("_") && e.Name.ToUpper().EndsWith(".XML"))
                profile.MarkupIn(new ResLoad().LoadString(rpath + "Product.NETRes|" + e.Name), "Profile");
        profile.Root = "Product(" + index + ")";
        return profile;
    }

    // FormMPDA's options for each graph (Theme 0, no layout) and its ground, at its size of 3:2.
    static void Draw(string rpath, ProdProfile profile, Packet person, Packet dataIn, Packet dataOut, string folder)
    {
        foreach (string name in dataOut.GetString("GraphList").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            Packet option = new Packet();
            option["Graph"] = name;
            option["Theme"] = 0;
            Graph g = new Graph();
            ProdGraphLoad.Invoke(rpath, profile.GetString("ObjGraph"), profile, person, dataIn, dataOut, option, g);
            using (Bitmap b = new Bitmap(600, 400))
            {
                using (Graphics gr = Graphics.FromImage(b))
                {
                    gr.Clear(Color.DarkGray);
                    g.Render(gr, new Rectangle(0, 0, 600, 400));
                }
                b.Save(System.IO.Path.Combine(folder, g.Name + ".png"));
            }
            Console.WriteLine(g.Name + ": " + g.Description.Replace("\r\n", " "));
        }
    }

    // One line per value, then one line per array with its entries by index.
    static void Print(Packet p)
    {
        string[] names = p.ListValue();
        Array.Sort(names, StringComparer.OrdinalIgnoreCase);
        foreach (string name in names) Console.WriteLine(name + "=" + p.GetString(name));
        foreach (Match m in Regex.Matches(p.MarkupOut(false), "<Array Name=\"(\\w+)\" Index=\"(\\d+)\"[^>]*>([^<]*)</Array>"))
            Console.WriteLine(m.Groups[1].Value + "[" + m.Groups[2].Value + "]=" + m.Groups[3].Value);
    }
}
