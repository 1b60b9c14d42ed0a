using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// Tells the user that an internet update failed, and why.
    /// </summary>
    public class AppUpdateErr
    {
        public void Message(Form the_parent, string reason)
        {
            MyMessageBox.Show(the_parent, "The internet update could not be completed.\r\n\r\n" + reason, "Internet Update", MessageBoxButtons.OK, MessageBoxIcon.Error, 1f, null);
        }
    }
}
