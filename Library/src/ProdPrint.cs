namespace Library
{
    /// <summary>
    /// A print plug-in for a product (AnnOptionPrint): prints the illustration of a calculation
    /// onto a canvas, after the canvas's last page.
    /// </summary>
    public abstract class ProdPrint
    {
        public string VNum = string.Empty;
        public string Comment = string.Empty;
        public string RPath = string.Empty;

        public abstract void DoPrint(ProdProfile Profile, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Canvas TheCanvas);
    }
}
