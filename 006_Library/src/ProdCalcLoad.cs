namespace Library
{
    /// <summary>
    /// Runs an action of a product calculator plug-in by name (the profile's ObjCalc), as
    /// BaseCalcLoad does for the other calculators.
    /// </summary>
    public static class ProdCalcLoad
    {
        public static void Invoke(string rpath, string name, ProdProfile Profile, Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
        {
            ProdCalc calc = (ProdCalc)BaseCalcLoad.Create(rpath, name);
            calc.DoCalc(Profile, DataPerson, DataIn, DataOut, Action);
        }
    }
}
