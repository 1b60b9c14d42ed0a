using System;
using System.Globalization;

namespace Library
{
    /// <summary>
    /// The number formats of text boxes and printed values: "65", "$1,234.50", "3.50%",
    /// "1,234". GetInt32 and GetDecimal read back any of them; text that is empty or no number
    /// reads as 0.
    /// </summary>
    public static class TextForm
    {
        static readonly NumberFormatInfo Format = new CultureInfo("en-US", false).NumberFormat;

        public static string SetInteger(int value)
        {
            return value.ToString("0", Format);
        }

        public static string SetDollar(decimal value, int digits)
        {
            string text = Math.Abs(value).ToString("N" + digits.ToString(CultureInfo.InvariantCulture), Format);
            return (value < 0 ? "-$" : "$") + text;
        }

        // The value is already in percent: 3.5 shows as "3.50%".
        public static string SetPercent(decimal value, int digits)
        {
            return value.ToString("F" + digits.ToString(CultureInfo.InvariantCulture), Format) + "%";
        }

        public static string SetReal(decimal value, int digits)
        {
            return value.ToString("N" + digits.ToString(CultureInfo.InvariantCulture), Format);
        }

        public static int GetInt32(string text)
        {
            return (int)Math.Round(GetDecimal(text), MidpointRounding.AwayFromZero);
        }

        public static decimal GetDecimal(string text)
        {
            decimal result;
            string clean = (text == null ? string.Empty : text).Replace("$", string.Empty).Replace("%", string.Empty).Replace(",", string.Empty).Trim();
            return decimal.TryParse(clean, NumberStyles.Float, Format, out result) ? result : 0m;
        }
    }
}
