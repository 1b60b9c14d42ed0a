namespace Library
{
    /// <summary>
    /// Runs a print plug-in by name (the profile's ObjPrint) on a canvas, as BaseCalcLoad does
    /// for the calculators.
    /// </summary>
    public static class ProdPrintLoad
    {
        public static void Invoke(string rpath, string name, ProdProfile Profile, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Canvas TheCanvas)
        {
            ProdPrint print = (ProdPrint)BaseCalcLoad.Create(rpath, name);
            print.DoPrint(Profile, DataPerson, DataIn, DataOut, DataOption, TheCanvas);
        }
    }
}
