using System.Collections;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// The states a program offers, in the order of its drop-downs (the agent, client and
    /// proposal lists are filled alike, so one index means one state in each). Override renames a
    /// state whose code is a token of the file, and drops it when the value is empty.
    /// </summary>
    public class StateList
    {
        ArrayList Items = new ArrayList();
        public string Default = string.Empty;

        public StateList()
        {
            string all = "AL:Alabama|AK:Alaska|AZ:Arizona|AR:Arkansas|CA:California|CO:Colorado|CT:Connecticut|DE:Delaware|"
                + "DC:District of Columbia|FL:Florida|GA:Georgia|HI:Hawaii|ID:Idaho|IL:Illinois|IN:Indiana|IA:Iowa|KS:Kansas|"
                + "KY:Kentucky|LA:Louisiana|ME:Maine|MD:Maryland|MA:Massachusetts|MI:Michigan|MN:Minnesota|MS:Mississippi|"
                + "MO:Missouri|MT:Montana|NE:Nebraska|NV:Nevada|NH:New Hampshire|NJ:New Jersey|NM:New Mexico|NY:New York|"
                + "NC:North Carolina|ND:North Dakota|OH:Ohio|OK:Oklahoma|OR:Oregon|PA:Pennsylvania|RI:Rhode Island|"
                + "SC:South Carolina|SD:South Dakota|TN:Tennessee|TX:Texas|UT:Utah|VT:Vermont|VA:Virginia|WA:Washington|"
                + "WV:West Virginia|WI:Wisconsin|WY:Wyoming";
            foreach (string s in all.Split('|')) Items.Add(new StateItem(s.Substring(0, 2), s.Substring(3)));
        }

        public void Override(InitFile init)
        {
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                StateItem item = (StateItem)Items[i];
                if (!init.Exists(item.StateCode)) continue;
                string name = init.GetString(item.StateCode);
                if (name.Length == 0) Items.RemoveAt(i);
                else Items[i] = new StateItem(item.StateCode, name);
            }
        }

        // Fills the drop-down with its own items and selects none, so no change event fires.
        public void DropFill(ComboBox drop)
        {
            drop.Items.Clear();
            foreach (StateItem item in Items) drop.Items.Add(new StateItem(item.StateCode, item.StateName));
        }
    }
}
