/*
 * Shows a dialog where three nested check boxes (proxy, credentials, domain) each enable a panel
 * of fields, and public properties let a caller load and read those fields. Checking a box raises
 * CheckedChanged, whose handler calls the matching Resolve method. That method either enables the
 * panel or clears its fields and unchecks the box nested below, so turning off an outer level
 * cascades inward. Property setters write only when their panel is enabled, so a caller must set
 * UseProxy, then UseCredential, then UseDomain before the values inside them. On an OK close,
 * FormClosing cancels the close while a required field in an enabled panel is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Library {
public class FormSetupUser : Form {
    /// <summary>
    /// Resizes the form's controls when the form loads; both constructors create it before Load can
    /// fire.
    /// </summary>
    private Sizer TheSizer;
    /// <summary>
    /// Scale passed to the sizer on Load; the XmlElement constructor fixes it at 1.
    /// </summary>
    private float GrowRate;
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private IContainer components = null;
    private Button PushOK;
    private Button PushCancel;
    private CheckBox CheckUseProxy;
    /// <summary>
    /// Holds the host, port and credential controls, and PanelCredential in turn holds PanelDomain,
    /// so disabling an outer panel also disables the inner ones; the Enabled state of these three
    /// panels is what the setters and the closing check test.
    /// </summary>
    private Panel PanelProxy;
    private TextBox TextProxyHost;
    private CheckBox CheckUseCredential;
    private Label LabelProxyPort;
    private Label LabelProxyHost;
    private Panel PanelCredential;
    private TextBox TextProxyPort;
    private TextBox TextCredPass;
    private TextBox TextCredUser;
    private Label LabelCredPass;
    private Label LabelCredUser;
    private Panel PanelDomain;
    private TextBox TextDomainName;
    private Label LabelDomainName;
    private CheckBox CheckUseDomain;

    public FormSetupUser(XmlElement e) {
        //第一言語
        InitializeComponent();
        // This constructor does not call the Resolve methods.
        TheSizer = new Sizer(this);
        GrowRate = 1f;
        LangManager.PushControl(e, this);
    }

    public FormSetupUser(float grow_rate) {
        InitializeComponent();
        //大きさ変更
        TheSizer = new Sizer(this);
        // GrowRate is only stored here; the resizing runs in the Load handler. The Resolve calls
        // below start from the designer's unchecked boxes, so they clear the fields and disable
        // all three panels, which leaves every setter except UseProxy without effect until the
        // boxes are checked.
        GrowRate = grow_rate;
        //パスワードの表示
        TextCredPass.PasswordChar = '●';
        //状態の回復
        ResolveDomain(CheckUseDomain.Checked);
        ResolveCredential(CheckUseCredential.Checked);
        ResolveProxy(CheckUseProxy.Checked);
    }

//外部情報

    //プロキシの利用
    public Boolean UseProxy {
        get {
            return CheckUseProxy.Checked;
        }
        set {
            // Setting a different value raises CheckedChanged, which calls ResolveProxy; this is
            // the only setter not gated by a panel, so callers set it first.
            CheckUseProxy.Checked = value;
        }
    }

    //プロキシのホスト
    public String ProxyHost {
        get {
            return TextProxyHost.Text.Trim();
        }
        set {
            //ユーザ指定の場合のみ
            if (PanelProxy.Enabled) {
                TextProxyHost.Text = value;
            }
        }
    }

    //プロキシのポート
    public Int32 ProxyPort {
        get {
            // Parsed from the box text, so it reflects the 0..100000 clamp applied by the setter
            // or on Leave.
            return TextForm.GetInt32(TextProxyPort.Text);
        }
        set {
            //ユーザ指定の場合のみ
            if (PanelProxy.Enabled) {
                // Clamped to 0..100000, e.g. 123456 gives "100000" and -5 gives "0".
                TextProxyPort.Text = Math.Max(0, Math.Min(100000, value)).ToString();
            }
        }
    }

    //認証情報の利用
    public Boolean UseCredential {
        get {
            return CheckUseCredential.Checked;
        }
        set {
            //ユーザ指定の場合のみ
            if (PanelProxy.Enabled) {
                // Gated by the proxy panel because this box sits on PanelProxy; checking it
                // enables PanelCredential through CheckedChanged.
                CheckUseCredential.Checked = value;
            }
        }
    }

    //認証ユーザ
    public String CredUser {
        get {
            return TextCredUser.Text.Trim();
        }
        set {
            //ユーザ指定の場合のみ
            if (PanelCredential.Enabled) {
                TextCredUser.Text = value;
            }
        }
    }

    //認証パスワード
    public String CredPass {
        get {
            // Trimmed like the other fields, so leading or trailing spaces in a password are
            // dropped and a blank password counts as empty.
            return TextCredPass.Text.Trim();
        }
        set {
            //ユーザ指定の場合のみ
            if (PanelCredential.Enabled) {
                TextCredPass.Text = value;
            }
        }
    }

    //ドメイン情報の利用
    public Boolean UseDomain {
        get {
            return CheckUseDomain.Checked;
        }
        set {
            //ユーザ指定の場合のみ
            if (PanelCredential.Enabled) {
                // Gated by PanelCredential, the panel that contains this box; checking it enables
                // PanelDomain.
                CheckUseDomain.Checked = value;
            }
        }
    }

    //認証ドメイン
    public String DomainName {
        get {
            return TextDomainName.Text.Trim();
        }
        set {
            //ユーザ指定の場合のみ
            if (PanelDomain.Enabled) {
                TextDomainName.Text = value;
            }
        }
    }

//イベント

    //初期化
    private void FormSetupUser_Load(Object sender, EventArgs e) {
        //大きさ変更初期化
        TheSizer.Update(GrowRate);
        //フォーム
        TheSizer.FormSize(GrowRate);
    }

    //終了処理
    private void FormSetupUser_FormClosing(Object sender, FormClosingEventArgs e) {
        // PushOK carries DialogResult.OK, so this holds when OK or Enter closes the form; a Cancel
        // close skips every check.
        if (DialogResult == DialogResult.OK) {
            //ユーザ指定の場合のみ
            if (PanelProxy.Enabled) {
                // Only an OK close is checked, and only the first empty field is reported before
                // the close is cancelled; the port is not checked here.
                if (ProxyHost.Length == 0) {
                MessageBox.Show(this,
                    "Enter the proxy host address.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                } else if (PanelCredential.Enabled) {
                    if (CredUser.Length == 0) {
                    MessageBox.Show(this,
                        "Enter the credential user name.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        e.Cancel = true;
                    } else if (CredPass.Length == 0) {
                    MessageBox.Show(this,
                        "Enter the credential password.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        e.Cancel = true;
                    } else if (PanelDomain.Enabled && DomainName.Length == 0) {
                    MessageBox.Show(this,
                        "Enter the domain name.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        e.Cancel = true;
                    }
                }
            }
        }
    }

    //プロキシの利用
    private void CheckUseProxy_CheckedChanged(Object sender, EventArgs e) {
        ResolveProxy(CheckUseProxy.Checked);
    }

    //ポート値の整形
    private void TextProxyPort_Leave(Object sender, EventArgs e) {
        // Rewrites the typed port with the same 0..100000 clamp when focus leaves the box.
        TextProxyPort.Text = Math.Max(0,
            Math.Min(100000, TextForm.GetInt32(TextProxyPort.Text))).ToString();
    }

    //認証情報の利用
    private void CheckUseCredential_CheckedChanged(Object sender, EventArgs e) {
        // Also fires when ResolveProxy unchecks this box, which carries the clearing down to the
        // domain level.
        ResolveCredential(CheckUseCredential.Checked);
    }

    //ドメイン情報の利用
    private void CheckUseDomain_CheckedChanged(Object sender, EventArgs e) {
        ResolveDomain(CheckUseDomain.Checked);
    }

    //プロキシの実効化
    private void ResolveProxy(Boolean enable) {
        if (enable) {
            // Turning the proxy on always rewrites the port field, so a caller must set ProxyPort
            // after UseProxy or the value is lost.
            TextProxyPort.Text = TextForm.SetInteger(80);
            PanelProxy.Enabled = true;
        } else {
            TextProxyHost.Text = String.Empty;
            TextProxyPort.Text = String.Empty;
            // Unchecking raises CheckedChanged, so ResolveCredential runs, which in turn unchecks
            // the domain box; turning the proxy off clears every field below it.
            CheckUseCredential.Checked = false;
            PanelProxy.Enabled = false;
        }
    }

    //認証情報の実効化
    private void ResolveCredential(Boolean enable) {
        if (enable) {
            PanelCredential.Enabled = true;
        } else {
            TextCredUser.Text = String.Empty;
            TextCredPass.Text = String.Empty;
            // This raises CheckedChanged only if the domain box was checked; then ResolveDomain
            // clears the domain name and disables its panel.
            CheckUseDomain.Checked = false;
            PanelCredential.Enabled = false;
        }
    }

    //ドメイン情報の実効化
    private void ResolveDomain(Boolean enable) {
        if (enable) {
            PanelDomain.Enabled = true;
        } else {
            TextDomainName.Text = String.Empty;
            PanelDomain.Enabled = false;
        }
    }

    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(Boolean disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        // The base Form disposal also disposes the child controls, including the three panels and
        // their contents.
        base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。コード エディタで
    /// このメソッドの内容を変更しないでください。
    /// </summary>
    private void InitializeComponent() {
        PushOK = new Button();
        PushCancel = new Button();
        CheckUseProxy = new CheckBox();
        PanelProxy = new Panel();
        PanelCredential = new Panel();
        TextCredPass = new TextBox();
        TextCredUser = new TextBox();
        LabelCredPass = new Label();
        LabelCredUser = new Label();
        TextProxyPort = new TextBox();
        TextProxyHost = new TextBox();
        CheckUseCredential = new CheckBox();
        LabelProxyPort = new Label();
        LabelProxyHost = new Label();
        PanelDomain = new Panel();
        TextDomainName = new TextBox();
        LabelDomainName = new Label();
        CheckUseDomain = new CheckBox();
        PanelProxy.SuspendLayout();
        PanelCredential.SuspendLayout();
        PanelDomain.SuspendLayout();
        SuspendLayout();
        //
        //PushOK
        //
        PushOK.DialogResult = DialogResult.OK;
        PushOK.Location = new Point(60, 228);
        PushOK.Name = "PushOK";
        PushOK.Size = new Size(75, 23);
        PushOK.TabIndex = 2;
        PushOK.Text = "OK";
        PushOK.UseVisualStyleBackColor = true;
        //
        //PushCancel
        //
        PushCancel.DialogResult = DialogResult.Cancel;
        PushCancel.Location = new Point(140, 228);
        PushCancel.Name = "PushCancel";
        PushCancel.Size = new Size(75, 23);
        PushCancel.TabIndex = 3;
        PushCancel.Text = "Cancel";
        PushCancel.UseVisualStyleBackColor = true;
        //
        //CheckUseProxy
        //
        CheckUseProxy.Location = new Point(8, 8);
        CheckUseProxy.Name = "CheckUseProxy";
        CheckUseProxy.Size = new Size(132, 20);
        CheckUseProxy.TabIndex = 0;
        CheckUseProxy.Text = "Use a Proxy Server";
        CheckUseProxy.UseVisualStyleBackColor = true;
        CheckUseProxy.CheckedChanged += new EventHandler(CheckUseProxy_CheckedChanged);
        //
        //PanelProxy
        //
        PanelProxy.Controls.Add(PanelCredential);
        PanelProxy.Controls.Add(TextProxyPort);
        PanelProxy.Controls.Add(TextProxyHost);
        PanelProxy.Controls.Add(CheckUseCredential);
        PanelProxy.Controls.Add(LabelProxyPort);
        PanelProxy.Controls.Add(LabelProxyHost);
        PanelProxy.Location = new Point(20, 28);
        PanelProxy.Name = "PanelProxy";
        PanelProxy.Size = new Size(252, 196);
        PanelProxy.TabIndex = 1;
        //
        //PanelCredential
        //
        PanelCredential.Controls.Add(PanelDomain);
        PanelCredential.Controls.Add(CheckUseDomain);
        PanelCredential.Controls.Add(TextCredPass);
        PanelCredential.Controls.Add(TextCredUser);
        PanelCredential.Controls.Add(LabelCredPass);
        PanelCredential.Controls.Add(LabelCredUser);
        PanelCredential.Location = new Point(20, 80);
        PanelCredential.Name = "PanelCredential";
        PanelCredential.Size = new Size(228, 112);
        PanelCredential.TabIndex = 5;
        //
        //TextCredPass
        //
        TextCredPass.Location = new Point(72, 28);
        TextCredPass.Name = "TextCredPass";
        TextCredPass.Size = new Size(100, 20);
        TextCredPass.TabIndex = 3;
        //
        //TextCredUser
        //
        TextCredUser.Location = new Point(72, 4);
        TextCredUser.Name = "TextCredUser";
        TextCredUser.Size = new Size(100, 20);
        TextCredUser.TabIndex = 1;
        //
        //LabelCredPass
        //
        LabelCredPass.Location = new Point(8, 32);
        LabelCredPass.Name = "LabelCredPass";
        LabelCredPass.Size = new Size(60, 16);
        LabelCredPass.TabIndex = 2;
        LabelCredPass.Text = "Password";
        //
        //LabelCredUser
        //
        LabelCredUser.Location = new Point(8, 8);
        LabelCredUser.Name = "LabelCredUser";
        LabelCredUser.Size = new Size(60, 16);
        LabelCredUser.TabIndex = 0;
        LabelCredUser.Text = "User Name";
        //
        //TextProxyPort
        //
        TextProxyPort.Location = new Point(72, 28);
        TextProxyPort.Name = "TextProxyPort";
        TextProxyPort.Size = new Size(48, 20);
        TextProxyPort.TabIndex = 3;
        TextProxyPort.Leave += new EventHandler(TextProxyPort_Leave);
        //
        //TextProxyHost
        //
        TextProxyHost.Location = new Point(72, 4);
        TextProxyHost.Name = "TextProxyHost";
        TextProxyHost.Size = new Size(128, 20);
        TextProxyHost.TabIndex = 1;
        //
        //CheckUseCredential
        //
        CheckUseCredential.Location = new Point(8, 60);
        CheckUseCredential.Name = "CheckUseCredential";
        CheckUseCredential.Size = new Size(132, 20);
        CheckUseCredential.TabIndex = 4;
        CheckUseCredential.Text = "Credentials Required";
        CheckUseCredential.UseVisualStyleBackColor = true;
        CheckUseCredential.CheckedChanged += new EventHandler(CheckUseCredential_CheckedChanged);
        //
        //LabelProxyPort
        //
        LabelProxyPort.Location = new Point(8, 32);
        LabelProxyPort.Name = "LabelProxyPort";
        LabelProxyPort.Size = new Size(60, 16);
        LabelProxyPort.TabIndex = 2;
        LabelProxyPort.Text = "Port";
        //
        //LabelProxyHost
        //
        LabelProxyHost.Location = new Point(8, 8);
        LabelProxyHost.Name = "LabelProxyHost";
        LabelProxyHost.Size = new Size(60, 16);
        LabelProxyHost.TabIndex = 0;
        LabelProxyHost.Text = "Address";
        //
        //PanelDomain
        //
        PanelDomain.Controls.Add(TextDomainName);
        PanelDomain.Controls.Add(LabelDomainName);
        PanelDomain.Location = new Point(20, 80);
        PanelDomain.Name = "PanelDomain";
        PanelDomain.Size = new Size(204, 28);
        PanelDomain.TabIndex = 5;
        //
        //TextDomainName
        //
        TextDomainName.Location = new Point(72, 4);
        TextDomainName.Name = "TextDomainName";
        TextDomainName.Size = new Size(128, 20);
        TextDomainName.TabIndex = 1;
        //
        //LabelDomainName
        //
        LabelDomainName.Location = new Point(8, 8);
        LabelDomainName.Name = "LabelDomainName";
        LabelDomainName.Size = new Size(60, 16);
        LabelDomainName.TabIndex = 0;
        LabelDomainName.Text = "Name";
        //
        //CheckUseDomain
        //
        CheckUseDomain.Location = new Point(8, 60);
        CheckUseDomain.Name = "CheckUseDomain";
        CheckUseDomain.Size = new Size(132, 20);
        CheckUseDomain.TabIndex = 4;
        CheckUseDomain.Text = "Domain";
        CheckUseDomain.UseVisualStyleBackColor = true;
        CheckUseDomain.CheckedChanged += new EventHandler(CheckUseDomain_CheckedChanged);
        //
        //FormSetupUser
        //
        AcceptButton = PushOK;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = PushCancel;
        ClientSize = new Size(278, 256);
        ControlBox = false;
        Controls.Add(PanelProxy);
        Controls.Add(CheckUseProxy);
        Controls.Add(PushCancel);
        Controls.Add(PushOK);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FormSetupUser";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Internet Proxy Server";
        Load += new EventHandler(FormSetupUser_Load);
        FormClosing += new FormClosingEventHandler(FormSetupUser_FormClosing);
        PanelProxy.ResumeLayout(false);
        PanelProxy.PerformLayout();
        PanelCredential.ResumeLayout(false);
        PanelCredential.PerformLayout();
        PanelDomain.ResumeLayout(false);
        PanelDomain.PerformLayout();
        ResumeLayout(false);

    }

    #endregion

}
}
