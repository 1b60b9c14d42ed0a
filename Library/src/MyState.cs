using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// The state a proposal is made in. Changed takes a drop-down's item and says whether the
    /// state moved; GetStateItem finds a code's item in a drop-down filled by StateList, or the
    /// default state's item when the code is not there.
    /// </summary>
    public class MyState
    {
        public string Default = string.Empty;
        public string StateCode = string.Empty;

        public bool Changed(StateItem item)
        {
            if (item == null || string.Compare(item.StateCode, StateCode, true) == 0) return false;
            StateCode = item.StateCode;
            return true;
        }

        public StateItem GetStateItem(ComboBox drop, string code)
        {
            foreach (StateItem item in drop.Items)
                if (string.Compare(item.StateCode, code, true) == 0) return item;
            foreach (StateItem item in drop.Items)
                if (string.Compare(item.StateCode, Default, true) == 0) return item;
            return null;
        }
    }
}
