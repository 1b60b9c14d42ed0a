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
            FormMPDA form = new FormMPDA();
            form.DoForm(new Form(), mode, new Packet(), new Packet(), new Packet(), new Packet(), new Packet(), new Packet(), new Canvas(), new ArrayList(), null, null, null);
        }
    }
}
