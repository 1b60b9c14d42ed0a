namespace Library
{
    /// <summary>
    /// One entry of a BasicLogBook; the date is in MyConvert's text form.
    /// </summary>
    public class BasicLogEntry
    {
        public string TheDate;
        public string TheSignature;
        public string TheReason;

        public BasicLogEntry(string date, string signature, string reason)
        {
            TheDate = date;
            TheSignature = signature;
            TheReason = reason;
        }
    }
}
