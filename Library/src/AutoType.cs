using System;
using System.Globalization;

namespace Library
{
    /// <summary>
    /// Reads text from an init file as the value it spells: True or False, an integer, a decimal
    /// number, a date in MyConvert's form, else the text itself.
    /// </summary>
    public static class AutoType
    {
        public static object Data(string text)
        {
            long n;
            decimal d;
            DateTime t;
            if (string.Compare(text, "True", true) == 0 || string.Compare(text, "False", true) == 0) return MyConvert.ToBoolean(text);
            if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n)) return n;
            if (decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d)) return d;
            if (DateTime.TryParseExact(text, MyConvert.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out t)) return t;
            return text;
        }
    }
}
