/*
 * Splits a script line into words for the script reader and returns them in order in an ArrayList
 * of TextParseWord. A quote opens a word that runs to the same quote, with escapes only inside
 * double quotes. Any other run of non-blank characters is checked as a signed long to choose
 * between an integer and a name.
 */
using System;
using System.Collections;
using System.Text;

namespace Library
{
    /// <summary>
    /// A word of a script line: "text" with backslash escapes (Kind '"'), 'date' (Kind '\''),
    /// an integer (Kind '0'), or a name (Kind 'a'). Words are parted by blanks.
    /// </summary>
    public class TextParseWord
    {
        internal char Kind;
        internal string Text;

        internal static ArrayList Parse(string line)
        {
            ArrayList words = new ArrayList();
            int i = 0;
            while (true)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
                if (i == line.Length) return words;
                TextParseWord w = new TextParseWord();
                StringBuilder b = new StringBuilder();
                char c = line[i];
                if (c == '"' || c == '\'')
                {
                    w.Kind = c;
                    for (i++; i < line.Length && line[i] != c; i++)
                    {
                        // A backslash is dropped and the next character kept, so \" stays in the
                        // word. A backslash as the last character is kept, and the word is then
                        // unterminated.
                        if (c == '"' && line[i] == '\\' && i + 1 < line.Length) i++;
                        b.Append(line[i]);
                    }
                    // The post-increment steps past the closing quote; with none found, the parse
                    // throws.
                    if (i++ == line.Length) throw new Exception("Unterminated " + (c == '"' ? "string" : "date") + " in \"" + line.Trim() + "\"");
                }
                else
                {
                    for (; i < line.Length && !char.IsWhiteSpace(line[i]); i++) b.Append(line[i]);
                    long n;
                    // Only a leading sign is allowed, so "-12" and "+7" are integers. "1,000",
                    // "1.5" and values beyond the long range become names.
                    w.Kind = long.TryParse(b.ToString(), System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out n) ? '0' : 'a';
                }
                w.Text = b.ToString();
                words.Add(w);
            }
        }
    }
}
