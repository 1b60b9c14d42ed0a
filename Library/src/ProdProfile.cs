using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
    /// <summary>
    /// The product profiles: records such as "Product(MPDA)" holding typed values and records of
    /// their own ("State()", "Outlay(Qualified)"). A key names a value as "Record(arg).Field",
    /// relative to Root, the record the caller stands on; "Record(arg).Root" exists when the
    /// record does. A missing key reads as "", 0 or false, and GetData gives null.
    /// Markup: &lt;Profile&gt;&lt;Record Name="Product(MPDA)"&gt;&lt;Value Name="Index"
    /// Type="String"&gt;MPDA&lt;/Value&gt;&lt;Record Name="State()"&gt;…&lt;/Record&gt;&lt;/Record&gt;&lt;/Profile&gt;,
    /// the values in the markup of Packet.
    /// </summary>
    public class ProdProfile
    {
        public string Root = string.Empty;
        Packet Values = new Packet();
        ArrayList Records = new ArrayList();

        string Full(string key)
        {
            if (Root.Length == 0) return key;
            return key.Length == 0 ? Root : Root + "." + key;
        }

        public string GetString(string key) { return Values.GetString(Full(key)); }
        public int GetInt32(string key) { return Values.GetInt32(Full(key)); }
        public decimal GetDecimal(string key) { return Values.GetDecimal(Full(key)); }
        public bool GetBoolean(string key) { return Values.GetBoolean(Full(key)); }
        public object GetData(string key) { return Values[Full(key)]; }
        public bool Exists(string key) { return Values.TestValue(Full(key)); }

        // The names of the records right under the record key, as keys relative to Root.
        public string[] ListRecord(string key)
        {
            string parent = Full(key);
            ArrayList list = new ArrayList();
            foreach (string r in Records)
            {
                int from = parent.Length == 0 ? 0 : parent.Length + 1;
                if (from > 0 && !r.StartsWith(parent + ".", StringComparison.OrdinalIgnoreCase)) continue;
                if (r.IndexOf('.', from) < 0) list.Add(Root.Length == 0 ? r : r.Substring(Root.Length + 1));
            }
            return (string[])list.ToArray(typeof(string));
        }

        // Removes the record key with all it holds.
        public void DropRecord(string key)
        {
            string path = Full(key) + ".";
            for (int i = Records.Count - 1; i >= 0; i--)
                if (((string)Records[i] + ".").StartsWith(path, StringComparison.OrdinalIgnoreCase)) Records.RemoveAt(i);
            Packet keep = new Packet();
            foreach (string name in Values.ListValue())
                if (!name.StartsWith(path, StringComparison.OrdinalIgnoreCase)) keep[name] = Values[name];
            Values = keep;
        }

        // Adds the records of the profiles that the web service reads from its Product resource.
        public void LoadService(Form Parent, ProxySetup Setup, string Url, int Timeout, string Gate, string Key)
        {
            XmlElement answer = ProxyCall.Product(Parent, Setup, Url, Timeout, Gate, Key, "Profile", string.Empty);
            if (answer == null) return;
            foreach (XmlElement e in answer.GetElementsByTagName("Profile")) MarkupIn(e.OuterXml, "Profile");
        }

        // Adds the records found under the element named root to those already held.
        public void MarkupIn(string xml, string root)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement top = doc.DocumentElement;
            if (top.Name != root) top = (XmlElement)top.GetElementsByTagName(root)[0];
            if (top != null) Read(top, string.Empty);
        }

        void Read(XmlElement e, string prefix)
        {
            Packet p = new Packet();
            p.MarkupIn(e.OuterXml, e.Name);
            foreach (string name in p.ListValue()) Values[prefix + name] = p[name];
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement r = n as XmlElement;
                if (r == null || r.Name != "Record") continue;
                string path = prefix + r.GetAttribute("Name");
                if (!Values.TestValue(path + ".Root")) Records.Add(path);
                Values[path + ".Root"] = true;
                Read(r, path + ".");
            }
        }
    }
}
