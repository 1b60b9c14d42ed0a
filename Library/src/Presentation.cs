using System.Collections;
using System.Xml;

namespace Library
{
    /// <summary>
    /// A presentation that FormShow plays: a file of markup
    /// <c>&lt;Show Title=".."&gt;&lt;Page Title=".." Picture="file|entry"&gt;text&lt;/Page&gt;...&lt;/Show&gt;</c>,
    /// one page a step; a page's picture is named in the program folder, as ResLoad reads it.
    /// </summary>
    public class Presentation
    {
        internal string Title = string.Empty;
        internal ArrayList Pages = new ArrayList();

        public void FileIn(string path)
        {
            XmlDocument d = new XmlDocument();
            d.Load(path);
            Title = d.DocumentElement.GetAttribute("Title");
            Pages.Clear();
            foreach (XmlElement e in d.DocumentElement.SelectNodes("Page")) Pages.Add(e);
        }
    }
}
