using System.Collections;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// A request from a product form to its host ("GetFontSize", "GetUpdateLast", "Exit",
    /// "InternetUpdate"); the host answers with a value or null.
    /// </summary>
    public delegate object ProdFormAction(string command);

    /// <summary>
    /// The base of a product form: the window a host creates and runs through DoForm with its
    /// packets. Info describes the product before the call (names, service settings, resource file).
    /// </summary>
    public class ProdForm : Form
    {
        public string VNum = string.Empty;
        public string Comment = string.Empty;
        public string RPath = string.Empty;
        public Hashtable Info = new Hashtable();
        public ProdFormAction DoAction;

        public virtual DialogResult DoForm(Form the_parent, ProdFormMode the_mode, Packet data_product, Packet data_describe, Packet data_person, Packet data_in, Packet data_out, Packet data_optprint, Canvas my_canvas, ArrayList my_graphs, InitFile init_parent, ProxySetup proxy_setup, StateList the_states)
        {
            return DialogResult.Cancel;
        }
    }
}
