/*
 * Shows an outlay editor control in a resizable OK/Cancel dialog and acts as a thin wrapper around
 * it: Reset, the Add overloads and the two-index indexer pass their arguments straight to the
 * CtrlEditOutlay. The font-scale constructor sets up an InitFile under a fixed name. On load the
 * sizer scales the form, then saved placement is read and applied. On a close that is not
 * cancelled, the placement is written back.
 */
namespace FormMPDA {
    using Library;
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Xml;

    //
    // Window for OutlayDB viewer.
    //
    public class FormViewOutlay : Form {

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel PanelPush;
        private System.Windows.Forms.Button PushCancel;
        private System.Windows.Forms.Button PushOK;
        private System.Windows.Forms.Label LabelHintLeft;
        private System.Windows.Forms.Label LabelHintRight;

        /// <summary>
        /// Holds every outlay page and value. This form keeps no copy of that data, so all reads
        /// and writes go through this control.
        /// </summary>
        private Library.CtrlEditOutlay Editor;
        public string IName;
        /// <summary>
        /// Public, so a caller can reach the placement settings that the Load and FormClosing
        /// handlers read and write.
        /// </summary>
        public Library.InitFile Init;

        private Library.Sizer TheSizer;
        private float FontScale;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormViewOutlay));
            this.PanelPush = new System.Windows.Forms.Panel();
            this.PushCancel = new System.Windows.Forms.Button();
            this.PushOK = new System.Windows.Forms.Button();
            this.LabelHintLeft = new System.Windows.Forms.Label();
            this.LabelHintRight = new System.Windows.Forms.Label();
            this.Editor = new Library.CtrlEditOutlay();
            this.PanelPush.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelPush
            // 
            this.PanelPush.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PanelPush.Controls.Add(this.PushCancel);
            this.PanelPush.Controls.Add(this.PushOK);
            this.PanelPush.Location = new System.Drawing.Point(30, 336);
            this.PanelPush.Name = "PanelPush";
            this.PanelPush.Size = new System.Drawing.Size(156, 24);
            this.PanelPush.TabIndex = 3;
            // 
            // PushCancel
            // 
            this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PushCancel.Location = new System.Drawing.Point(80, 0);
            this.PushCancel.Name = "PushCancel";
            this.PushCancel.Size = new System.Drawing.Size(75, 23);
            this.PushCancel.TabIndex = 1;
            this.PushCancel.Text = "Cancel";
            this.PushCancel.UseVisualStyleBackColor = true;
            // 
            // PushOK
            // 
            this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.PushOK.Location = new System.Drawing.Point(0, 0);
            this.PushOK.Name = "PushOK";
            this.PushOK.Size = new System.Drawing.Size(75, 23);
            this.PushOK.TabIndex = 0;
            this.PushOK.Text = "OK";
            this.PushOK.UseVisualStyleBackColor = true;
            // 
            // LabelHintLeft
            // 
            this.LabelHintLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelHintLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelHintLeft.Location = new System.Drawing.Point(4, 4);
            this.LabelHintLeft.Name = "LabelHintLeft";
            this.LabelHintLeft.Size = new System.Drawing.Size(208, 16);
            this.LabelHintLeft.TabIndex = 0;
            this.LabelHintLeft.Text = "• Left-Click to edit";
            // 
            // LabelHintRight
            // 
            this.LabelHintRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelHintRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelHintRight.Location = new System.Drawing.Point(4, 20);
            this.LabelHintRight.Name = "LabelHintRight";
            this.LabelHintRight.Size = new System.Drawing.Size(208, 16);
            this.LabelHintRight.TabIndex = 1;
            this.LabelHintRight.Text = "• Right-Click for options";
            // 
            // Editor
            // 
            this.Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Editor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Editor.FontScale = 1F;
            this.Editor.FormInfo = ((System.Globalization.NumberFormatInfo)(resources.GetObject("Editor.FormInfo")));
            this.Editor.IndexMode = 0;
            this.Editor.Location = new System.Drawing.Point(4, 40);
            this.Editor.Name = "Editor";
            this.Editor.Size = new System.Drawing.Size(208, 292);
            this.Editor.TabIndex = 2;
            this.Editor.TabStop = false;
            this.Editor.UseVisualStyleBackColor = false;
            // 
            // FormViewOutlay
            // 
            this.AcceptButton = this.PushOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.PushCancel;
            this.ClientSize = new System.Drawing.Size(216, 362);
            this.ControlBox = false;
            this.Controls.Add(this.Editor);
            this.Controls.Add(this.LabelHintRight);
            this.Controls.Add(this.LabelHintLeft);
            this.Controls.Add(this.PanelPush);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(232, 360);
            this.Name = "FormViewOutlay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "View";
            this.Load += new System.EventHandler(this.FormViewOutlay_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormViewOutlay_FormClosing);
            this.PanelPush.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        //
        // Use this constructor to make a form with strings loaded from XML file.
        //
        public FormViewOutlay(XmlElement e) {
            this.InitializeComponent();
            // Applies the strings from the given element to this form's controls once they exist,
            // so it must follow InitializeComponent.
            LangManager.PushControl(e, this);
        }

        //
        // Use this constructor to make a form with default strings.
        //
        public FormViewOutlay(float font_scale) {

            // Init components.

            this.InitializeComponent();

            // Init members.

            IName = "FormViewOutlay.Init";
            // IName is the name handed to FileLoad and FileSave. Changing that string stops
            // settings saved under the old name from being read back.
            Init = new InitFile();
            TheSizer = new Library.Sizer(this);
            // Kept for the Load handler, which scales the controls and the form's minimum size by
            // this factor.
            FontScale = font_scale;
        }

        //
        // Reset outlay editor.
        //
        public void Reset(int age_start, int age_stop) {
            // Both ages go to the editor unchanged, and this form checks no order or range between
            // them.
            Editor.Reset(age_start, age_stop);
        }

        //
        // Add outlay page.
        //
        public void Add(string heading, int format, int digits, decimal min, decimal max) {
            // All four Add overloads differ only in whether the heading is one string or an array
            // and whether a keys list is given. Each calls the matching editor overload with the
            // same arguments.
            Editor.Add(heading, format, digits, min, max);
        }
        public void Add(string heading, int format, int digits, decimal min, decimal max, ArrayList keys) {
            Editor.Add(heading, format, digits, min, max, keys);
        }
        public void Add(string[] heading, int format, int digits, decimal min, decimal max) {
            Editor.Add(heading, format, digits, min, max);
        }
        public void Add(string[] heading, int format, int digits, decimal min, decimal max, ArrayList keys) {
            Editor.Add(heading, format, digits, min, max, keys);
        }

        //
        // Access outlay value.
        //
        public decimal this[int x, int y] {
            // x and y go to the editor unchanged, and this class adds no range check of its own.
            get {
                return Editor.Get(x, y);
            }
            set {
                Editor.Set(x, y, value);
            }
        }

        //
        // Form functions.
        //
        private void FormViewOutlay_Load(object sender, EventArgs e) {

            // Update sizer and set form size.

            TheSizer.Update(FontScale);
            // FormMin is used here because this form can be resized. Saved placement is loaded
            // after the sizer runs, so a restored size and position are applied last.
            TheSizer.FormMin(FontScale);

            // Load form.

            Init.FileLoad(IName);
            // FormLoad applies what FileLoad has just read, so these two calls must stay in this
            // order.
            Init.FormLoad(this);
        }
        /// <summary>
        /// Placement is saved only when no earlier handler has cancelled the close. OK and Cancel
        /// both save it.
        /// </summary>
        private void FormViewOutlay_FormClosing(object sender, FormClosingEventArgs e) {

            // If form can close.

            if (!e.Cancel) {

                // Save status.

                Init.FormSave(this);
                // FormSave must run before FileSave so that the file receives the current
                // placement.
                Init.FileSave(IName);
            }
        }
    }
}
