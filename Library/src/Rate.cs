using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace Library
{
    /// <summary>
    /// Named rate tables (columns) of decimal figures indexed by an integer row: an age, a period.
    /// A table or row never set reads 0. Markup: &lt;Rate&gt;&lt;Table Name=".." Row="first
    /// row"&gt;figures for that row and the next ones, split by white space&lt;/Table&gt;&lt;/Rate&gt;.
    /// </summary>
    public class Rate
    {
        Hashtable Tables = new Hashtable(StringComparer.OrdinalIgnoreCase);

        public decimal this[string table, int row]
        {
            get
            {
                Hashtable t = (Hashtable)Tables[table];
                return (t == null || t[row] == null) ? 0m : (decimal)t[row];
            }
            set
            {
                if (!Exists(table)) Tables[table] = new Hashtable();
                ((Hashtable)Tables[table])[row] = value;
            }
        }

        public decimal GetRate(string table, int row)
        {
            return this[table, row];
        }

        public bool Exists(string table)
        {
            return Tables.ContainsKey(table);
        }

        // Makes the table with the rows from..to at 0.
        public void MakeColumn(string table, int from, int to)
        {
            for (int row = from; row <= to; row++) this[table, row] = 0m;
        }

        // Adds the tables found under the element named tag to those already held.
        public void MarkupIn(string xml, string tag)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement top = doc.DocumentElement;
            if (top.Name != tag) top = (XmlElement)top.GetElementsByTagName(tag)[0];
            if (top == null) return;
            foreach (XmlElement e in top.GetElementsByTagName("Table"))
            {
                string name = e.GetAttribute("Name");
                int row = MyConvert.ToInt32(e.GetAttribute("Row"));
                foreach (string figure in e.InnerText.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                    this[name, row++] = decimal.Parse(figure, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }
    }
}
