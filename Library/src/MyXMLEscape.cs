namespace Library
{
    /// <summary>
    /// Escapes text for markup, in element text and attribute values alike. Line breaks are
    /// written as character references so that they come back as they were.
    /// </summary>
    public static class MyXMLEscape
    {
        public static string Out(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("\r", "&#13;").Replace("\n", "&#10;");
        }
    }
}
