using System;

namespace Library
{
    /// <summary>
    /// Escapes a value for a web address: every character but letters, digits and "-._~" is
    /// written as %XX of its UTF-8 bytes, so that a space is "%20" and "&amp;" cannot end the value.
    /// </summary>
    public static class MyUrlEscape
    {
        public static string Out(string text)
        {
            return Uri.EscapeDataString(text);
        }
    }
}
