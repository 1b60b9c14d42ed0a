namespace Library
{
    /// <summary>
    /// A product of the product drop-down: the name it shows and the profile index it stands for.
    /// </summary>
    public class ProductItem
    {
        string ProdName;
        public string ProdIndex;

        public ProductItem(string name, string index)
        {
            ProdName = name;
            ProdIndex = index;
        }

        public bool IsEqual(string index)
        {
            return string.Compare(ProdIndex, index, true) == 0;
        }

        public override string ToString()
        {
            return ProdName;
        }
    }
}
