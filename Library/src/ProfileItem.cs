namespace Library
{
    /// <summary>
    /// A drop-down item that shows a text and carries a value taken from a product profile (a
    /// mode number, a withdrawal type, a rider code).
    /// </summary>
    public class ProfileItem
    {
        string ItemText;
        public object ItemData;

        public ProfileItem(string text, object data)
        {
            ItemText = text;
            ItemData = data;
        }

        public override string ToString()
        {
            return ItemText;
        }
    }
}
