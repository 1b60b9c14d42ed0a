/*
 * Shows a small password dialog that only lets OK close it when the trimmed entry matches the
 * stored password, ignoring case. The float/string constructor sets the expected password, font
 * scale and default error texts. Load resizes the layout and centers the form on its parent. The
 * FormClosing handler checks the entry, shows a warning box and cancels the close on failure.
 * Closing with any other result skips the checks.
 */
namespace FormMPDA {
    using Library;
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Xml;

    //
    // This form is a small input box to get Home Office Mode password.
    //
    public class FormUnlock : Form {

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button PushCancel;
        private System.Windows.Forms.Button PushOK;
        private System.Windows.Forms.TextBox TextPassword;
        private System.Windows.Forms.Label LabelPassword;
        private System.Windows.Forms.Label LabelUnlock;

        private Library.Sizer TheSizer;
        private float FontScale;
        /// <summary>
        /// The expected password, set only by the float/string constructor and compared at closing
        /// without regard to case.
        /// </summary>
        private string MyPassword;
        /// <summary>
        /// Nothing is loaded into this document, so GetLangElement returns its DocumentElement,
        /// which is null for an empty XmlDocument.
        /// </summary>
        private XmlDocument lang_document;
        private LangStrTable lang_table;

        // Windows Form Designer generated code
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.PushCancel = new System.Windows.Forms.Button();
            this.PushOK = new System.Windows.Forms.Button();
            this.TextPassword = new System.Windows.Forms.TextBox();
            this.LabelPassword = new System.Windows.Forms.Label();
            this.LabelUnlock = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PushCancel
            // 
            this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PushCancel.Location = new System.Drawing.Point(100, 72);
            this.PushCancel.Name = "PushCancel";
            this.PushCancel.Size = new System.Drawing.Size(75, 23);
            this.PushCancel.TabIndex = 4;
            this.PushCancel.Text = "Cancel";
            this.PushCancel.UseVisualStyleBackColor = true;
            // 
            // PushOK
            // 
            this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.PushOK.Location = new System.Drawing.Point(20, 72);
            this.PushOK.Name = "PushOK";
            this.PushOK.Size = new System.Drawing.Size(75, 23);
            this.PushOK.TabIndex = 3;
            this.PushOK.Text = "OK";
            this.PushOK.UseVisualStyleBackColor = true;
            // 
            // TextPassword
            // 
            this.TextPassword.Location = new System.Drawing.Point(88, 44);
            this.TextPassword.Name = "TextPassword";
            this.TextPassword.Size = new System.Drawing.Size(100, 20);
            this.TextPassword.TabIndex = 2;
            // 
            // LabelPassword
            // 
            this.LabelPassword.Location = new System.Drawing.Point(8, 48);
            this.LabelPassword.Name = "LabelPassword";
            this.LabelPassword.Size = new System.Drawing.Size(80, 16);
            this.LabelPassword.TabIndex = 1;
            this.LabelPassword.Text = "Password";
            // 
            // LabelUnlock
            // 
            this.LabelUnlock.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelUnlock.Location = new System.Drawing.Point(8, 8);
            this.LabelUnlock.Name = "LabelUnlock";
            this.LabelUnlock.Size = new System.Drawing.Size(180, 28);
            this.LabelUnlock.TabIndex = 0;
            this.LabelUnlock.Text = "Unlock";
            this.LabelUnlock.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.AcceptButton = this.PushOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.PushCancel;
            this.ClientSize = new System.Drawing.Size(194, 100);
            this.ControlBox = false;
            this.Controls.Add(this.LabelUnlock);
            this.Controls.Add(this.TextPassword);
            this.Controls.Add(this.LabelPassword);
            this.Controls.Add(this.PushCancel);
            this.Controls.Add(this.PushOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUnlock";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Home Office Mode";
            this.Load += new System.EventHandler(this.FormUnlock_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormUnlock_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //
        // Use this constructor to make a form with strings loaded from XML file.
        //
        public FormUnlock(XmlElement e) {
            this.InitializeComponent();
            TheSizer = new Sizer(this);
            FontScale = 1f;
            LangManager.PushControl(e, this);
        }

        //
        // Use this constructor to make a form with default strings.
        //
        public FormUnlock(float font_scale, string my_password) {
            this.InitializeComponent();
            TheSizer = new Sizer(this);
            FontScale = font_scale;
            MyPassword = my_password;
            //
            // The PasswordChar property must be set after components are initialized.
            //
            TextPassword.PasswordChar = '●';
            lang_document = new XmlDocument();
            lang_table = new LangStrTable();
            lang_table["ErrHeading"] = "Error";
            lang_table["ErrNoPassword"] = "Enter the password.";
            lang_table["ErrPasswordInvalid"] = "Incorrect password.";
        }
        private void FormUnlock_Load(object sender, EventArgs e) {
            // The controls are scaled first and then the form size, so CenterToParent works from
            // the final size.
            TheSizer.Update(FontScale);
            TheSizer.FormSize(FontScale);
            CenterToParent();
        }
        private void FormUnlock_FormClosing(object sender, FormClosingEventArgs e) {

                // If "Cancel" is pushed.

                if (this.DialogResult != DialogResult.OK) {
                        // Cancel, or Escape through CancelButton, closes the form without checking
                        // the password.
                        return;
                }

                // Trim text (in case user used copy-paste).

                Library.StringTable lang = GetStringTable();
                // Trimming makes an entry of only spaces count as empty.
                string s = TextPassword.Text.Trim();

                // If empty.

                if (s.Length == 0) {
                        string heading = lang["ErrHeading"];
                        string text = lang["ErrNoPassword"];
                        MyMessageBox.Show(this, text, heading, MessageBoxButtons.OK, MessageBoxIcon.Warning, FontScale, GetLangElement());
                        // Cancelling the close keeps the dialog open so the user can try again.
                        e.Cancel = true;
                        return;
                }

                // If wrong password.

                if (string.Compare(s, MyPassword, true) != 0) {
                        string heading = lang["ErrHeading"];
                        string text = lang["ErrPasswordInvalid"];
                        MyMessageBox.Show(this, text, heading, MessageBoxButtons.OK, MessageBoxIcon.Warning, FontScale, GetLangElement());
                        e.Cancel = true;
                        return;
                }
        }
        /// <summary>
        /// Returns lang_table as its StringTable base type, so the closing handler can look up
        /// error texts by key.
        /// </summary>
        private Library.StringTable GetStringTable() {
                Library.StringTable o = lang_table;
                return o;
        }
        private XmlElement GetLangElement() {
                XmlElement e = lang_document.DocumentElement;
                return e;
        }
    }
}
