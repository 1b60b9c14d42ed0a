namespace Library
{
    /// <summary>
    /// A calculator plug-in that needs no product profile (AnnOptionCalc, RMDCalc). Each sets
    /// VNum, Comment and RPath in its constructor and answers the actions of DoCalc.
    /// </summary>
    public abstract class BaseCalc
    {
        public string VNum = string.Empty;
        public string Comment = string.Empty;
        public string RPath = string.Empty;

        public abstract void DoCalc(Packet DataPerson, Packet DataIn, Packet DataOut, string Action);
    }
}
