/*
 * Turns a markup string into a flat series of item objects handed to a callback, with the reader
 * settings deciding what is skipped. FileText stores the text, and Parse reads it from the start
 * on each call.
 */
using System.IO;
using System.Xml;

namespace Library
{
    public delegate void EventMyXMLItem(object user, object item);

    /// <summary>
    /// Reads markup item by item: each start tag, stop tag, empty tag and text is handed to the
    /// handler in order, with entities resolved. Whitespace between tags is not handed on.
    /// </summary>
    public class MyXML
    {
        string Text;

        public MyXML()
        {
            Text = string.Empty;
        }

        public void FileText(string text)
        {
            Text = text;
        }

        public void Parse(EventMyXMLItem handler, object user)
        {
            XmlReaderSettings s = new XmlReaderSettings();
            s.IgnoreWhitespace = true;
            s.IgnoreComments = true;
            s.IgnoreProcessingInstructions = true;
            // A document with a DTD throws rather than being read, and no resolver means nothing
            // outside the text is fetched.
            s.DtdProcessing = DtdProcessing.Prohibit;
            s.XmlResolver = null;
            using (XmlReader r = XmlReader.Create(new StringReader(Text), s))
            {
                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element)
                    {
                        string name = r.Name;
                        // A start tag hands on only its name; attributes are collected only for
                        // empty tags.
                        if (!r.IsEmptyElement)
                        {
                            handler(user, new MyXMLTagStart(name));
                            continue;
                        }
                        MyXMLList list = new MyXMLList();
                        while (r.MoveToNextAttribute()) list.Add(r.Name, r.Value);
                        // An empty tag gives one MyXMLTagEmpty and no stop item, because the
                        // reader reports no end element for it.
                        handler(user, new MyXMLTagEmpty(name, list));
                    }
                    else if (r.NodeType == XmlNodeType.EndElement)
                        handler(user, new MyXMLTagStop());
                    else if (r.NodeType == XmlNodeType.Text || r.NodeType == XmlNodeType.CDATA)
                        handler(user, new MyXMLContent(r.Value));
                }
            }
        }
    }
}
