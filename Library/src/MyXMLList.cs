using System.Collections;

namespace Library
{
    /// <summary>
    /// The attributes of a tag. Get reads one as the named type ("String", "DateTime", "Int32",
    /// "Int64" or "Boolean"), from the default text when the tag lacks it.
    /// </summary>
    public class MyXMLList
    {
        Hashtable Values;

        public MyXMLList()
        {
            Values = new Hashtable();
        }

        public void Add(string name, string text)
        {
            Values[name] = text;
        }

        public MyXMLValue Get(string name, string text, string type)
        {
            if (Values.ContainsKey(name)) text = (string)Values[name];
            return new MyXMLValue(text, type);
        }
    }
}
