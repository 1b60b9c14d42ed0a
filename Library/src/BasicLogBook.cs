using System;
using System.Collections;
using System.Xml;

namespace Library
{
    /// <summary>
    /// The log book of a TableBasic record: who wrote it, when and why, oldest first, so the
    /// first entry is the record's creation. Its markup is
    /// &lt;LogBook&gt;&lt;Entry Date=".." Signature=".." Reason=".."/&gt;&lt;/LogBook&gt;.
    /// </summary>
    public class BasicLogBook
    {
        ArrayList Entries = new ArrayList();

        public BasicLogEntry this[int index]
        {
            get { return (BasicLogEntry)Entries[index]; }
        }

        public int Count
        {
            get { return Entries.Count; }
        }

        public int IndexCreate
        {
            get { return 0; }
        }

        public void Add(string signature, string reason)
        {
            Entries.Add(new BasicLogEntry(MyConvert.ToString(DateTime.Now), signature, reason));
        }

        public string MarkupOut()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("LogBook");
            doc.AppendChild(root);
            foreach (BasicLogEntry e in Entries)
            {
                XmlElement entry = doc.CreateElement("Entry");
                entry.SetAttribute("Date", e.TheDate);
                entry.SetAttribute("Signature", e.TheSignature);
                entry.SetAttribute("Reason", e.TheReason);
                root.AppendChild(entry);
            }
            return doc.OuterXml;
        }

        // Empty text leaves an empty book.
        public void MarkupIn(string xml)
        {
            Entries.Clear();
            if (string.IsNullOrEmpty(xml)) return;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("Entry"))
                Entries.Add(new BasicLogEntry(e.GetAttribute("Date"), e.GetAttribute("Signature"), e.GetAttribute("Reason")));
        }
    }
}
