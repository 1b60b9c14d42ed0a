namespace Library
{
    /// <summary>
    /// ReadOnly and Write open keys that exist; ReadWrite and WriteCreate also make the keys
    /// that are missing.
    /// </summary>
    public enum WorkRegMode
    {
        ReadOnly,
        ReadWrite,
        Write,
        WriteCreate
    }
}
