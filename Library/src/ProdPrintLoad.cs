using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
    /// <summary>
    /// Runs a print plug-in by name (the profile's ObjPrint) on a canvas, as BaseCalcLoad does
    /// for the calculators.
    /// </summary>
    public static class ProdPrintLoad
    {
        public static void Invoke(string rpath, string name, ProdProfile Profile, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Canvas TheCanvas)
        {
            ProdPrint print = (ProdPrint)BaseCalcLoad.Create(rpath, name);
            print.DoPrint(Profile, DataPerson, DataIn, DataOut, DataOption, TheCanvas);
        }

        // The same pages printed by the web service on the product named by its index, sent back
        // in the file form of Canvas with its images in ImageType ("JPEG", "PNG").
        public static void Service(Form Parent, ProxySetup Setup, string Url, int Timeout, string Gate, string Key, string ProdIndex, string ImageType, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Canvas TheCanvas)
        {
            XmlElement answer = ProxyCall.Product(Parent, Setup, Url, Timeout, Gate, Key, "Print",
                ProxyCall.Value("Product", ProdIndex) + ProxyCall.Value("ImageType", ImageType) + ProxyCall.Packets(DataPerson, DataIn, DataOut) + "<Option>" + DataOption.MarkupOut(false) + "</Option>");
            if (answer == null) return;
            string file = ProxyCall.FileOf(answer, "Canvas");
            try { TheCanvas.FileIn(file); }
            finally { File.Delete(file); }
        }
    }
}
