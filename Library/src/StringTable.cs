/*
 * Keeps named texts in a table that ignores case, filled from serialized lines or set inside the
 * library, and lists the names it holds.
 */
using System.Collections;

namespace Library
{
    /// <summary>
    /// Texts by name. The serialized form is one "Name=Value" line a text; a missing name reads
    /// as "".
    /// </summary>
    public class StringTable
    {
        Hashtable Texts = new Hashtable(System.StringComparer.OrdinalIgnoreCase);

        public StringTable()
        {
        }

        public StringTable(string serialized)
        {
            foreach (string line in serialized.Split('\n'))
            {
                int i = line.IndexOf('=');
                // A line with no '=' or with '=' first is skipped; a later line with the same name
                // replaces the earlier one.
                if (i > 0)
                {
                    // "Title = Hi\r" gives the name "Title" and the value " Hi": leading spaces
                    // stay and the CR of a CRLF line goes.
                    Texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).TrimEnd('\r');
                }
            }
        }

        public string this[string name]
        {
            get
            {
                string r = (string)Texts[name];
                return r == null ? string.Empty : r;
            }
            internal set
            {
                Texts[name] = value;
            }
        }

        internal ICollection Names
        {
            get
            {
                return Texts.Keys;
            }
        }
    }
}
