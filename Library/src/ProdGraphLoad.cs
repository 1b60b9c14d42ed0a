using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
    /// <summary>
    /// Runs a product graph plug-in by name (the profile's ObjGraph), as BaseCalcLoad does for
    /// the calculators. The graph is named by the option "Graph", the name its host finds it by.
    /// </summary>
    public static class ProdGraphLoad
    {
        public static void Invoke(string rpath, string name, ProdProfile Profile, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Graph TheGraph)
        {
            ProdGraph graph = (ProdGraph)BaseCalcLoad.Create(rpath, name);
            TheGraph.Name = DataOption.GetString("Graph");
            graph.DoGraph(Profile, DataPerson, DataIn, DataOut, DataOption, TheGraph);
        }

        // The same graph made by the web service on the product named by its index, sent back in
        // the file form of Graph.
        public static void Service(Form Parent, ProxySetup Setup, string Url, int Timeout, string Gate, string Key, string ProdIndex, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Graph TheGraph)
        {
            XmlElement answer = ProxyCall.Product(Parent, Setup, Url, Timeout, Gate, Key, "Graph",
                ProxyCall.Value("Product", ProdIndex) + ProxyCall.Packets(DataPerson, DataIn, DataOut) + "<Option>" + DataOption.MarkupOut(false) + "</Option>");
            if (answer == null) return;
            string file = ProxyCall.FileOf(answer, "Graph");
            try { TheGraph.FileIn(file); }
            finally { File.Delete(file); }
        }
    }
}
