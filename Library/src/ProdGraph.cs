namespace Library
{
    /// <summary>
    /// A graph plug-in for a product (MPDAGraph): fills a Graph from a calculator's output, as
    /// the options ask.
    /// </summary>
    public abstract class ProdGraph
    {
        public string VNum = string.Empty;
        public string Comment = string.Empty;
        public string RPath = string.Empty;

        public abstract void DoGraph(ProdProfile Profile, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Graph TheGraph);
    }
}
