namespace Library
{
    /// <summary>
    /// A StringTable that its owner fills by name with the texts of its own language.
    /// </summary>
    public class LangStrTable : StringTable
    {
        public new string this[string name]
        {
            get
            {
                return base[name];
            }
            set
            {
                base[name] = value;
            }
        }
    }
}
