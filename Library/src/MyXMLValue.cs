/*
 * Turns an attribute's text into the named type once, in the constructor, and keeps the result as
 * an object; the getters then convert or cast that stored object, so text that does not fit the
 * type throws when the value is built rather than when it is read.
 */
using System;
using System.Globalization;

namespace Library
{
    /// <summary>
    /// An attribute value read as a type; text that does not fit the type throws.
    /// </summary>
    public class MyXMLValue
    {
        object Value;

        public MyXMLValue(string text, string type)
        {
            switch (type)
            {
                case "DateTime": Value = MyConvert.ToDateTime(text); break;
                case "Int32": Value = int.Parse(text, CultureInfo.InvariantCulture); break;
                case "Int64": Value = long.Parse(text, CultureInfo.InvariantCulture); break;
                case "Boolean": Value = MyConvert.ToBoolean(text); break;
                // "String" and any type name not listed keep the text unchanged.
                default: Value = text; break;
            }
        }

        public string GetString() { return MyConvert.ToString(Value); }
        /// <summary>
        /// This is an unboxing cast, so it throws InvalidCastException unless the value was built
        /// with type "DateTime".
        /// </summary>
        public DateTime GetDateTime() { return (DateTime)Value; }
        public int GetInt32() { return Convert.ToInt32(Value, CultureInfo.InvariantCulture); }
        public long GetInt64() { return Convert.ToInt64(Value, CultureInfo.InvariantCulture); }
        public bool GetBoolean() { return MyConvert.ToBoolean(Value); }
    }
}
