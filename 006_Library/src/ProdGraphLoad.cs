namespace Library
{
    /// <summary>
    /// Runs a product graph plug-in by name (the profile's ObjGraph), as BaseCalcLoad does for
    /// the calculators. The graph is named by the option "Graph", the name its host finds it by.
    /// </summary>
    public static class ProdGraphLoad
    {
        public static void Invoke(string rpath, string name, ProdProfile Profile, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Graph TheGraph)
        {
            ProdGraph graph = (ProdGraph)BaseCalcLoad.Create(rpath, name);
            TheGraph.Name = DataOption.GetString("Graph");
            graph.DoGraph(Profile, DataPerson, DataIn, DataOut, DataOption, TheGraph);
        }
    }
}
