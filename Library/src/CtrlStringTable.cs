using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// A hidden control that carries a form's message texts, so that LangManager reaches them
    /// by the control's name like the texts of the other controls.
    /// </summary>
    public class CtrlStringTable : Control
    {
        public StringTable Table = new StringTable();
    }
}
