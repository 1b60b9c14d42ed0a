/*
 * Shows a Presentation's pages one at a time in a resizable dialog, each with a title, text and an
 * optional picture. DoShow reads the kept window placement, titles the window, shows page 0, and
 * runs the dialog modally, saving placement to the settings file once it closes. Back and Next
 * call Turn with the neighbouring index, and Turn clamps that index, then rebuilds every control
 * and the button states from the page's XML element.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
    /// <summary>
    /// Plays a presentation (TheShow) page by page, with Back, Next and Close. Pictures are read
    /// from the program folder RPath; the window's place is kept in FormShow.Init beside the
    /// parent's init file.
    /// </summary>
    public class FormShow : Form
    {
        public string RPath = string.Empty;
        public InitFile Init = new InitFile();
        public Presentation TheShow = new Presentation();
        int Index;
        PictureBox ShowPicture = new PictureBox();
        Label ShowTitle = new Label(), ShowText = new Label(), ShowPage = new Label();
        Button PushBack = new Button(), PushNext = new Button(), PushClose = new Button();

        public FormShow()
        {
            Name = "FormShow";
            Text = "Tutorial";
            ClientSize = new Size(560, 360);
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowPicture.Bounds = new Rectangle(12, 12, 160, 120);
            ShowPicture.SizeMode = PictureBoxSizeMode.Zoom;
            ShowTitle.Name = "ShowTitle";
            ShowTitle.Bounds = new Rectangle(184, 12, 364, 32);
            ShowTitle.Font = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold);
            ShowText.Bounds = new Rectangle(184, 52, 364, 256);
            // Title and text widen with the window, and the text also grows downward, while the
            // page label and buttons stay pinned to the bottom.
            ShowText.Anchor = ShowTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ShowText.Anchor |= AnchorStyles.Bottom;
            ShowPage.Bounds = new Rectangle(12, 324, 200, 24);
            PushBack.Bounds = new Rectangle(308, 320, 75, 26);
            PushNext.Bounds = new Rectangle(390, 320, 75, 26);
            PushClose.Bounds = new Rectangle(472, 320, 75, 26);
            PushBack.Text = "< Back";
            PushNext.Name = "PushNext";
            PushNext.Text = "Next >";
            PushClose.Name = "PushClose";
            PushClose.Text = "Close";
            // Only Close carries a dialog result, so Back and Next turn pages without ending
            // ShowDialog.
            PushClose.DialogResult = DialogResult.Cancel;
            ShowPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            PushBack.Anchor = PushNext.Anchor = PushClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PushBack.Click += delegate { Turn(Index - 1); };
            PushNext.Click += delegate { Turn(Index + 1); };
            // Enter turns to the next page and Escape closes the dialog.
            AcceptButton = PushNext;
            CancelButton = PushClose;
            Controls.AddRange(new Control[] { ShowPicture, ShowTitle, ShowText, ShowPage, PushBack, PushNext, PushClose });
        }

        public void DoShow(Form the_parent)
        {
            // A first show has no init file yet.
            try { Init.FileLoad("FormShow.Init"); } catch (IOException) { }
            Init.FormLoad(this);
            // An empty presentation title keeps the default "Tutorial".
            Text = TheShow.Title.Length > 0 ? TheShow.Title : Text;
            Turn(0);
            // Blocks until the dialog closes; only then is the placement saved.
            ShowDialog(the_parent);
            Init.FormSave(this);
            Init.FileSave("FormShow.Init");
        }

        void Turn(int index)
        {
            int count = TheShow.Pages.Count;
            // Clamps the index to the pages: with 5 pages, 7 becomes 4 and -1 becomes 0. With no
            // pages, Min gives -1 and Max lifts it to 0, and the count check below then leaves
            // page null.
            Index = Math.Max(0, Math.Min(index, count - 1));
            XmlElement page = count > 0 ? (XmlElement)TheShow.Pages[Index] : null;
            ShowTitle.Text = page == null ? string.Empty : page.GetAttribute("Title");
            // The page's lines are taken without the markup's indenting.
            ShowText.Text = page == null ? string.Empty : string.Join("\n", Array.ConvertAll(page.InnerText.Trim().Split('\n'), s => s.Trim()));
            string picture = page == null ? string.Empty : page.GetAttribute("Picture");
            // The picture name is appended straight to RPath with no separator added.
            ShowPicture.Image = picture.Length > 0 ? new ResLoad().LoadImage(RPath + picture) : null;
            ShowPage.Text = "Page " + (Index + 1) + " of " + count;
            PushBack.Enabled = Index > 0;
            // Next is disabled on the last page, or when there are no pages, and focus then goes
            // to Close so Enter still does something.
            PushNext.Enabled = Index < count - 1;
            (PushNext.Enabled ? PushNext : PushClose).Focus();
        }
    }
}
