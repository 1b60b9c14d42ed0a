using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Library
{
    /// <summary>
    /// One stored record is one file "name.xml" in the store's folder: a root element Store
    /// holding the record's packets in Packet markup, each with its Tag.
    /// </summary>
    public static class FileStore
    {
        internal const string Ext = ".xml";

        // Throws when the record is missing or unreadable.
        public static ArrayList Load(string storePath, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(storePath, name + Ext));
            ArrayList result = new ArrayList();
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                if (n.Name != "Packet") continue;
                Packet p = new Packet();
                p.MarkupIn(n.OuterXml, "Packet");
                result.Add(p);
            }
            return result;
        }

        internal static void Save(string storePath, string name, ArrayList packets)
        {
            StringBuilder b = new StringBuilder("<Store>\n");
            foreach (object p in packets)
                if (p is Packet) b.Append(((Packet)p).MarkupOut(true)).Append("\n");
            File.WriteAllText(Path.Combine(storePath, name + Ext), b.Append("</Store>\n").ToString(), new UTF8Encoding(false));
        }
    }
}
