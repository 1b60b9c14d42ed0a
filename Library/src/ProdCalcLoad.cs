using System.Windows.Forms;
using System.Xml;

namespace Library
{
    /// <summary>
    /// Runs an action of a product calculator plug-in by name (the profile's ObjCalc), as
    /// BaseCalcLoad does for the other calculators.
    /// </summary>
    public static class ProdCalcLoad
    {
        public static void Invoke(string rpath, string name, ProdProfile Profile, Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
        {
            ProdCalc calc = (ProdCalc)BaseCalcLoad.Create(rpath, name);
            calc.DoCalc(Profile, DataPerson, DataIn, DataOut, Action);
        }

        // The same action run by the web service on the product named by its index; DataOut
        // becomes the service's, and is left empty when the call fails.
        public static void Service(Form Parent, ProxySetup Setup, string Url, int Timeout, string Gate, string Key, string ProdIndex, Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
        {
            XmlElement answer = ProxyCall.Product(Parent, Setup, Url, Timeout, Gate, Key, "Calc",
                ProxyCall.Value("Product", ProdIndex) + ProxyCall.Value("Action", Action) + ProxyCall.Packets(DataPerson, DataIn, DataOut));
            DataOut.Reset();
            if (answer != null) DataOut.MarkupIn(answer["Out"].OuterXml, "Out");
        }
    }
}
