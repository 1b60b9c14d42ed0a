// Stand-in for the project's web service, Service.asmx: the one SOAP 1.1 method
// Service(string Data, string Key) -> string that ManagerSoap calls. It listens on loopback
// only and answers from the project's own classes: the Update service from BuildPackage, the
// Product service (FormMPDA's service mode) from Product.NETRes and the plug-ins beside it.
// Settings (port, package and install folders, each gate's key) are in ServiceStandIn.Init
// beside it.
//   ServiceStandIn.exe                        serves until it is stopped
//   ServiceStandIn.exe pack <build> [folder [script]]  makes the package of a build from a
//                                             folder, with the update script of a file
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Library;

class ServiceStandIn
{
    const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
    const string ServiceNs = "http://service.example/Service/";

    static InitFile Settings = new InitFile();
    static string RPath = new AssemblyInfo().RPath;

    static int Main(string[] args)
    {
        Settings.FileLoad(RPath + "ServiceStandIn.Init");
        if (args.Length >= 2 && args[0] == "pack")
        {
            string folder = args.Length > 2 ? Folder(args[2], Environment.CurrentDirectory) : Folder(Settings.GetString("InstallPath"), RPath);
            BuildPackage build = new BuildPackage();
            build.PackAuto(folder);
            if (args.Length > 3) build.Registry.Script.Text = File.ReadAllText(args[3]);
            Directory.CreateDirectory(Folder(Settings.GetString("PackagePath"), RPath));
            build.PackBuild(PackageFile(args[1]));
            Console.WriteLine("Package " + PackageFile(args[1]) + " made from " + folder);
            return 0;
        }

        HttpListener listener = new HttpListener();
        string prefix = "http://127.0.0.1:" + Settings.GetInt32("Port") + "/";
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("Serving on " + prefix);
        while (true)
        {
            HttpListenerContext c = listener.GetContext();
            try { Reply(c); }
            catch (Exception e) { Console.WriteLine(e.Message); }
            finally { c.Response.Close(); }
        }
    }

    // A folder from the settings, ending with the separator; one that is not rooted is taken
    // in the given base folder.
    static string Folder(string name, string basePath)
    {
        string full = Path.GetFullPath(Path.Combine(basePath, name));
        return full.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
    }

    static string PackageFile(string build)
    {
        return Folder(Settings.GetString("PackagePath"), RPath) + build + ".NETRes";
    }

    // Reads the SOAP request and writes the answer of Service(Data, Key), or a SOAP fault for a
    // request that is not such a call.
    static void Reply(HttpListenerContext c)
    {
        string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
        string inner;
        try
        {
            XmlDocument soap = new XmlDocument();
            soap.XmlResolver = null;
            soap.LoadXml(body);
            XmlNamespaceManager ns = new XmlNamespaceManager(soap.NameTable);
            ns.AddNamespace("soap", SoapNs);
            ns.AddNamespace("s", ServiceNs);
            XmlNode call = soap.SelectSingleNode("/soap:Envelope/soap:Body/s:Service", ns);
            string result = Service(call["Data", ServiceNs].InnerText, call["Key", ServiceNs].InnerText);
            inner = "<ServiceResponse xmlns=\"" + ServiceNs + "\"><ServiceResult>" + MyXMLEscape.Out(result) + "</ServiceResult></ServiceResponse>";
        }
        catch (Exception e)
        {
            c.Response.StatusCode = 500;
            inner = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + MyXMLEscape.Out(e.Message) + "</faultstring></soap:Fault>";
        }
        byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body>" + inner + "</soap:Body></soap:Envelope>");
        // Each answer closes its connection, so a client leaves none open when it exits.
        c.Response.KeepAlive = false;
        c.Response.ContentType = "text/xml; charset=utf-8";
        c.Response.ContentLength64 = answer.Length;
        c.Response.OutputStream.Write(answer, 0, answer.Length);
    }

    // <Data><Gate Data/><Service Data/><Command Data/><Parameter>…</Parameter></Data>, signed
    // with Base64(MD5(UTF-8(collapsed data + the gate's key))); a failure answers
    // <Data><Error Data="…"/></Data>.
    static string Service(string data, string key)
    {
        try
        {
            XmlDocument d = new XmlDocument();
            d.XmlResolver = null;
            d.LoadXml(data);
            XmlElement top = d["Data"];
            string gate = top["Gate"].GetAttribute("Data");
            if (!Settings.Exists("Key." + gate)) throw new Exception("Gate \"" + gate + "\" unknown");
            string sign = Convert.ToBase64String(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(MyXMLText.Collapse(data) + Settings.GetString("Key." + gate))));
            if (sign != key) throw new Exception("Key invalid for gate \"" + gate + "\"");
            string service = top["Service"].GetAttribute("Data");
            string command = top["Command"].GetAttribute("Data");
            XmlElement p = top["Parameter"];
            if (service == "Update" && command == "GetScript") return "<Data><Script>" + MyXMLEscape.Out(GetScript(p)) + "</Script></Data>";
            if (service == "Update" && command == "GetUpdate") return "<Data><Update>" + MyXMLEscape.Out(GetUpdate(p)) + "</Update></Data>";
            if (service == "Product") return Product(command, p);
            throw new Exception("Service \"" + service + "\" command \"" + command + "\" unknown");
        }
        catch (Exception e)
        {
            return "<Data><Error Data=\"" + MyXMLEscape.Out(e.Message) + "\" /></Data>";
        }
    }

    // The profiles: each entry _*.xml of Product.NETRes, as FormMPDA reads them in direct mode.
    // The other commands run the product's plug-in on the packets sent, as its loader's Invoke
    // does: Calc sends back DataOut, Graph the graph and Print the canvas in their file forms.
    static string Product(string command, XmlElement p)
    {
        StringBuilder answer = new StringBuilder("<Data>");
        ProdProfile profile = new ProdProfile();
        foreach (ResFileDirEntry e in new ResFile().GetDir(RPath + "Product.NETRes").Directory)
        {
            string entry = e.Name.ToUpper();
            if (!entry.StartsWith("_") || !entry.EndsWith(".XML")) continue;
            XmlDocument d = new XmlDocument();
            d.LoadXml(new ResLoad().LoadString(RPath + "Product.NETRes|" + entry));
            answer.Append(d.DocumentElement.OuterXml);
            profile.MarkupIn(d.OuterXml, "Profile");
        }
        if (command == "Profile") return answer.Append("</Data>").ToString();

        string index = p["Product"].GetAttribute("Data");
        foreach (string r in profile.ListRecord(string.Empty))
        {
            profile.Root = r;
            if (string.Compare(profile.GetString("Index"), index, true) == 0) break;
            profile.Root = string.Empty;
        }
        if (profile.Root.Length == 0) throw new Exception("Product \"" + index + "\" not found");
        Packet person = PacketOf(p, "Person"), dataIn = PacketOf(p, "In"), dataOut = PacketOf(p, "Out");
        if (command == "Calc")
        {
            ProdCalcLoad.Invoke(RPath, profile.GetString("ObjCalc"), profile, person, dataIn, dataOut, p["Action"].GetAttribute("Data"));
            return "<Data><Out>" + dataOut.MarkupOut(false) + "</Out></Data>";
        }
        string file = Path.GetTempFileName();
        try
        {
            if (command == "Graph")
            {
                Graph graph = new Graph();
                ProdGraphLoad.Invoke(RPath, profile.GetString("ObjGraph"), profile, person, dataIn, dataOut, PacketOf(p, "Option"), graph);
                graph.FileOut(file);
            }
            else if (command == "Print")
            {
                command = "Canvas";
                Canvas canvas = new Canvas();
                canvas.ImageType = p["ImageType"].GetAttribute("Data");
                ProdPrintLoad.Invoke(RPath, profile.GetString("ObjPrint"), profile, person, dataIn, dataOut, PacketOf(p, "Option"), canvas);
                canvas.FileOut(file);
            }
            else throw new Exception("Service \"Product\" command \"" + command + "\" unknown");
            return "<Data><" + command + " Data=\"" + Convert.ToBase64String(File.ReadAllBytes(file)) + "\" /></Data>";
        }
        finally
        {
            File.Delete(file);
        }
    }

    static Packet PacketOf(XmlElement p, string name)
    {
        Packet packet = new Packet();
        packet.MarkupIn(p[name].OuterXml, name);
        return packet;
    }

    static string Package(XmlElement p)
    {
        string build = p["Package"].GetAttribute("Data");
        string file = PackageFile(build);
        if (!File.Exists(file)) throw new Exception("Package \"" + build + "\" not found");
        return file;
    }

    // The script for the client's <File Name Date Size CRC/> list.
    static string GetScript(XmlElement p)
    {
        ArrayList files = new ArrayList();
        foreach (XmlElement f in p.GetElementsByTagName("File"))
        {
            BuildData bd = new BuildData();
            bd.Name = f.GetAttribute("Name");
            DateTime.TryParse(f.GetAttribute("Date"), out bd.Date);
            bd.Size = MyConvert.ToInt32(f.GetAttribute("Size"));
            long.TryParse(f.GetAttribute("CRC"), NumberStyles.Integer, CultureInfo.InvariantCulture, out bd.CRC);
            files.Add(bd);
        }
        return new BuildPackage().GetScript(Package(p), files);
    }

    // The package entry that a script line's tag names, as BuildFile.Compile stored it.
    static string GetUpdate(XmlElement p)
    {
        return new ResLoad().LoadString(Package(p) + "|" + p["Tag"].GetAttribute("Data"));
    }
}
