using System.Windows.Forms;
using System.Xml;

namespace Library
{
    /// <summary>
    /// Moves the texts of a form between its controls and a language element. The element holds
    /// one child a form, named as the form, with a Text attribute; under it one child a control
    /// that has a text, named as the control; a CtrlStringTable keeps its texts as attributes
    /// named as they are.
    /// </summary>
    public static class LangManager
    {
        /// <summary>Writes the form's texts into the element (a form built for this is never shown).</summary>
        public static void PushControl(XmlElement e, Control form)
        {
            XmlElement f = Child(e, form.Name, true);
            f.SetAttribute("Text", form.Text);
            Push(f, form);
        }

        /// <summary>Gives the form and its controls the texts that the element holds for them.</summary>
        public static void PullControl(XmlElement e, Control form)
        {
            XmlElement f = e == null ? null : Child(e, form.Name, false);
            if (f != null)
            {
                if (f.HasAttribute("Text"))
                {
                    form.Text = f.GetAttribute("Text");
                }
                Pull(f, form);
            }
        }

        static void Push(XmlElement f, Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                CtrlStringTable t = c as CtrlStringTable;
                if (t != null)
                {
                    XmlElement x = Child(f, c.Name, true);
                    foreach (string name in t.Table.Names)
                    {
                        x.SetAttribute(name, t.Table[name]);
                    }
                }
                else if (c.Text.Length > 0 && !(c is TextBoxBase))
                {
                    Child(f, c.Name, true).SetAttribute("Text", c.Text);
                }
                Push(f, c);
            }
        }

        static void Pull(XmlElement f, Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                XmlElement x = Child(f, c.Name, false);
                if (x != null)
                {
                    CtrlStringTable t = c as CtrlStringTable;
                    foreach (XmlAttribute a in x.Attributes)
                    {
                        if (t != null)
                        {
                            t.Table[a.Name] = a.Value;
                        }
                        else if (a.Name == "Text")
                        {
                            c.Text = a.Value;
                        }
                    }
                }
                Pull(f, c);
            }
        }

        static XmlElement Child(XmlElement e, string name, bool make)
        {
            XmlElement r = e[name];
            if (r == null && make)
            {
                r = (XmlElement)e.AppendChild(e.OwnerDocument.CreateElement(name));
            }
            return r;
        }
    }
}
