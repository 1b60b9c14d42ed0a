/*
 * A fixed-size modal dialog that asks whether a popup window should be shown when connecting to
 * the web, and returns the answer through UsePopup. One constructor takes an XmlElement, fixes the
 * grow rate at 1 and hands the element to LangManager to relabel the controls. The other takes a
 * grow rate and preselects No. On Load the stored grow rate goes to the Sizer, which then resizes
 * the form. OK and Cancel close the dialog with the matching DialogResult.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace Library
{
    public class FormSetupBuild : Form
    {
        /// <summary>
        /// ポップアップ ダイアログ コンストラクタ
        /// </summary>
        /// <remarks>リソースから文字列を取り出して、
        /// 各種フォームコントロールの表示を置き換えます</remarks>
        /// <param name="e">LanguageControlsの子要素エレメント</param>
        public FormSetupBuild(XmlElement e)
        {
            InitializeComponent();

            //フォームサイザーを作る
            TheSizer = new Sizer(this);
            // This path checks neither radio button, so UsePopup reads false until the caller sets
            // it.
            GrowRate = 1f;

            //指定されたエレメント内の文字列を、コントロールに割り当てる
            LangManager.PushControl(e, this);
        }

        /// <summary>
        /// ポップアップ ダイアログ コンストラクタ
        /// </summary>
        public FormSetupBuild(float grow_rate)
        {
            // This must run first because RadioPopupNo is null until the designer code creates it.
            InitializeComponent();

            //フォームサイザーを作る
            TheSizer = new Sizer(this);

            //グローレート保存
            GrowRate = grow_rate;

            // No is the default answer when the dialog is built from a grow rate.
            RadioPopupNo.Checked = true;
        }

        /// <summary>
        /// The getter is true only when Yes is checked. The setter checks one radio button, and the
        /// other, which shares the same parent, is unchecked automatically.
        /// </summary>
        public bool UsePopup
        {
            get
            {
                bool r = false;

                if (RadioPopupYes.Checked)
                {
                    r = true;
                }

                return r;
            }
            set
            {
                if (value)
                {
                    RadioPopupYes.Checked = true;
                }
                else
                {
                    RadioPopupNo.Checked = true;
                }
            }
        }


        /// <summary>
        /// フォーム表示の初期化をします
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベント デリゲート</param>
        private void FormSetupBuild_Load(object sender, EventArgs e)
        {
            //フォームサイザーを初期化する
            TheSizer.Update(GrowRate);

            // フォームサイズをグローレートに合わせる
            TheSizer.FormSize(GrowRate);
        }

        private void FormSetupBuild_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// デザイナー変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from the
            // finalizer. The base call then releases the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// サイズ調整クラス
        /// </summary>
        private Sizer TheSizer;

        //グローレート初期値
        private float GrowRate;

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで
        /// 変更しないでください.
        /// </summary>
        private void InitializeComponent()
        {
            PushCancel = new Button();
            PushOK = new Button();
            LabelPopup = new Label();
            RadioPopupNo = new RadioButton();
            RadioPopupYes = new RadioButton();
            SuspendLayout();
            //
            // PushCancel
            //
            PushCancel.DialogResult = DialogResult.Cancel;
            PushCancel.Location = new System.Drawing.Point(88, 96);
            PushCancel.Name = "PushCancel";
            PushCancel.Size = new System.Drawing.Size(75, 23);
            PushCancel.TabIndex = 4;
            PushCancel.Text = "Cancel";
            PushCancel.UseVisualStyleBackColor = true;
            //
            // PushOK
            //
            PushOK.DialogResult = DialogResult.OK;
            PushOK.Location = new System.Drawing.Point(8, 96);
            PushOK.Name = "PushOK";
            PushOK.Size = new System.Drawing.Size(75, 23);
            PushOK.TabIndex = 3;
            PushOK.Text = "OK";
            PushOK.UseVisualStyleBackColor = true;
            //
            // LabelPopup
            //
            LabelPopup.Location = new System.Drawing.Point(8, 8);
            LabelPopup.Name = "LabelPopup";
            LabelPopup.Size = new System.Drawing.Size(156, 32);
            LabelPopup.TabIndex = 0;
            LabelPopup.Text = "Display a popup window when connecting to the web?";
            //
            // RadioPopupNo
            //
            RadioPopupNo.Location = new System.Drawing.Point(40, 48);
            RadioPopupNo.Name = "RadioPopupNo";
            RadioPopupNo.Size = new System.Drawing.Size(48, 20);
            RadioPopupNo.TabIndex = 1;
            RadioPopupNo.TabStop = true;
            RadioPopupNo.Text = "No";
            RadioPopupNo.UseVisualStyleBackColor = true;
            //
            // RadioPopupYes
            //
            RadioPopupYes.Location = new System.Drawing.Point(40, 68);
            RadioPopupYes.Name = "RadioPopupYes";
            RadioPopupYes.Size = new System.Drawing.Size(48, 16);
            RadioPopupYes.TabIndex = 2;
            RadioPopupYes.TabStop = true;
            RadioPopupYes.Text = "Yes";
            RadioPopupYes.UseVisualStyleBackColor = true;
            //
            // FormSetupBuild
            //
            AcceptButton = PushOK;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            CancelButton = PushCancel;
            ClientSize = new System.Drawing.Size(169, 123);
            ControlBox = false;
            Controls.Add(RadioPopupYes);
            Controls.Add(RadioPopupNo);
            Controls.Add(LabelPopup);
            Controls.Add(PushCancel);
            Controls.Add(PushOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSetupBuild";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Internet Popup Window";
            Load += new EventHandler(FormSetupBuild_Load);
            FormClosing += new FormClosingEventHandler(FormSetupBuild_FormClosing);
            ResumeLayout(false);
        }

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private System.Windows.Forms.Button PushCancel;

        /// <summary>
        /// OKボタン
        /// </summary>
        private System.Windows.Forms.Button PushOK;

        /// <summary>
        /// メッセージ
        /// </summary>
        private System.Windows.Forms.Label LabelPopup;

        /// <summary>
        /// ポップアップしない
        /// </summary>
        private System.Windows.Forms.RadioButton RadioPopupNo;

        /// <summary>
        /// ポップアップする
        /// </summary>
        private System.Windows.Forms.RadioButton RadioPopupYes;
        #endregion
    }
}
