using System;
using System.Collections;
using System.Globalization;

namespace Library
{
    /// <summary>
    /// A statement of ScriptEngine, found by its Keyword. Process gets the words after the
    /// keyword and reads them through the helpers: a word is a string, a date, an integer, or
    /// the name of a variable in the bank, which must have been set.
    /// </summary>
    public abstract class ScriptCommand
    {
        public abstract string Keyword { get; }
        public abstract object Process(Packet bank, ArrayList words);

        protected object GetObject(TextParseWord w, Packet bank)
        {
            switch (w.Kind)
            {
                case '"': return w.Text;
                case '\'': return ToDate(w.Text);
                case '0': return long.Parse(w.Text, CultureInfo.InvariantCulture);
            }
            if (!bank.TestValue(w.Text)) throw new Exception("Variable \"" + w.Text + "\" not set");
            return bank[w.Text];
        }

        protected string GetString(TextParseWord w, Packet bank)
        {
            return MyConvert.ToString(GetObject(w, bank));
        }

        protected DateTime GetDateTime(TextParseWord w, Packet bank)
        {
            object o = GetObject(w, bank);
            return o is DateTime ? (DateTime)o : ToDate(MyConvert.ToString(o));
        }

        protected long GetInt64(TextParseWord w, Packet bank)
        {
            return Convert.ToInt64(GetObject(w, bank), CultureInfo.InvariantCulture);
        }

        protected bool GetBoolean(TextParseWord w, Packet bank)
        {
            return MyConvert.ToBoolean(GetObject(w, bank));
        }

        protected void SetVariable(TextParseWord w, Packet bank, object value)
        {
            if (w.Kind != 'a') throw new Exception("Variable name expected, found \"" + w.Text + "\"");
            bank[w.Text] = value;
        }

        // Package files carry MyConvert's form; override files the server's "G" form.
        static DateTime ToDate(string text)
        {
            DateTime result;
            if (DateTime.TryParseExact(text, MyConvert.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out result)) return result;
            return DateTime.Parse(text, CultureInfo.CurrentCulture);
        }
    }
}
