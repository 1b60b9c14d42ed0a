/*
 * Dialog that collects a find request: a basis (guaranteed or illustrated), a target age picked
 * from a list, a target amount, and a grid of per-age values held in an outlay editor control. The
 * caller builds it with an age range and fills the editor through Reset, Add and the two-index
 * indexer. Load restores the last basis, age and amount from the settings named by IName, and
 * FormClosing writes them back. On OK, closing is refused unless some column-0 editor cell from
 * age_start up to the target age holds -1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Library;

namespace FormMPDA
{

public class FormFindOutlay : Form
  {
  // Constructor

    public FormFindOutlay(XmlElement e)
      {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      LangManager.PushControl(e, this);
      }

    public FormFindOutlay(float font_scale, int a_start, int a_stop) 
      {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      IName       = "FormFindOutlay.Init";
      Init        = new InitFile();
      TheSizer    = new Sizer(this);
      FontScale   = font_scale;
      // Each list item is one above the loop index, so a_start 45 and a_stop 50 give items 46
      // through 50, stored as ints that TargetAge casts back.
      for(int age = a_start; age < a_stop; age++)
        DropAge.Items.Add(age + 1);
      age_start   = a_start;
      age_stop    = a_stop;
      amount_min  = 0.00m;
      amount_max  = 10000000.00m;
      Basis       = 0;
      // a_stop matches the last item, so the oldest age starts selected.
      TargetAge   = a_stop;
      // Goes through the clamping setter, so the box starts as zero shown with two decimals.
      TargetAmount= 0.00m;
      lang_document  = new XmlDocument();
      lang_table     = new LangStrTable();
      // Defaults for the error that FormClosing shows when OK is pressed and no age is marked.
      lang_table["ErrHeading"] = "Error";
      lang_table["ErrSelect"]  = "Select the age(s) to find.";
      }

    public int Basis 
      {
      get 
        {
        // Stays -1 when neither button is checked.
        int result = -1;
        if(RadioGuaranteed.Checked) result = 0;
        if(RadioIllustrated.Checked) result = 1;
        return result;
        }
      set
        {
        switch(value) 
          {
          case 0: 
            RadioGuaranteed.Checked = true; 
            break;
          case 1: 
            RadioIllustrated.Checked = true; 
            break;
          // Any value other than 0 or 1, such as an odd saved setting, falls back to Guaranteed.
          default:
            RadioGuaranteed.Checked = true;
            break;
          }
        }
      }

    public int TargetAge
      {
      get
        {
        int result = -1;
        if(DropAge.SelectedItem != null) 
          {
          result = (int) DropAge.SelectedItem;
          }
        return result;
        }
      set
        {
        int val        = value;
        int count      = DropAge.Items.Count;
        // A value not in the list selects the last age, so 60 with items 46 to 50 selects 50; with
        // an empty list the index stays -1, which clears the selection.
        int index      = count - 1;
        for(int i = 0; i < count; i++) 
          {
          if(val == (int) DropAge.Items[i])
            {
            index = i;
            break;
            }
          }
        DropAge.SelectedIndex = index;
        }
      }

    public decimal TargetAmount
      {
      get
        {
        // Reads the shown text back, so typed text is clamped only once the Leave handler or the
        // setter has run.
        return Library.TextForm.GetDecimal(TextAmount.Text);
        }
      set
        {
        decimal val = value;
        // For example, -5 becomes 0 and 20,000,000 becomes 10,000,000 before formatting.
        if(val < amount_min) val = amount_min;
        if(val > amount_max) val = amount_max;
        TextAmount.Text = Library.TextForm.SetDollar(val, 2);
        }
      }

    public void Reset(int age_start, int age_stop)
      {
      // Passes the age range to the editor, whose cells FormClosing later reads by age index.
      Editor.Reset(age_start, age_stop);
      }

    public void Add(string heading, int format, int digits, decimal min, decimal max)
      {
      Editor.Add(heading, format, digits, min, max);
      }
    public void Add(string heading, int format, int digits, decimal min, decimal max, System.Collections.ArrayList keys)
      {
      Editor.Add(heading, format, digits, min, max, keys);
      }
    public void Add(string[] heading, int format, int digits, decimal min, decimal max)
      {
      Editor.Add(heading, format, digits, min, max);
      }
    public void Add(string[] heading, int format, int digits, decimal min, decimal max, System.Collections.ArrayList keys)
      {
      Editor.Add(heading, format, digits, min, max, keys);
      }

    /// <summary>
    /// FormClosing reads this grid with x 0 and y as an age index.
    /// </summary>
    public decimal this[int x, int y]
      {
      get
        {
        return Editor.Get(x, y);
        }
      set
        {
        Editor.Set(x, y, value);
        }
      }

    private void FormFindOutlay_Load(object sender, EventArgs e) 
      {
      TheSizer.Update(FontScale);
      TheSizer.FormMin(FontScale);

      Init.FileLoad(IName);
      Init.FormLoad(this);

      // Each value is restored only if it was saved; the setters then clamp the amount and fall
      // back to the last age or Guaranteed when a saved value no longer fits.
      if(Init.Exists("Basis"))
         Basis = Init.GetInt32("Basis");
      if(Init.Exists("TargetAge"))
         TargetAge = Init.GetInt32("TargetAge");
      if(Init.Exists("TargetAmount"))
         TargetAmount = Init.GetDecimal("TargetAmount");
      }

    private void FormFindOutlay_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
      {
      if(DialogResult == DialogResult.OK)
        {
        StringTable lang_table = GetStringTable();
        bool none = true;
        // With age_start 45 and target 50 this checks ages 45 to 49. If no age is selected,
        // TargetAge is -1, the loop never runs and the error is shown.
        for(int age = TargetAge, index = age_start; index < age; index++)
          {
          if(Editor.Get(0, index) == -1)
            {
            none = false;
            break;
            }
          }
        if(none) 
          {
          string heading = lang_table["ErrHeading"];
          string message = lang_table["ErrSelect"];
          MyMessageBox.Show(this, message, heading, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, FontScale, GetLangElement());
          // Cancelling the close keeps the dialog open so an age can be marked.
          e.Cancel = true;
          }
        }
      // Settings are written on every close that is not cancelled, Cancel included, so the next
      // Load sees these values.
      if(!e.Cancel)
        {
        Init.TokenSet("Basis",          Basis);
        Init.TokenSet("TargetAge",      TargetAge);
        Init.TokenSet("TargetAmount",   TargetAmount);
        Init.FormSave(this);
        Init.FileSave(IName);
        }
      }

    private void TextAmount_Leave(object sender, System.EventArgs e)
      {
      // Typed text is clamped to the same range, and shown with cents, as by the TargetAmount setter.
      TextAmount.Text = Library.TextForm.SetDollar(System.Math.Max(amount_min, System.Math.Min(amount_max, Library.TextForm.GetDecimal(TextAmount.Text))), 2);
      }

    Library.StringTable GetStringTable()
      {
      return lang_table;
      }

    XmlElement GetLangElement() 
      {
      return lang_document.DocumentElement;
      }

    // Fields
    public string    IName;
    public InitFile  Init;

    Sizer TheSizer;
    float FontScale;

    /// <summary>
    /// Range given to the constructor; age_start is where the FormClosing scan begins.
    /// </summary>
    public int age_start;
    public int age_stop;
    /// <summary>
    /// Bounds applied by both the TargetAmount setter and the Leave handler.
    /// </summary>
    decimal amount_min;
    decimal amount_max;

    XmlDocument  lang_document;
    LangStrTable lang_table;

 #region Form Generated 
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
      {
      if( disposing )
        {
        if(components != null)
          {
          components.Dispose();
          }
        }
      base.Dispose( disposing );
      }

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFindOutlay));
            this.GroupTarget = new System.Windows.Forms.GroupBox();
            this.DropAge = new System.Windows.Forms.ComboBox();
            this.TextAmount = new System.Windows.Forms.TextBox();
            this.LabelAmount = new System.Windows.Forms.Label();
            this.LabelAge = new System.Windows.Forms.Label();
            this.GroupBasis = new System.Windows.Forms.GroupBox();
            this.RadioIllustrated = new System.Windows.Forms.RadioButton();
            this.RadioGuaranteed = new System.Windows.Forms.RadioButton();
            this.Editor = new Library.CtrlEditOutlay();
            this.LabelHintRight = new System.Windows.Forms.Label();
            this.LabelHintLeft = new System.Windows.Forms.Label();
            this.PanelPush = new System.Windows.Forms.Panel();
            this.PushCancel = new System.Windows.Forms.Button();
            this.PushOK = new System.Windows.Forms.Button();
            this.GroupTarget.SuspendLayout();
            this.GroupBasis.SuspendLayout();
            this.PanelPush.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupTarget
            // 
            this.GroupTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupTarget.Controls.Add(this.DropAge);
            this.GroupTarget.Controls.Add(this.TextAmount);
            this.GroupTarget.Controls.Add(this.LabelAmount);
            this.GroupTarget.Controls.Add(this.LabelAge);
            this.GroupTarget.Location = new System.Drawing.Point(8, 88);
            this.GroupTarget.Name = "GroupTarget";
            this.GroupTarget.Size = new System.Drawing.Size(200, 72);
            this.GroupTarget.TabIndex = 1;
            this.GroupTarget.TabStop = false;
            this.GroupTarget.Text = "Target";
            // 
            // DropAge
            // 
            this.DropAge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DropAge.FormattingEnabled = true;
            this.DropAge.Location = new System.Drawing.Point(92, 20);
            this.DropAge.Name = "DropAge";
            this.DropAge.Size = new System.Drawing.Size(44, 21);
            this.DropAge.TabIndex = 1;
            // 
            // TextAmount
            // 
            this.TextAmount.Location = new System.Drawing.Point(92, 44);
            this.TextAmount.Name = "TextAmount";
            this.TextAmount.Size = new System.Drawing.Size(100, 20);
            this.TextAmount.TabIndex = 3;
            this.TextAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextAmount.Leave += new System.EventHandler(this.TextAmount_Leave);
            // 
            // LabelAmount
            // 
            this.LabelAmount.Location = new System.Drawing.Point(12, 48);
            this.LabelAmount.Name = "LabelAmount";
            this.LabelAmount.Size = new System.Drawing.Size(80, 16);
            this.LabelAmount.TabIndex = 2;
            this.LabelAmount.Text = "Amount";
            // 
            // LabelAge
            // 
            this.LabelAge.Location = new System.Drawing.Point(12, 24);
            this.LabelAge.Name = "LabelAge";
            this.LabelAge.Size = new System.Drawing.Size(80, 16);
            this.LabelAge.TabIndex = 0;
            this.LabelAge.Text = "Age";
            // 
            // GroupBasis
            // 
            this.GroupBasis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupBasis.Controls.Add(this.RadioIllustrated);
            this.GroupBasis.Controls.Add(this.RadioGuaranteed);
            this.GroupBasis.Location = new System.Drawing.Point(8, 8);
            this.GroupBasis.Name = "GroupBasis";
            this.GroupBasis.Size = new System.Drawing.Size(200, 72);
            this.GroupBasis.TabIndex = 0;
            this.GroupBasis.TabStop = false;
            this.GroupBasis.Text = "Basis";
            // 
            // RadioIllustrated
            // 
            this.RadioIllustrated.Location = new System.Drawing.Point(12, 44);
            this.RadioIllustrated.Name = "RadioIllustrated";
            this.RadioIllustrated.Size = new System.Drawing.Size(120, 20);
            this.RadioIllustrated.TabIndex = 1;
            this.RadioIllustrated.TabStop = true;
            this.RadioIllustrated.Text = "Illustrated";
            this.RadioIllustrated.UseVisualStyleBackColor = true;
            // 
            // RadioGuaranteed
            // 
            this.RadioGuaranteed.Location = new System.Drawing.Point(12, 24);
            this.RadioGuaranteed.Name = "RadioGuaranteed";
            this.RadioGuaranteed.Size = new System.Drawing.Size(120, 20);
            this.RadioGuaranteed.TabIndex = 0;
            this.RadioGuaranteed.TabStop = true;
            this.RadioGuaranteed.Text = "Guaranteed";
            this.RadioGuaranteed.UseVisualStyleBackColor = true;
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
            this.Editor.Location = new System.Drawing.Point(4, 204);
            this.Editor.Name = "Editor";
            this.Editor.Size = new System.Drawing.Size(208, 184);
            this.Editor.TabIndex = 4;
            this.Editor.TabStop = false;
            this.Editor.UseVisualStyleBackColor = false;
            // 
            // LabelHintRight
            // 
            this.LabelHintRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelHintRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelHintRight.Location = new System.Drawing.Point(4, 184);
            this.LabelHintRight.Name = "LabelHintRight";
            this.LabelHintRight.Size = new System.Drawing.Size(208, 16);
            this.LabelHintRight.TabIndex = 3;
            this.LabelHintRight.Text = "• Right-Click for options";
            // 
            // LabelHintLeft
            // 
            this.LabelHintLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelHintLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelHintLeft.Location = new System.Drawing.Point(4, 168);
            this.LabelHintLeft.Name = "LabelHintLeft";
            this.LabelHintLeft.Size = new System.Drawing.Size(208, 16);
            this.LabelHintLeft.TabIndex = 2;
            this.LabelHintLeft.Text = "• Left-Click to edit";
            // 
            // PanelPush
            // 
            this.PanelPush.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PanelPush.Controls.Add(this.PushCancel);
            this.PanelPush.Controls.Add(this.PushOK);
            this.PanelPush.Location = new System.Drawing.Point(30, 392);
            this.PanelPush.Name = "PanelPush";
            this.PanelPush.Size = new System.Drawing.Size(156, 24);
            this.PanelPush.TabIndex = 5;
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
            // FormFindOutlay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(216, 422);
            this.ControlBox = false;
            this.Controls.Add(this.PanelPush);
            this.Controls.Add(this.Editor);
            this.Controls.Add(this.LabelHintRight);
            this.Controls.Add(this.LabelHintLeft);
            this.Controls.Add(this.GroupTarget);
            this.Controls.Add(this.GroupBasis);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(232, 420);
            this.Name = "FormFindOutlay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Find";
            this.Load += new System.EventHandler(this.FormFindOutlay_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormFindOutlay_FormClosing);
            this.GroupTarget.ResumeLayout(false);
            this.GroupTarget.PerformLayout();
            this.GroupBasis.ResumeLayout(false);
            this.PanelPush.ResumeLayout(false);
            this.ResumeLayout(false);

    }
  #endregion 
 #region VS Generated 
    // Create the container for form controls
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox GroupTarget;
    private System.Windows.Forms.ComboBox DropAge;
    private System.Windows.Forms.TextBox TextAmount;
    private System.Windows.Forms.Label LabelAmount;
    private System.Windows.Forms.Label LabelAge;
    private System.Windows.Forms.GroupBox GroupBasis;
    private System.Windows.Forms.RadioButton RadioIllustrated;
    private System.Windows.Forms.RadioButton RadioGuaranteed;
    /// <summary>
    /// Grid the caller fills through Reset, Add and the indexer, and that FormClosing checks for a
    /// -1 cell.
    /// </summary>
    private Library.CtrlEditOutlay Editor;
    private System.Windows.Forms.Label LabelHintRight;
    private System.Windows.Forms.Label LabelHintLeft;
    private System.Windows.Forms.Panel PanelPush;
    private System.Windows.Forms.Button PushCancel;
    private System.Windows.Forms.Button PushOK;
#endregion VS Generated
  }
}
