/*
 * Holds named values and named sparse arrays, both matched without regard to case. The typed
 * getters turn a missing or mismatched entry into a default rather than throwing. MarkupOut writes
 * each entry as an element carrying a type name, and MarkupIn reads it back through Parse, so
 * Element and Parse must agree on those type names.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Library
{
    /// <summary>
    /// A bag of named values and of integer-indexed arrays of values, the form in which the
    /// programs and plug-ins hand data to each other. A missing key reads as "", 0, false or an
    /// empty array; callers never check. Keys match without regard to case.
    /// </summary>
    public class Packet
    {
        /// <summary>
        /// Written as the root's Tag attribute only when it holds a string; MarkupIn sets it from
        /// that attribute, and Reset leaves it as it is.
        /// </summary>
        public object Tag;
        Hashtable Values;
        Hashtable Arrays;

        public Packet()
        {
            // With this comparer, "Age" and "AGE" are the same key.
            Values = new Hashtable(StringComparer.OrdinalIgnoreCase);
            Arrays = new Hashtable(StringComparer.OrdinalIgnoreCase);
        }

        public object this[string name]
        {
            get { return Values[name]; }
            set { Values[name] = value; }
        }

        public object this[string name, int index]
        {
            get
            {
                ArrayList a = (ArrayList)Arrays[name];
                // A missing array or an index out of range reads as null instead of throwing.
                return (a == null || index < 0 || index >= a.Count) ? null : a[index];
            }
            set
            {
                ArrayList a = (ArrayList)Arrays[name];
                // Setting past the end pads with nulls: setting index 3 on a new array gives Count
                // 4, with entries 0 to 2 null.
                if (a == null) Arrays[name] = a = new ArrayList();
                while (a.Count <= index) a.Add(null);
                a[index] = value;
            }
        }

        public void Reset()
        {
            Values.Clear();
            // Tag is not cleared here.
            Arrays.Clear();
        }

        public void Import(Packet source)
        {
            Import(source, true);
        }

        // Merges the values and arrays of source into this packet; with overwrite false, a value
        // or array element already here is kept.
        public void Import(Packet source, bool overwrite)
        {
            foreach (DictionaryEntry e in source.Values)
                if (overwrite || !Values.ContainsKey(e.Key)) Values[e.Key] = e.Value;
            foreach (DictionaryEntry e in source.Arrays)
            {
                ArrayList from = (ArrayList)e.Value;
                for (int i = 0; i < from.Count; i++)
                    if (from[i] != null && (overwrite || this[(string)e.Key, i] == null)) this[(string)e.Key, i] = from[i];
            }
        }

        public bool TestValue(string name)
        {
            return Values.ContainsKey(name);
        }

        public bool TestArray(string name)
        {
            return Arrays.ContainsKey(name);
        }

        // The count of entries from index 0 up to the highest one set.
        public int SizeArray(string name)
        {
            ArrayList a = (ArrayList)Arrays[name];
            // The count includes null gaps: an array with only index 5 set gives 6.
            return a == null ? 0 : a.Count;
        }

        // The names of the values, not of the arrays.
        public string[] ListValue()
        {
            string[] result = new string[Values.Count];
            // Hashtable keys come in no set order.
            Values.Keys.CopyTo(result, 0);
            return result;
        }

        public string GetString(string name) { return ToString(this[name]); }
        public string GetString(string name, int index) { return ToString(this[name, index]); }
        public int GetInt32(string name) { return ToInt32(this[name]); }
        public int GetInt32(string name, int index) { return ToInt32(this[name, index]); }
        public decimal GetDecimal(string name) { return ToDecimal(this[name]); }
        public decimal GetDecimal(string name, int index) { return ToDecimal(this[name, index]); }
        /// <summary>
        /// A double goes through decimal first, so it is rounded to decimal precision before being
        /// returned.
        /// </summary>
        public double GetDouble(string name) { return (double)ToDecimal(this[name]); }
        public double GetDouble(string name, int index) { return (double)ToDecimal(this[name, index]); }
        public bool GetBoolean(string name) { return MyConvert.ToBoolean(this[name]); }
        public bool GetBoolean(string name, int index) { return MyConvert.ToBoolean(this[name, index]); }
        public DateTime GetDateTime(string name) { return ToDateTime(this[name]); }
        public DateTime GetDateTime(string name, int index) { return ToDateTime(this[name, index]); }
        public byte[] GetFile(string name) { return ToFile(this[name]); }
        public byte[] GetFile(string name, int index) { return ToFile(this[name, index]); }

        static string ToString(object value)
        {
            // A string is returned as it is; any other value goes through MyConvert.ToString.
            return value is string ? (string)value : MyConvert.ToString(value);
        }

        static int ToInt32(object value)
        {
            // A string goes through decimal and the cast truncates toward zero: "12.7" gives 12,
            // and unparsable text such as "abc" gives 0.
            if (value is string) return (int)ToDecimal(value);
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        static decimal ToDecimal(object value)
        {
            if (value == null) return 0m;
            if (value is string)
            {
                decimal result;
                // NumberStyles.Float takes a sign, a decimal point and an exponent ("1.5e2" gives
                // 150) but not thousands separators, so "1,000" gives 0.
                return decimal.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0m;
            }
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        static DateTime ToDateTime(object value)
        {
            if (value is DateTime) return (DateTime)value;
            string s = value as string;
            // Null, empty text or a value that is neither a DateTime nor a string (an int, say)
            // gives DateTime.MinValue.
            return string.IsNullOrEmpty(s) ? DateTime.MinValue : MyConvert.ToDateTime(s);
        }

        static byte[] ToFile(object value)
        {
            if (value is byte[]) return (byte[])value;
            string s = value as string;
            // Non-empty text is decoded as Base64 and throws FormatException if it is not valid
            // Base64.
            return string.IsNullOrEmpty(s) ? new byte[0] : Convert.FromBase64String(s);
        }

        // ---------------------------------------------------------------------------------
        // Markup: <Packet Tag="…"><Value Name="…" Type="…">…</Value>
        // <Array Name="…" Index="…" Type="…">…</Array></Packet>. A value of a type that has no
        // text form is left out.

        public string MarkupOut(bool root)
        {
            StringBuilder b = new StringBuilder();
            foreach (DictionaryEntry e in Values)
                Element(b, "Value", (string)e.Key, -1, e.Value);
            foreach (DictionaryEntry e in Arrays)
            {
                ArrayList a = (ArrayList)e.Value;
                for (int i = 0; i < a.Count; i++)
                    if (a[i] != null) Element(b, "Array", (string)e.Key, i, a[i]);
            }
            // With root false, only the elements are returned, so a caller can wrap them in an
            // element of its own choosing.
            if (!root) return b.ToString();
            string tag = Tag is string ? " Tag=\"" + Escape((string)Tag) + "\"" : string.Empty;
            return "<Packet" + tag + ">" + b.ToString() + "</Packet>";
        }

        static void Element(StringBuilder b, string element, string name, int index, object value)
        {
            string type, text;
            // A value of any type not tested here (a float, say) returns without writing anything,
            // which drops it from the markup.
            if (value is string) { type = "String"; text = (string)value; }
            else if (value is int) { type = "Int32"; text = MyConvert.ToString((int)value); }
            else if (value is long) { type = "Int64"; text = MyConvert.ToString((long)value); }
            else if (value is decimal) { type = "Decimal"; text = ((decimal)value).ToString(CultureInfo.InvariantCulture); }
            else if (value is double) { type = "Double"; text = ((double)value).ToString("R", CultureInfo.InvariantCulture); }
            else if (value is bool) { type = "Boolean"; text = MyConvert.ToString((bool)value); }
            else if (value is DateTime) { type = "DateTime"; text = MyConvert.ToString((DateTime)value); }
            else if (value is byte[]) { type = "File"; text = Convert.ToBase64String((byte[])value); }
            else if (value is string[]) { type = "Strings"; text = string.Join("\t", (string[])value); }
            else return;
            b.Append("<").Append(element).Append(" Name=\"").Append(Escape(name)).Append("\"");
            // An index of -1 marks a plain value, so no Index attribute is written.
            if (index >= 0) b.Append(" Index=\"").Append(MyConvert.ToString(index)).Append("\"");
            b.Append(" Type=\"").Append(type).Append("\">").Append(Escape(text)).Append("</").Append(element).Append(">");
        }

        static string Escape(string text)
        {
            // CR and LF become character references because an XML parser normalises literal line
            // breaks in text and in attribute values.
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("\r", "&#13;").Replace("\n", "&#10;");
        }

        // Adds the values found under the element named root to those already held.
        public void MarkupIn(string xml, string root)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement top = doc.DocumentElement;
            // When the document element is not root, the first descendant with that name is used;
            // XmlNodeList gives null when there is none, and the next line then returns.
            if (top.Name != root) top = (XmlElement)top.GetElementsByTagName(root)[0];
            if (top == null) return;
            if (top.HasAttribute("Tag")) Tag = top.GetAttribute("Tag");
            foreach (XmlNode n in top.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                // Text, whitespace and comment nodes are skipped.
                if (e == null) continue;
                // InnerText undoes the escaping done by Escape.
                object value = Parse(e.GetAttribute("Type"), e.InnerText);
                // Elements named other than Array or Value are ignored.
                if (e.Name == "Array") this[e.GetAttribute("Name"), MyConvert.ToInt32(e.GetAttribute("Index"))] = value;
                else if (e.Name == "Value") this[e.GetAttribute("Name")] = value;
            }
        }

        static object Parse(string type, string text)
        {
            switch (type)
            {
                case "Int32": return MyConvert.ToInt32(text);
                case "Int64": return long.Parse(text, CultureInfo.InvariantCulture);
                case "Decimal": return decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                case "Double": return double.Parse(text, CultureInfo.InvariantCulture);
                case "Boolean": return MyConvert.ToBoolean(text);
                case "DateTime": return MyConvert.ToDateTime(text);
                case "File": return Convert.FromBase64String(text);
                // Empty text gives an empty array rather than one empty string, matching
                // string.Join of an empty array.
                case "Strings": return text.Length == 0 ? new string[0] : text.Split('\t');
                // "String", a missing Type attribute or any unknown type keeps the text.
                default: return text;
            }
        }
    }
}
