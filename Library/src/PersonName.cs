namespace Library
{
    /// <summary>
    /// A person's name composed from its parts; a part that is empty is left out with its space.
    /// </summary>
    public static class PersonName
    {
        // "First Middle Last".
        public static string NameFull(string first, string middle, string last)
        {
            return Join(Join(first, " ", middle), " ", last);
        }

        // "Last, First Middle", or "Last" alone.
        public static string NameFullReverse(string first, string middle, string last)
        {
            return Join(last, ", ", NameFirst(first, middle));
        }

        // "First Middle".
        public static string NameFirst(string first, string middle)
        {
            return Join(first, " ", middle);
        }

        static string Join(string a, string between, string b)
        {
            a = a == null ? string.Empty : a.Trim();
            b = b == null ? string.Empty : b.Trim();
            if (a.Length == 0) return b;
            if (b.Length == 0) return a;
            return a + between + b;
        }
    }
}
