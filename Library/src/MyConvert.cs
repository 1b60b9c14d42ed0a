using System;
using System.Globalization;

namespace Library
{
    /// <summary>
    /// Conversions to and from the text kept in markup, init files and the registry. Text is
    /// always written and read in the invariant culture; registry values come back as strings
    /// such as "True" or "8080".
    /// </summary>
    public static class MyConvert
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        public static string ToString(DateTime value)
        {
            return value.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        public static string ToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(bool value)
        {
            return value ? "True" : "False";
        }

        public static string ToString(float value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        // null reads as "", so a registry value that was never written gives an empty string.
        public static string ToString(object value)
        {
            if (value == null) return string.Empty;
            if (value is DateTime) return ToString((DateTime)value);
            if (value is bool) return ToString((bool)value);
            if (value is float) return ToString((float)value);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static DateTime ToDateTime(string value)
        {
            DateTime result;
            if (DateTime.TryParseExact(value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out result)) return result;
            return DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        // Text that is empty or not a number reads as 0, as a value never written.
        public static int ToInt32(string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static int ToInt32(object value)
        {
            if (value == null) return 0;
            if (value is string) return ToInt32((string)value);
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static float ToSingle(string value)
        {
            float result;
            return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
        }

        public static float ToSingle(object value)
        {
            if (value == null) return 0f;
            if (value is string) return ToSingle((string)value);
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        // "True", "true" and "1" read as true; anything else, empty included, as false.
        public static bool ToBoolean(string value)
        {
            if (value == null) return false;
            value = value.Trim();
            return string.Compare(value, "True", true) == 0 || value == "1";
        }

        public static bool ToBoolean(object value)
        {
            if (value == null) return false;
            if (value is string) return ToBoolean((string)value);
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }
    }
}
