namespace Library
{
    /// <summary>
    /// A calculator plug-in for a product (MPDACalc): like BaseCalc, with the product profile
    /// rooted at the product.
    /// </summary>
    public abstract class ProdCalc
    {
        public string VNum = string.Empty;
        public string Comment = string.Empty;
        public string RPath = string.Empty;

        public abstract void DoCalc(ProdProfile Profile, Packet DataPerson, Packet DataIn, Packet DataOut, string Action);
    }
}
