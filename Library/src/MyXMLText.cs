using System.Text.RegularExpressions;

namespace Library
{
    public static class MyXMLText
    {
        // Drops each line break with the spaces and tabs around it, so markup written over
        // several indented lines becomes one line.
        public static string Collapse(string xml)
        {
            return Regex.Replace(xml, "[ \t]*[\r\n]+[ \t]*", string.Empty);
        }
    }
}
