using System;
using System.Collections;
using System.Windows.Forms;
using Library;

namespace FormMPDA
{
    /// <summary>
    /// The shortest host of FormMPDA: it does a host's part and runs the form, in Stand mode
    /// unless the command line names Applet, Stand or Child.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ProdFormMode mode = ProdFormMode.Stand;
            if (args.Length > 0 && Array.IndexOf(new string[] { "applet", "stand", "child" }, args[0].ToLower()) >= 0)
                mode = (ProdFormMode)Enum.Parse(typeof(ProdFormMode), args[0], true);
            Application.EnableVisualStyles();
            // A child takes its agent and client from the host: here a fixed sample person.
            Packet person = new Packet();
            if (mode == ProdFormMode.Child)
            {
                person["AgentNameFirst"] = "Al"; person["AgentNameLast"] = "Agent"; person["AgentName"] = "Al Agent";
                person["ClientNameFirst"] = "Pat"; person["ClientNameLast"] = "Example"; person["ClientName"] = "Pat Example";
                person["ClientAge"] = 60; person["ClientSex"] = 0; person["ClientStateCode"] = "OH"; person["ClientStateName"] = "Ohio";
            }
            FormMPDA form = new FormMPDA();
            form.DoForm(new Form(), mode, new Packet(), new Packet(), person, new Packet(), new Packet(), new Packet(), new Canvas(), new ArrayList(), null, null, null);
        }
    }
}
