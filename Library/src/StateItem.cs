namespace Library
{
    /// <summary>
    /// One state of a state drop-down: its postal code, which the narrow list shows, and its name.
    /// </summary>
    public class StateItem
    {
        public string StateCode;
        public string StateName;

        public StateItem(string code, string name)
        {
            StateCode = code;
            StateName = name;
        }

        public override string ToString()
        {
            return StateCode;
        }
    }
}
