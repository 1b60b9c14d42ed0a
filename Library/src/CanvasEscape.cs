using System.Text;

namespace Library {

    /// <summary>
    /// Escapes text for a template's RTF source: backslash and braces, and \uN? for characters beyond ASCII.
    /// </summary>
    public class CanvasEscape {
        public static string Out(string s) {
            StringBuilder b = new StringBuilder();
            foreach (char c in s) {
                if (c == '\\' || c == '{' || c == '}') b.Append('\\').Append(c);
                else if (c > 127) b.Append("\\u").Append((int)(short)c).Append('?');
                else b.Append(c);
            }
            return b.ToString();
        }
    }
}
