using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Library;

namespace FormMPDA
  {
  public partial class FormMPDA : ProdForm
    {
    private void InitializeComponent()
      {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMPDA));
      this.MenuMain = new System.Windows.Forms.MenuStrip();
      this.MainFile = new System.Windows.Forms.ToolStripMenuItem();
      this.MainFileNew = new System.Windows.Forms.ToolStripMenuItem();
      this.MainFileOpen = new System.Windows.Forms.ToolStripMenuItem();
      this.MainFileSave = new System.Windows.Forms.ToolStripMenuItem();
      this.MainFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
      this.MainFileLine0 = new System.Windows.Forms.ToolStripSeparator();
      this.MainFileBackup = new System.Windows.Forms.ToolStripMenuItem();
      this.MainFileRestore = new System.Windows.Forms.ToolStripMenuItem();
      this.MainFileLine1 = new System.Windows.Forms.ToolStripSeparator();
      this.MainFileUpdate = new System.Windows.Forms.ToolStripMenuItem();
      this.MainFileLine2 = new System.Windows.Forms.ToolStripSeparator();
      this.MainFileExit = new System.Windows.Forms.ToolStripMenuItem();
      this.MainView = new System.Windows.Forms.ToolStripMenuItem();
      this.MainViewSize = new System.Windows.Forms.ToolStripMenuItem();
      this.MainViewSizeSmallest = new System.Windows.Forms.ToolStripMenuItem();
      this.MainViewSizeSmall = new System.Windows.Forms.ToolStripMenuItem();
      this.MainViewSizeMedium = new System.Windows.Forms.ToolStripMenuItem();
      this.MainViewSizeLarge = new System.Windows.Forms.ToolStripMenuItem();
      this.MainViewSizeLargest = new System.Windows.Forms.ToolStripMenuItem();
      this.MainHelp = new System.Windows.Forms.ToolStripMenuItem();
      this.MainHelpContents = new System.Windows.Forms.ToolStripMenuItem();
      this.MainHelpLine0 = new System.Windows.Forms.ToolStripSeparator();
      this.MainHelpTutorial = new System.Windows.Forms.ToolStripMenuItem();
      this.MainHelpLine1 = new System.Windows.Forms.ToolStripSeparator();
      this.MainHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
      this.PanelPush = new System.Windows.Forms.Panel();
      this.PushCancel = new System.Windows.Forms.Button();
      this.PushOK = new System.Windows.Forms.Button();
      this.TabMain = new System.Windows.Forms.TabControl();
      this.PageAgent = new System.Windows.Forms.TabPage();
      this.TextAgentLicense = new System.Windows.Forms.TextBox();
      this.LabelAgentLicense = new System.Windows.Forms.Label();
      this.TextAgentNumber = new System.Windows.Forms.TextBox();
      this.LabelAgentNumber = new System.Windows.Forms.Label();
      this.TextAgentEMail = new System.Windows.Forms.TextBox();
      this.LabelAgentEMail = new System.Windows.Forms.Label();
      this.TextAgentPhone = new System.Windows.Forms.TextBox();
      this.LabelAgentPhone = new System.Windows.Forms.Label();
      this.TextAgentZip = new System.Windows.Forms.TextBox();
      this.DropAgentState = new System.Windows.Forms.ComboBox();
      this.LabelAgentZip = new System.Windows.Forms.Label();
      this.LabelAgentState = new System.Windows.Forms.Label();
      this.TextAgentCity = new System.Windows.Forms.TextBox();
      this.LabelAgentCity = new System.Windows.Forms.Label();
      this.TextAgentAddress = new System.Windows.Forms.TextBox();
      this.LabelAgentAddress = new System.Windows.Forms.Label();
      this.TextAgentAgency = new System.Windows.Forms.TextBox();
      this.LabelAgentAgency = new System.Windows.Forms.Label();
      this.TextAgentNameLast = new System.Windows.Forms.TextBox();
      this.LabelAgentNameLast = new System.Windows.Forms.Label();
      this.TextAgentNameMiddle = new System.Windows.Forms.TextBox();
      this.LabelAgentNameMiddle = new System.Windows.Forms.Label();
      this.TextAgentNameFirst = new System.Windows.Forms.TextBox();
      this.LabelAgentName = new System.Windows.Forms.Label();
      this.LabelAgentNameFirst = new System.Windows.Forms.Label();
      this.PageClient = new System.Windows.Forms.TabPage();
      this.RadioClientSexFemale = new System.Windows.Forms.RadioButton();
      this.RadioClientSexMale = new System.Windows.Forms.RadioButton();
      this.LabelClientSex = new System.Windows.Forms.Label();
      this.TextClientAge = new System.Windows.Forms.TextBox();
      this.LabelClientAge = new System.Windows.Forms.Label();
      this.DateClientDOB = new Library.CtrlDate();
      this.CheckClientDOB = new System.Windows.Forms.CheckBox();
      this.LabelClientDOB = new System.Windows.Forms.Label();
      this.TextClientZip = new System.Windows.Forms.TextBox();
      this.DropClientState = new System.Windows.Forms.ComboBox();
      this.LabelClientZip = new System.Windows.Forms.Label();
      this.LabelClientState = new System.Windows.Forms.Label();
      this.TextClientCity = new System.Windows.Forms.TextBox();
      this.LabelClientCity = new System.Windows.Forms.Label();
      this.TextClientAddress = new System.Windows.Forms.TextBox();
      this.LabelClientAddress = new System.Windows.Forms.Label();
      this.TextClientNameLast = new System.Windows.Forms.TextBox();
      this.LabelClientNameLast = new System.Windows.Forms.Label();
      this.TextClientNameMiddle = new System.Windows.Forms.TextBox();
      this.LabelClientNameMiddle = new System.Windows.Forms.Label();
      this.TextClientNameFirst = new System.Windows.Forms.TextBox();
      this.LabelClientName = new System.Windows.Forms.Label();
      this.LabelClientNameFirst = new System.Windows.Forms.Label();
      this.PageDescription = new System.Windows.Forms.TabPage();
      this.GroupIllustration = new System.Windows.Forms.GroupBox();
      this.DropPropState = new System.Windows.Forms.ComboBox();
      this.LabelPropState = new System.Windows.Forms.Label();
      this.TextDescription = new System.Windows.Forms.TextBox();
      this.LabelDescription = new System.Windows.Forms.Label();
      this.TextRemoteAge = new System.Windows.Forms.Label();
      this.TextRemoteSex = new System.Windows.Forms.Label();
      this.TextRemoteName = new System.Windows.Forms.Label();
      this.LabelRemoteSex = new System.Windows.Forms.Label();
      this.LabelRemoteAge = new System.Windows.Forms.Label();
      this.LabelRemoteName = new System.Windows.Forms.Label();
      this.LabelRemoteHead = new System.Windows.Forms.Label();
      this.PageProduct = new System.Windows.Forms.TabPage();
      this.GridProduct = new Library.CtrlLedger();
      this.LabelProductHead = new System.Windows.Forms.Label();
      this.DropProduct = new System.Windows.Forms.ComboBox();
      this.LabelProduct = new System.Windows.Forms.Label();
      this.PageOutlay = new System.Windows.Forms.TabPage();
      this.GroupWithdrawal = new System.Windows.Forms.GroupBox();
      this.PushFindWith = new System.Windows.Forms.Button();
      this.PushViewWith = new System.Windows.Forms.Button();
      this.DropWithMode = new System.Windows.Forms.ComboBox();
      this.TextWithAmount = new System.Windows.Forms.TextBox();
      this.DropWithType = new System.Windows.Forms.ComboBox();
      this.GroupPremium = new System.Windows.Forms.GroupBox();
      this.PanelPrem5 = new System.Windows.Forms.Panel();
      this.TextPrem5 = new System.Windows.Forms.TextBox();
      this.LabelPrem5 = new System.Windows.Forms.Label();
      this.PanelPrem4 = new System.Windows.Forms.Panel();
      this.TextPrem4 = new System.Windows.Forms.TextBox();
      this.LabelPrem4 = new System.Windows.Forms.Label();
      this.PanelPrem3 = new System.Windows.Forms.Panel();
      this.TextPrem3 = new System.Windows.Forms.TextBox();
      this.LabelPrem3 = new System.Windows.Forms.Label();
      this.PanelPrem2 = new System.Windows.Forms.Panel();
      this.TextPrem2 = new System.Windows.Forms.TextBox();
      this.LabelPrem2 = new System.Windows.Forms.Label();
      this.PanelPrem1 = new System.Windows.Forms.Panel();
      this.TextPrem1 = new System.Windows.Forms.TextBox();
      this.LabelPrem1 = new System.Windows.Forms.Label();
      this.PushFindPrem = new System.Windows.Forms.Button();
      this.RadioType1 = new System.Windows.Forms.RadioButton();
      this.RadioType0 = new System.Windows.Forms.RadioButton();
      this.LabelType = new System.Windows.Forms.Label();
      this.PageIncome = new System.Windows.Forms.TabPage();
      this.PanelAnn = new System.Windows.Forms.Panel();
      this.GroupAnnOption = new System.Windows.Forms.GroupBox();
      this.GroupAnnPeriod = new System.Windows.Forms.GroupBox();
      this.DropAnnPeriod = new System.Windows.Forms.ComboBox();
      this.LabelAnnPeriod = new System.Windows.Forms.Label();
      this.GroupAnnJoint = new System.Windows.Forms.GroupBox();
      this.LabelJointAnnAge = new System.Windows.Forms.Label();
      this.CheckJointSpouse = new System.Windows.Forms.CheckBox();
      this.RadioJointSexFemale = new System.Windows.Forms.RadioButton();
      this.RadioJointSexMale = new System.Windows.Forms.RadioButton();
      this.LabelJointSex = new System.Windows.Forms.Label();
      this.TextJointAge = new System.Windows.Forms.TextBox();
      this.LabelJointAge = new System.Windows.Forms.Label();
      this.DateJointDOB = new Library.CtrlDate();
      this.CheckJointDOB = new System.Windows.Forms.CheckBox();
      this.LabelJointDOB = new System.Windows.Forms.Label();
      this.CheckAnnOpt8 = new System.Windows.Forms.CheckBox();
      this.CheckAnnOpt7 = new System.Windows.Forms.CheckBox();
      this.CheckAnnOpt6 = new System.Windows.Forms.CheckBox();
      this.CheckAnnOpt5 = new System.Windows.Forms.CheckBox();
      this.CheckAnnOpt4 = new System.Windows.Forms.CheckBox();
      this.CheckAnnOpt3 = new System.Windows.Forms.CheckBox();
      this.CheckAnnOpt2 = new System.Windows.Forms.CheckBox();
      this.CheckAnnOpt1 = new System.Windows.Forms.CheckBox();
      this.CheckAnnOpt0 = new System.Windows.Forms.CheckBox();
      this.GroupAnnAge = new System.Windows.Forms.GroupBox();
      this.DropAnnYear = new System.Windows.Forms.ComboBox();
      this.LabelAnnYear = new System.Windows.Forms.Label();
      this.DropAnnAge = new System.Windows.Forms.ComboBox();
      this.LabelAnnAge = new System.Windows.Forms.Label();
      this.PanelRider = new System.Windows.Forms.Panel();
      this.GroupRiderOption = new System.Windows.Forms.GroupBox();
      this.RadioRiderOpt2 = new System.Windows.Forms.RadioButton();
      this.GroupRiderSpouse = new System.Windows.Forms.GroupBox();
      this.TextSpouseAge = new System.Windows.Forms.TextBox();
      this.LabelSpouseAge = new System.Windows.Forms.Label();
      this.DateSpouseDOB = new Library.CtrlDate();
      this.CheckSpouseDOB = new System.Windows.Forms.CheckBox();
      this.LabelSpouseDOB = new System.Windows.Forms.Label();
      this.RadioRiderOpt1 = new System.Windows.Forms.RadioButton();
      this.RadioRiderOpt0 = new System.Windows.Forms.RadioButton();
      this.GroupRiderAge = new System.Windows.Forms.GroupBox();
      this.DropRiderYear = new System.Windows.Forms.ComboBox();
      this.LabelRiderYear = new System.Windows.Forms.Label();
      this.DropRiderAge = new System.Windows.Forms.ComboBox();
      this.LabelRiderAge = new System.Windows.Forms.Label();
      this.CheckRiderNow = new System.Windows.Forms.CheckBox();
      this.DropRiderItem = new System.Windows.Forms.ComboBox();
      this.LabelRiderItem = new System.Windows.Forms.Label();
      this.RadioIncAnn = new System.Windows.Forms.RadioButton();
      this.RadioIncRider = new System.Windows.Forms.RadioButton();
      this.RadioIncNone = new System.Windows.Forms.RadioButton();
      this.PageSummary = new System.Windows.Forms.TabPage();
      this.GridSummary = new Library.CtrlLedger();
      this.LabelSummaryHead = new System.Windows.Forms.Label();
      this.PageGraph = new System.Windows.Forms.TabPage();
      this.PreviewGraph = new Library.CtrlFloatGraph();
      this.GroupGraph = new System.Windows.Forms.GroupBox();
      this.RadioGraph2 = new System.Windows.Forms.RadioButton();
      this.RadioGraph1 = new System.Windows.Forms.RadioButton();
      this.RadioGraph0 = new System.Windows.Forms.RadioButton();
      this.LabelGraphText = new System.Windows.Forms.Label();
      this.PagePreview = new System.Windows.Forms.TabPage();
      this.PushUrl = new System.Windows.Forms.Button();
      this.PreviewPrint = new Library.CtrlPreview();
      this.PushExportPDF = new System.Windows.Forms.Button();
      this.PushPrint = new System.Windows.Forms.Button();
      this.GroupPrint = new System.Windows.Forms.GroupBox();
      this.CheckPrintGraph = new System.Windows.Forms.CheckBox();
      this.CheckPrintLedger = new System.Windows.Forms.CheckBox();
      this.CheckPrintCover = new System.Windows.Forms.CheckBox();
      this.MenuMain.SuspendLayout();
      this.PanelPush.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.PageAgent.SuspendLayout();
      this.PageClient.SuspendLayout();
      this.PageDescription.SuspendLayout();
      this.GroupIllustration.SuspendLayout();
      this.PageProduct.SuspendLayout();
      this.PageOutlay.SuspendLayout();
      this.GroupWithdrawal.SuspendLayout();
      this.GroupPremium.SuspendLayout();
      this.PanelPrem5.SuspendLayout();
      this.PanelPrem4.SuspendLayout();
      this.PanelPrem3.SuspendLayout();
      this.PanelPrem2.SuspendLayout();
      this.PanelPrem1.SuspendLayout();
      this.PageIncome.SuspendLayout();
      this.PanelAnn.SuspendLayout();
      this.GroupAnnOption.SuspendLayout();
      this.GroupAnnPeriod.SuspendLayout();
      this.GroupAnnJoint.SuspendLayout();
      this.GroupAnnAge.SuspendLayout();
      this.PanelRider.SuspendLayout();
      this.GroupRiderOption.SuspendLayout();
      this.GroupRiderSpouse.SuspendLayout();
      this.GroupRiderAge.SuspendLayout();
      this.PageSummary.SuspendLayout();
      this.PageGraph.SuspendLayout();
      this.GroupGraph.SuspendLayout();
      this.PagePreview.SuspendLayout();
      this.GroupPrint.SuspendLayout();
      this.SuspendLayout();
      // 
      // MenuMain
      // 
      this.MenuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainFile,
            this.MainView,
            this.MainHelp});
      this.MenuMain.Location = new System.Drawing.Point(0, 0);
      this.MenuMain.Name = "MenuMain";
      this.MenuMain.Size = new System.Drawing.Size(864, 24);
      this.MenuMain.TabIndex = 0;
      // 
      // MainFile
      // 
      this.MainFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainFileNew,
            this.MainFileOpen,
            this.MainFileSave,
            this.MainFileSaveAs,
            this.MainFileLine0,
            this.MainFileBackup,
            this.MainFileRestore,
            this.MainFileLine1,
            this.MainFileUpdate,
            this.MainFileLine2,
            this.MainFileExit});
      this.MainFile.Name = "MainFile";
      this.MainFile.Size = new System.Drawing.Size(37, 20);
      this.MainFile.Text = "File";
      // 
      // MainFileNew
      // 
      this.MainFileNew.Name = "MainFileNew";
      this.MainFileNew.Size = new System.Drawing.Size(156, 22);
      this.MainFileNew.Text = "New";
      this.MainFileNew.Click += new System.EventHandler(this.MainFileNew_Click);
      // 
      // MainFileOpen
      // 
      this.MainFileOpen.Name = "MainFileOpen";
      this.MainFileOpen.Size = new System.Drawing.Size(156, 22);
      this.MainFileOpen.Text = "Open";
      this.MainFileOpen.Click += new System.EventHandler(this.MainFileOpen_Click);
      // 
      // MainFileSave
      // 
      this.MainFileSave.Name = "MainFileSave";
      this.MainFileSave.Size = new System.Drawing.Size(156, 22);
      this.MainFileSave.Text = "Save";
      this.MainFileSave.Click += new System.EventHandler(this.MainFileSave_Click);
      // 
      // MainFileSaveAs
      // 
      this.MainFileSaveAs.Name = "MainFileSaveAs";
      this.MainFileSaveAs.Size = new System.Drawing.Size(156, 22);
      this.MainFileSaveAs.Text = "Save As";
      this.MainFileSaveAs.Click += new System.EventHandler(this.MainFileSaveAs_Click);
      // 
      // MainFileLine0
      // 
      this.MainFileLine0.Name = "MainFileLine0";
      this.MainFileLine0.Size = new System.Drawing.Size(153, 6);
      // 
      // MainFileBackup
      // 
      this.MainFileBackup.Name = "MainFileBackup";
      this.MainFileBackup.Size = new System.Drawing.Size(156, 22);
      this.MainFileBackup.Text = "Backup";
      this.MainFileBackup.Click += new System.EventHandler(this.MainFileBackup_Click);
      // 
      // MainFileRestore
      // 
      this.MainFileRestore.Name = "MainFileRestore";
      this.MainFileRestore.Size = new System.Drawing.Size(156, 22);
      this.MainFileRestore.Text = "Restore";
      this.MainFileRestore.Click += new System.EventHandler(this.MainFileRestore_Click);
      // 
      // MainFileLine1
      // 
      this.MainFileLine1.Name = "MainFileLine1";
      this.MainFileLine1.Size = new System.Drawing.Size(153, 6);
      // 
      // MainFileUpdate
      // 
      this.MainFileUpdate.Name = "MainFileUpdate";
      this.MainFileUpdate.Size = new System.Drawing.Size(156, 22);
      this.MainFileUpdate.Text = "Internet Update";
      this.MainFileUpdate.Click += new System.EventHandler(this.MainFileUpdate_Click);
      // 
      // MainFileLine2
      // 
      this.MainFileLine2.Name = "MainFileLine2";
      this.MainFileLine2.Size = new System.Drawing.Size(153, 6);
      // 
      // MainFileExit
      // 
      this.MainFileExit.Name = "MainFileExit";
      this.MainFileExit.Size = new System.Drawing.Size(156, 22);
      this.MainFileExit.Text = "Exit";
      this.MainFileExit.Click += new System.EventHandler(this.MainFileExit_Click);
      // 
      // MainView
      // 
      this.MainView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainViewSize});
      this.MainView.Name = "MainView";
      this.MainView.Size = new System.Drawing.Size(44, 20);
      this.MainView.Text = "View";
      // 
      // MainViewSize
      // 
      this.MainViewSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainViewSizeSmallest,
            this.MainViewSizeSmall,
            this.MainViewSizeMedium,
            this.MainViewSizeLarge,
            this.MainViewSizeLargest});
      this.MainViewSize.Name = "MainViewSize";
      this.MainViewSize.Size = new System.Drawing.Size(121, 22);
      this.MainViewSize.Text = "Font Size";
      // 
      // MainViewSizeSmallest
      // 
      this.MainViewSizeSmallest.Name = "MainViewSizeSmallest";
      this.MainViewSizeSmallest.Size = new System.Drawing.Size(119, 22);
      this.MainViewSizeSmallest.Text = "Smallest";
      this.MainViewSizeSmallest.Click += new System.EventHandler(this.MainViewSizeSmallest_Click);
      // 
      // MainViewSizeSmall
      // 
      this.MainViewSizeSmall.Name = "MainViewSizeSmall";
      this.MainViewSizeSmall.Size = new System.Drawing.Size(119, 22);
      this.MainViewSizeSmall.Text = "Small";
      this.MainViewSizeSmall.Click += new System.EventHandler(this.MainViewSmall_Click);
      // 
      // MainViewSizeMedium
      // 
      this.MainViewSizeMedium.Name = "MainViewSizeMedium";
      this.MainViewSizeMedium.Size = new System.Drawing.Size(119, 22);
      this.MainViewSizeMedium.Text = "Medium";
      this.MainViewSizeMedium.Click += new System.EventHandler(this.MainViewMedium_Click);
      // 
      // MainViewSizeLarge
      // 
      this.MainViewSizeLarge.Name = "MainViewSizeLarge";
      this.MainViewSizeLarge.Size = new System.Drawing.Size(119, 22);
      this.MainViewSizeLarge.Text = "Large";
      this.MainViewSizeLarge.Click += new System.EventHandler(this.MainViewLarge_Click);
      // 
      // MainViewSizeLargest
      // 
      this.MainViewSizeLargest.Name = "MainViewSizeLargest";
      this.MainViewSizeLargest.Size = new System.Drawing.Size(119, 22);
      this.MainViewSizeLargest.Text = "Largest";
      this.MainViewSizeLargest.Click += new System.EventHandler(this.MainViewLargest_Click);
      // 
      // MainHelp
      // 
      this.MainHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainHelpContents,
            this.MainHelpLine0,
            this.MainHelpTutorial,
            this.MainHelpLine1,
            this.MainHelpAbout});
      this.MainHelp.Name = "MainHelp";
      this.MainHelp.Size = new System.Drawing.Size(44, 20);
      this.MainHelp.Text = "Help";
      // 
      // MainHelpContents
      // 
      this.MainHelpContents.Name = "MainHelpContents";
      this.MainHelpContents.Size = new System.Drawing.Size(122, 22);
      this.MainHelpContents.Text = "Contents";
      this.MainHelpContents.Click += new System.EventHandler(this.MainHelpContents_Click);
      // 
      // MainHelpLine0
      // 
      this.MainHelpLine0.Name = "MainHelpLine0";
      this.MainHelpLine0.Size = new System.Drawing.Size(119, 6);
      // 
      // MainHelpTutorial
      // 
      this.MainHelpTutorial.Name = "MainHelpTutorial";
      this.MainHelpTutorial.Size = new System.Drawing.Size(122, 22);
      this.MainHelpTutorial.Text = "Tutorial";
      this.MainHelpTutorial.Click += new System.EventHandler(this.MainHelpTutorial_Click);
      // 
      // MainHelpLine1
      // 
      this.MainHelpLine1.Name = "MainHelpLine1";
      this.MainHelpLine1.Size = new System.Drawing.Size(119, 6);
      // 
      // MainHelpAbout
      // 
      this.MainHelpAbout.Name = "MainHelpAbout";
      this.MainHelpAbout.Size = new System.Drawing.Size(122, 22);
      this.MainHelpAbout.Text = "About";
      this.MainHelpAbout.Click += new System.EventHandler(this.MainHelpAbout_Click);
      // 
      // PanelPush
      // 
      this.PanelPush.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.PanelPush.Controls.Add(this.PushCancel);
      this.PanelPush.Controls.Add(this.PushOK);
      this.PanelPush.Location = new System.Drawing.Point(354, 456);
      this.PanelPush.Name = "PanelPush";
      this.PanelPush.Size = new System.Drawing.Size(156, 24);
      this.PanelPush.TabIndex = 2;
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
      // TabMain
      // 
      this.TabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TabMain.Controls.Add(this.PageAgent);
      this.TabMain.Controls.Add(this.PageClient);
      this.TabMain.Controls.Add(this.PageDescription);
      this.TabMain.Controls.Add(this.PageProduct);
      this.TabMain.Controls.Add(this.PageOutlay);
      this.TabMain.Controls.Add(this.PageIncome);
      this.TabMain.Controls.Add(this.PageSummary);
      this.TabMain.Controls.Add(this.PageGraph);
      this.TabMain.Controls.Add(this.PagePreview);
      this.TabMain.Location = new System.Drawing.Point(4, 28);
      this.TabMain.Name = "TabMain";
      this.TabMain.SelectedIndex = 0;
      this.TabMain.Size = new System.Drawing.Size(856, 424);
      this.TabMain.TabIndex = 1;
      this.TabMain.SelectedIndexChanged += new System.EventHandler(this.TabMain_SelectedIndexChanged);
      this.TabMain.SizeChanged += new System.EventHandler(this.TabMain_SizeChanged);
      // 
      // PageAgent
      // 
      this.PageAgent.Controls.Add(this.TextAgentLicense);
      this.PageAgent.Controls.Add(this.LabelAgentLicense);
      this.PageAgent.Controls.Add(this.TextAgentNumber);
      this.PageAgent.Controls.Add(this.LabelAgentNumber);
      this.PageAgent.Controls.Add(this.TextAgentEMail);
      this.PageAgent.Controls.Add(this.LabelAgentEMail);
      this.PageAgent.Controls.Add(this.TextAgentPhone);
      this.PageAgent.Controls.Add(this.LabelAgentPhone);
      this.PageAgent.Controls.Add(this.TextAgentZip);
      this.PageAgent.Controls.Add(this.DropAgentState);
      this.PageAgent.Controls.Add(this.LabelAgentZip);
      this.PageAgent.Controls.Add(this.LabelAgentState);
      this.PageAgent.Controls.Add(this.TextAgentCity);
      this.PageAgent.Controls.Add(this.LabelAgentCity);
      this.PageAgent.Controls.Add(this.TextAgentAddress);
      this.PageAgent.Controls.Add(this.LabelAgentAddress);
      this.PageAgent.Controls.Add(this.TextAgentAgency);
      this.PageAgent.Controls.Add(this.LabelAgentAgency);
      this.PageAgent.Controls.Add(this.TextAgentNameLast);
      this.PageAgent.Controls.Add(this.LabelAgentNameLast);
      this.PageAgent.Controls.Add(this.TextAgentNameMiddle);
      this.PageAgent.Controls.Add(this.LabelAgentNameMiddle);
      this.PageAgent.Controls.Add(this.TextAgentNameFirst);
      this.PageAgent.Controls.Add(this.LabelAgentName);
      this.PageAgent.Controls.Add(this.LabelAgentNameFirst);
      this.PageAgent.Location = new System.Drawing.Point(4, 22);
      this.PageAgent.Name = "PageAgent";
      this.PageAgent.Padding = new System.Windows.Forms.Padding(3);
      this.PageAgent.Size = new System.Drawing.Size(848, 398);
      this.PageAgent.TabIndex = 0;
      this.PageAgent.Text = "Agent";
      this.PageAgent.UseVisualStyleBackColor = true;
      // 
      // TextAgentLicense
      // 
      this.TextAgentLicense.Location = new System.Drawing.Point(88, 196);
      this.TextAgentLicense.Name = "TextAgentLicense";
      this.TextAgentLicense.Size = new System.Drawing.Size(248, 20);
      this.TextAgentLicense.TabIndex = 24;
      this.TextAgentLicense.TextChanged += new System.EventHandler(this.TextAgentLicense_TextChanged);
      // 
      // LabelAgentLicense
      // 
      this.LabelAgentLicense.Location = new System.Drawing.Point(8, 200);
      this.LabelAgentLicense.Name = "LabelAgentLicense";
      this.LabelAgentLicense.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentLicense.TabIndex = 23;
      this.LabelAgentLicense.Text = "State License";
      // 
      // TextAgentNumber
      // 
      this.TextAgentNumber.Location = new System.Drawing.Point(88, 172);
      this.TextAgentNumber.Name = "TextAgentNumber";
      this.TextAgentNumber.Size = new System.Drawing.Size(248, 20);
      this.TextAgentNumber.TabIndex = 22;
      this.TextAgentNumber.TextChanged += new System.EventHandler(this.TextAgentNumber_TextChanged);
      // 
      // LabelAgentNumber
      // 
      this.LabelAgentNumber.Location = new System.Drawing.Point(8, 176);
      this.LabelAgentNumber.Name = "LabelAgentNumber";
      this.LabelAgentNumber.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentNumber.TabIndex = 21;
      this.LabelAgentNumber.Text = "Agent Number";
      // 
      // TextAgentEMail
      // 
      this.TextAgentEMail.Location = new System.Drawing.Point(88, 148);
      this.TextAgentEMail.Name = "TextAgentEMail";
      this.TextAgentEMail.Size = new System.Drawing.Size(248, 20);
      this.TextAgentEMail.TabIndex = 20;
      this.TextAgentEMail.TextChanged += new System.EventHandler(this.TextAgentEMail_TextChanged);
      // 
      // LabelAgentEMail
      // 
      this.LabelAgentEMail.Location = new System.Drawing.Point(8, 152);
      this.LabelAgentEMail.Name = "LabelAgentEMail";
      this.LabelAgentEMail.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentEMail.TabIndex = 19;
      this.LabelAgentEMail.Text = "E-Mail";
      // 
      // TextAgentPhone
      // 
      this.TextAgentPhone.Location = new System.Drawing.Point(88, 124);
      this.TextAgentPhone.Name = "TextAgentPhone";
      this.TextAgentPhone.Size = new System.Drawing.Size(248, 20);
      this.TextAgentPhone.TabIndex = 18;
      this.TextAgentPhone.TextChanged += new System.EventHandler(this.TextAgentPhone_TextChanged);
      // 
      // LabelAgentPhone
      // 
      this.LabelAgentPhone.Location = new System.Drawing.Point(8, 128);
      this.LabelAgentPhone.Name = "LabelAgentPhone";
      this.LabelAgentPhone.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentPhone.TabIndex = 17;
      this.LabelAgentPhone.Text = "Phone";
      // 
      // TextAgentZip
      // 
      this.TextAgentZip.Location = new System.Drawing.Point(412, 100);
      this.TextAgentZip.Name = "TextAgentZip";
      this.TextAgentZip.Size = new System.Drawing.Size(80, 20);
      this.TextAgentZip.TabIndex = 16;
      this.TextAgentZip.TextChanged += new System.EventHandler(this.TextAgentZip_TextChanged);
      // 
      // DropAgentState
      // 
      this.DropAgentState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropAgentState.FormattingEnabled = true;
      this.DropAgentState.Location = new System.Drawing.Point(296, 100);
      this.DropAgentState.Name = "DropAgentState";
      this.DropAgentState.Size = new System.Drawing.Size(40, 21);
      this.DropAgentState.TabIndex = 14;
      this.DropAgentState.SelectedIndexChanged += new System.EventHandler(this.DropAgentState_SelectedIndexChanged);
      // 
      // LabelAgentZip
      // 
      this.LabelAgentZip.Location = new System.Drawing.Point(340, 104);
      this.LabelAgentZip.Name = "LabelAgentZip";
      this.LabelAgentZip.Size = new System.Drawing.Size(72, 16);
      this.LabelAgentZip.TabIndex = 15;
      this.LabelAgentZip.Text = "Zip Code";
      // 
      // LabelAgentState
      // 
      this.LabelAgentState.Location = new System.Drawing.Point(224, 104);
      this.LabelAgentState.Name = "LabelAgentState";
      this.LabelAgentState.Size = new System.Drawing.Size(72, 16);
      this.LabelAgentState.TabIndex = 13;
      this.LabelAgentState.Text = "State";
      // 
      // TextAgentCity
      // 
      this.TextAgentCity.Location = new System.Drawing.Point(88, 100);
      this.TextAgentCity.Name = "TextAgentCity";
      this.TextAgentCity.Size = new System.Drawing.Size(132, 20);
      this.TextAgentCity.TabIndex = 12;
      this.TextAgentCity.TextChanged += new System.EventHandler(this.TextAgentCity_TextChanged);
      // 
      // LabelAgentCity
      // 
      this.LabelAgentCity.Location = new System.Drawing.Point(8, 104);
      this.LabelAgentCity.Name = "LabelAgentCity";
      this.LabelAgentCity.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentCity.TabIndex = 11;
      this.LabelAgentCity.Text = "City";
      // 
      // TextAgentAddress
      // 
      this.TextAgentAddress.Location = new System.Drawing.Point(88, 76);
      this.TextAgentAddress.Name = "TextAgentAddress";
      this.TextAgentAddress.Size = new System.Drawing.Size(404, 20);
      this.TextAgentAddress.TabIndex = 10;
      this.TextAgentAddress.TextChanged += new System.EventHandler(this.TextAgentAddress_TextChanged);
      // 
      // LabelAgentAddress
      // 
      this.LabelAgentAddress.Location = new System.Drawing.Point(8, 80);
      this.LabelAgentAddress.Name = "LabelAgentAddress";
      this.LabelAgentAddress.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentAddress.TabIndex = 9;
      this.LabelAgentAddress.Text = "Address";
      // 
      // TextAgentAgency
      // 
      this.TextAgentAgency.Location = new System.Drawing.Point(88, 52);
      this.TextAgentAgency.Name = "TextAgentAgency";
      this.TextAgentAgency.Size = new System.Drawing.Size(404, 20);
      this.TextAgentAgency.TabIndex = 8;
      this.TextAgentAgency.TextChanged += new System.EventHandler(this.TextAgentAgency_TextChanged);
      // 
      // LabelAgentAgency
      // 
      this.LabelAgentAgency.Location = new System.Drawing.Point(8, 56);
      this.LabelAgentAgency.Name = "LabelAgentAgency";
      this.LabelAgentAgency.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentAgency.TabIndex = 7;
      this.LabelAgentAgency.Text = "Agency";
      // 
      // TextAgentNameLast
      // 
      this.TextAgentNameLast.Location = new System.Drawing.Point(360, 28);
      this.TextAgentNameLast.Name = "TextAgentNameLast";
      this.TextAgentNameLast.Size = new System.Drawing.Size(132, 20);
      this.TextAgentNameLast.TabIndex = 6;
      this.TextAgentNameLast.TextChanged += new System.EventHandler(this.TextAgentNameLast_TextChanged);
      // 
      // LabelAgentNameLast
      // 
      this.LabelAgentNameLast.Location = new System.Drawing.Point(360, 8);
      this.LabelAgentNameLast.Name = "LabelAgentNameLast";
      this.LabelAgentNameLast.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentNameLast.TabIndex = 5;
      this.LabelAgentNameLast.Text = "Last";
      // 
      // TextAgentNameMiddle
      // 
      this.TextAgentNameMiddle.Location = new System.Drawing.Point(224, 28);
      this.TextAgentNameMiddle.Name = "TextAgentNameMiddle";
      this.TextAgentNameMiddle.Size = new System.Drawing.Size(132, 20);
      this.TextAgentNameMiddle.TabIndex = 4;
      this.TextAgentNameMiddle.TextChanged += new System.EventHandler(this.TextAgentNameMiddle_TextChanged);
      // 
      // LabelAgentNameMiddle
      // 
      this.LabelAgentNameMiddle.Location = new System.Drawing.Point(224, 8);
      this.LabelAgentNameMiddle.Name = "LabelAgentNameMiddle";
      this.LabelAgentNameMiddle.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentNameMiddle.TabIndex = 3;
      this.LabelAgentNameMiddle.Text = "Middle";
      // 
      // TextAgentNameFirst
      // 
      this.TextAgentNameFirst.Location = new System.Drawing.Point(88, 28);
      this.TextAgentNameFirst.Name = "TextAgentNameFirst";
      this.TextAgentNameFirst.Size = new System.Drawing.Size(132, 20);
      this.TextAgentNameFirst.TabIndex = 2;
      this.TextAgentNameFirst.TextChanged += new System.EventHandler(this.TextAgentNameFirst_TextChanged);
      // 
      // LabelAgentName
      // 
      this.LabelAgentName.Location = new System.Drawing.Point(8, 32);
      this.LabelAgentName.Name = "LabelAgentName";
      this.LabelAgentName.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentName.TabIndex = 0;
      this.LabelAgentName.Text = "Name";
      // 
      // LabelAgentNameFirst
      // 
      this.LabelAgentNameFirst.Location = new System.Drawing.Point(88, 8);
      this.LabelAgentNameFirst.Name = "LabelAgentNameFirst";
      this.LabelAgentNameFirst.Size = new System.Drawing.Size(80, 16);
      this.LabelAgentNameFirst.TabIndex = 1;
      this.LabelAgentNameFirst.Text = "First";
      // 
      // PageClient
      // 
      this.PageClient.Controls.Add(this.RadioClientSexFemale);
      this.PageClient.Controls.Add(this.RadioClientSexMale);
      this.PageClient.Controls.Add(this.LabelClientSex);
      this.PageClient.Controls.Add(this.TextClientAge);
      this.PageClient.Controls.Add(this.LabelClientAge);
      this.PageClient.Controls.Add(this.DateClientDOB);
      this.PageClient.Controls.Add(this.CheckClientDOB);
      this.PageClient.Controls.Add(this.LabelClientDOB);
      this.PageClient.Controls.Add(this.TextClientZip);
      this.PageClient.Controls.Add(this.DropClientState);
      this.PageClient.Controls.Add(this.LabelClientZip);
      this.PageClient.Controls.Add(this.LabelClientState);
      this.PageClient.Controls.Add(this.TextClientCity);
      this.PageClient.Controls.Add(this.LabelClientCity);
      this.PageClient.Controls.Add(this.TextClientAddress);
      this.PageClient.Controls.Add(this.LabelClientAddress);
      this.PageClient.Controls.Add(this.TextClientNameLast);
      this.PageClient.Controls.Add(this.LabelClientNameLast);
      this.PageClient.Controls.Add(this.TextClientNameMiddle);
      this.PageClient.Controls.Add(this.LabelClientNameMiddle);
      this.PageClient.Controls.Add(this.TextClientNameFirst);
      this.PageClient.Controls.Add(this.LabelClientName);
      this.PageClient.Controls.Add(this.LabelClientNameFirst);
      this.PageClient.Location = new System.Drawing.Point(4, 22);
      this.PageClient.Name = "PageClient";
      this.PageClient.Padding = new System.Windows.Forms.Padding(3);
      this.PageClient.Size = new System.Drawing.Size(832, 398);
      this.PageClient.TabIndex = 1;
      this.PageClient.Text = "Client";
      this.PageClient.UseVisualStyleBackColor = true;
      // 
      // RadioClientSexFemale
      // 
      this.RadioClientSexFemale.Location = new System.Drawing.Point(88, 148);
      this.RadioClientSexFemale.Name = "RadioClientSexFemale";
      this.RadioClientSexFemale.Size = new System.Drawing.Size(80, 20);
      this.RadioClientSexFemale.TabIndex = 22;
      this.RadioClientSexFemale.TabStop = true;
      this.RadioClientSexFemale.Text = "Female";
      this.RadioClientSexFemale.UseVisualStyleBackColor = true;
      this.RadioClientSexFemale.CheckedChanged += new System.EventHandler(this.RadioClientSexFemale_CheckedChanged);
      // 
      // RadioClientSexMale
      // 
      this.RadioClientSexMale.Location = new System.Drawing.Point(88, 128);
      this.RadioClientSexMale.Name = "RadioClientSexMale";
      this.RadioClientSexMale.Size = new System.Drawing.Size(80, 20);
      this.RadioClientSexMale.TabIndex = 21;
      this.RadioClientSexMale.TabStop = true;
      this.RadioClientSexMale.Text = "Male";
      this.RadioClientSexMale.UseVisualStyleBackColor = true;
      this.RadioClientSexMale.CheckedChanged += new System.EventHandler(this.RadioClientSexMale_CheckedChanged);
      // 
      // LabelClientSex
      // 
      this.LabelClientSex.Location = new System.Drawing.Point(8, 140);
      this.LabelClientSex.Name = "LabelClientSex";
      this.LabelClientSex.Size = new System.Drawing.Size(80, 16);
      this.LabelClientSex.TabIndex = 20;
      this.LabelClientSex.Text = "Sex";
      // 
      // TextClientAge
      // 
      this.TextClientAge.Location = new System.Drawing.Point(296, 100);
      this.TextClientAge.Name = "TextClientAge";
      this.TextClientAge.Size = new System.Drawing.Size(40, 20);
      this.TextClientAge.TabIndex = 19;
      this.TextClientAge.TextChanged += new System.EventHandler(this.TextClientAge_TextChanged);
      this.TextClientAge.Leave += new System.EventHandler(this.TextClientAge_Leave);
      // 
      // LabelClientAge
      // 
      this.LabelClientAge.Location = new System.Drawing.Point(224, 104);
      this.LabelClientAge.Name = "LabelClientAge";
      this.LabelClientAge.Size = new System.Drawing.Size(72, 16);
      this.LabelClientAge.TabIndex = 18;
      this.LabelClientAge.Text = "Age";
      // 
      // DateClientDOB
      // 
      this.DateClientDOB.AllowNull = false;
      this.DateClientDOB.CustomPattern = "";
      this.DateClientDOB.Location = new System.Drawing.Point(108, 100);
      this.DateClientDOB.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.DateClientDOB.MinDate = new System.DateTime(((long)(0)));
      this.DateClientDOB.Mute = false;
      this.DateClientDOB.Name = "DateClientDOB";
      this.DateClientDOB.NullValue = false;
      this.DateClientDOB.Size = new System.Drawing.Size(112, 21);
      this.DateClientDOB.Style = Library.CtrlDateStyle.Long;
      this.DateClientDOB.TabIndex = 17;
      this.DateClientDOB.Value = new System.DateTime(2012, 10, 29, 0, 0, 0, 0);
      this.DateClientDOB.ValueChanged += new System.EventHandler(this.DateClientDOB_ValueChanged);
      this.DateClientDOB.Leave += new System.EventHandler(this.DateClientDOB_Leave);
      // 
      // CheckClientDOB
      // 
      this.CheckClientDOB.Location = new System.Drawing.Point(88, 104);
      this.CheckClientDOB.Name = "CheckClientDOB";
      this.CheckClientDOB.Size = new System.Drawing.Size(16, 16);
      this.CheckClientDOB.TabIndex = 16;
      this.CheckClientDOB.UseVisualStyleBackColor = true;
      this.CheckClientDOB.CheckedChanged += new System.EventHandler(this.CheckClientDOB_CheckedChanged);
      // 
      // LabelClientDOB
      // 
      this.LabelClientDOB.Location = new System.Drawing.Point(8, 104);
      this.LabelClientDOB.Name = "LabelClientDOB";
      this.LabelClientDOB.Size = new System.Drawing.Size(80, 16);
      this.LabelClientDOB.TabIndex = 15;
      this.LabelClientDOB.Text = "Birthdate";
      // 
      // TextClientZip
      // 
      this.TextClientZip.Location = new System.Drawing.Point(412, 76);
      this.TextClientZip.Name = "TextClientZip";
      this.TextClientZip.Size = new System.Drawing.Size(80, 20);
      this.TextClientZip.TabIndex = 14;
      this.TextClientZip.TextChanged += new System.EventHandler(this.TextClientZip_TextChanged);
      // 
      // DropClientState
      // 
      this.DropClientState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropClientState.FormattingEnabled = true;
      this.DropClientState.Location = new System.Drawing.Point(296, 76);
      this.DropClientState.Name = "DropClientState";
      this.DropClientState.Size = new System.Drawing.Size(40, 21);
      this.DropClientState.TabIndex = 12;
      this.DropClientState.SelectedIndexChanged += new System.EventHandler(this.DropClientState_SelectedIndexChanged);
      // 
      // LabelClientZip
      // 
      this.LabelClientZip.Location = new System.Drawing.Point(340, 80);
      this.LabelClientZip.Name = "LabelClientZip";
      this.LabelClientZip.Size = new System.Drawing.Size(72, 16);
      this.LabelClientZip.TabIndex = 13;
      this.LabelClientZip.Text = "Zip Code";
      // 
      // LabelClientState
      // 
      this.LabelClientState.Location = new System.Drawing.Point(224, 80);
      this.LabelClientState.Name = "LabelClientState";
      this.LabelClientState.Size = new System.Drawing.Size(72, 16);
      this.LabelClientState.TabIndex = 11;
      this.LabelClientState.Text = "State";
      // 
      // TextClientCity
      // 
      this.TextClientCity.Location = new System.Drawing.Point(88, 76);
      this.TextClientCity.Name = "TextClientCity";
      this.TextClientCity.Size = new System.Drawing.Size(132, 20);
      this.TextClientCity.TabIndex = 10;
      this.TextClientCity.TextChanged += new System.EventHandler(this.TextClientCity_TextChanged);
      // 
      // LabelClientCity
      // 
      this.LabelClientCity.Location = new System.Drawing.Point(8, 80);
      this.LabelClientCity.Name = "LabelClientCity";
      this.LabelClientCity.Size = new System.Drawing.Size(80, 16);
      this.LabelClientCity.TabIndex = 9;
      this.LabelClientCity.Text = "City";
      // 
      // TextClientAddress
      // 
      this.TextClientAddress.Location = new System.Drawing.Point(88, 52);
      this.TextClientAddress.Name = "TextClientAddress";
      this.TextClientAddress.Size = new System.Drawing.Size(404, 20);
      this.TextClientAddress.TabIndex = 8;
      this.TextClientAddress.TextChanged += new System.EventHandler(this.TextClientAddress_TextChanged);
      // 
      // LabelClientAddress
      // 
      this.LabelClientAddress.Location = new System.Drawing.Point(8, 56);
      this.LabelClientAddress.Name = "LabelClientAddress";
      this.LabelClientAddress.Size = new System.Drawing.Size(80, 16);
      this.LabelClientAddress.TabIndex = 7;
      this.LabelClientAddress.Text = "Address";
      // 
      // TextClientNameLast
      // 
      this.TextClientNameLast.Location = new System.Drawing.Point(360, 28);
      this.TextClientNameLast.Name = "TextClientNameLast";
      this.TextClientNameLast.Size = new System.Drawing.Size(132, 20);
      this.TextClientNameLast.TabIndex = 6;
      this.TextClientNameLast.TextChanged += new System.EventHandler(this.TextClientNameLast_TextChanged);
      // 
      // LabelClientNameLast
      // 
      this.LabelClientNameLast.Location = new System.Drawing.Point(360, 8);
      this.LabelClientNameLast.Name = "LabelClientNameLast";
      this.LabelClientNameLast.Size = new System.Drawing.Size(80, 16);
      this.LabelClientNameLast.TabIndex = 5;
      this.LabelClientNameLast.Text = "Last";
      // 
      // TextClientNameMiddle
      // 
      this.TextClientNameMiddle.Location = new System.Drawing.Point(224, 28);
      this.TextClientNameMiddle.Name = "TextClientNameMiddle";
      this.TextClientNameMiddle.Size = new System.Drawing.Size(132, 20);
      this.TextClientNameMiddle.TabIndex = 4;
      this.TextClientNameMiddle.TextChanged += new System.EventHandler(this.TextClientNameMiddle_TextChanged);
      // 
      // LabelClientNameMiddle
      // 
      this.LabelClientNameMiddle.Location = new System.Drawing.Point(224, 8);
      this.LabelClientNameMiddle.Name = "LabelClientNameMiddle";
      this.LabelClientNameMiddle.Size = new System.Drawing.Size(80, 16);
      this.LabelClientNameMiddle.TabIndex = 3;
      this.LabelClientNameMiddle.Text = "Middle";
      // 
      // TextClientNameFirst
      // 
      this.TextClientNameFirst.Location = new System.Drawing.Point(88, 28);
      this.TextClientNameFirst.Name = "TextClientNameFirst";
      this.TextClientNameFirst.Size = new System.Drawing.Size(132, 20);
      this.TextClientNameFirst.TabIndex = 2;
      this.TextClientNameFirst.TextChanged += new System.EventHandler(this.TextClientNameFirst_TextChanged);
      // 
      // LabelClientName
      // 
      this.LabelClientName.Location = new System.Drawing.Point(8, 32);
      this.LabelClientName.Name = "LabelClientName";
      this.LabelClientName.Size = new System.Drawing.Size(80, 16);
      this.LabelClientName.TabIndex = 0;
      this.LabelClientName.Text = "Name";
      // 
      // LabelClientNameFirst
      // 
      this.LabelClientNameFirst.Location = new System.Drawing.Point(88, 8);
      this.LabelClientNameFirst.Name = "LabelClientNameFirst";
      this.LabelClientNameFirst.Size = new System.Drawing.Size(80, 16);
      this.LabelClientNameFirst.TabIndex = 1;
      this.LabelClientNameFirst.Text = "First";
      // 
      // PageDescription
      // 
      this.PageDescription.Controls.Add(this.GroupIllustration);
      this.PageDescription.Controls.Add(this.TextRemoteAge);
      this.PageDescription.Controls.Add(this.TextRemoteSex);
      this.PageDescription.Controls.Add(this.TextRemoteName);
      this.PageDescription.Controls.Add(this.LabelRemoteSex);
      this.PageDescription.Controls.Add(this.LabelRemoteAge);
      this.PageDescription.Controls.Add(this.LabelRemoteName);
      this.PageDescription.Controls.Add(this.LabelRemoteHead);
      this.PageDescription.Location = new System.Drawing.Point(4, 22);
      this.PageDescription.Name = "PageDescription";
      this.PageDescription.Size = new System.Drawing.Size(832, 398);
      this.PageDescription.TabIndex = 2;
      this.PageDescription.Text = "Client";
      this.PageDescription.UseVisualStyleBackColor = true;
      // 
      // GroupIllustration
      // 
      this.GroupIllustration.Controls.Add(this.DropPropState);
      this.GroupIllustration.Controls.Add(this.LabelPropState);
      this.GroupIllustration.Controls.Add(this.TextDescription);
      this.GroupIllustration.Controls.Add(this.LabelDescription);
      this.GroupIllustration.Location = new System.Drawing.Point(8, 128);
      this.GroupIllustration.Name = "GroupIllustration";
      this.GroupIllustration.Size = new System.Drawing.Size(344, 72);
      this.GroupIllustration.TabIndex = 7;
      this.GroupIllustration.TabStop = false;
      this.GroupIllustration.Text = "Illustration";
      // 
      // DropPropState
      // 
      this.DropPropState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropPropState.FormattingEnabled = true;
      this.DropPropState.Location = new System.Drawing.Point(88, 20);
      this.DropPropState.Name = "DropPropState";
      this.DropPropState.Size = new System.Drawing.Size(40, 21);
      this.DropPropState.TabIndex = 1;
      this.DropPropState.SelectedIndexChanged += new System.EventHandler(this.DropPropState_SelectedIndexChanged);
      // 
      // LabelPropState
      // 
      this.LabelPropState.Location = new System.Drawing.Point(8, 24);
      this.LabelPropState.Name = "LabelPropState";
      this.LabelPropState.Size = new System.Drawing.Size(80, 16);
      this.LabelPropState.TabIndex = 0;
      this.LabelPropState.Text = "State";
      // 
      // TextDescription
      // 
      this.TextDescription.Location = new System.Drawing.Point(88, 44);
      this.TextDescription.MaxLength = 40;
      this.TextDescription.Name = "TextDescription";
      this.TextDescription.Size = new System.Drawing.Size(248, 20);
      this.TextDescription.TabIndex = 3;
      this.TextDescription.TextChanged += new System.EventHandler(this.TextDescription_TextChanged);
      // 
      // LabelDescription
      // 
      this.LabelDescription.Location = new System.Drawing.Point(8, 48);
      this.LabelDescription.Name = "LabelDescription";
      this.LabelDescription.Size = new System.Drawing.Size(80, 16);
      this.LabelDescription.TabIndex = 2;
      this.LabelDescription.Text = "Purpose";
      // 
      // TextRemoteAge
      // 
      this.TextRemoteAge.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextRemoteAge.Location = new System.Drawing.Point(96, 88);
      this.TextRemoteAge.Name = "TextRemoteAge";
      this.TextRemoteAge.Size = new System.Drawing.Size(40, 20);
      this.TextRemoteAge.TabIndex = 6;
      // 
      // TextRemoteSex
      // 
      this.TextRemoteSex.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextRemoteSex.Location = new System.Drawing.Point(96, 64);
      this.TextRemoteSex.Name = "TextRemoteSex";
      this.TextRemoteSex.Size = new System.Drawing.Size(68, 20);
      this.TextRemoteSex.TabIndex = 4;
      // 
      // TextRemoteName
      // 
      this.TextRemoteName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextRemoteName.Location = new System.Drawing.Point(96, 40);
      this.TextRemoteName.Name = "TextRemoteName";
      this.TextRemoteName.Size = new System.Drawing.Size(248, 20);
      this.TextRemoteName.TabIndex = 2;
      // 
      // LabelRemoteSex
      // 
      this.LabelRemoteSex.Location = new System.Drawing.Point(16, 68);
      this.LabelRemoteSex.Name = "LabelRemoteSex";
      this.LabelRemoteSex.Size = new System.Drawing.Size(80, 16);
      this.LabelRemoteSex.TabIndex = 3;
      this.LabelRemoteSex.Text = "Sex";
      // 
      // LabelRemoteAge
      // 
      this.LabelRemoteAge.Location = new System.Drawing.Point(16, 92);
      this.LabelRemoteAge.Name = "LabelRemoteAge";
      this.LabelRemoteAge.Size = new System.Drawing.Size(80, 16);
      this.LabelRemoteAge.TabIndex = 5;
      this.LabelRemoteAge.Text = "Age";
      // 
      // LabelRemoteName
      // 
      this.LabelRemoteName.Location = new System.Drawing.Point(16, 44);
      this.LabelRemoteName.Name = "LabelRemoteName";
      this.LabelRemoteName.Size = new System.Drawing.Size(80, 16);
      this.LabelRemoteName.TabIndex = 1;
      this.LabelRemoteName.Text = "Name";
      // 
      // LabelRemoteHead
      // 
      this.LabelRemoteHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelRemoteHead.Location = new System.Drawing.Point(8, 8);
      this.LabelRemoteHead.Name = "LabelRemoteHead";
      this.LabelRemoteHead.Size = new System.Drawing.Size(352, 24);
      this.LabelRemoteHead.TabIndex = 0;
      this.LabelRemoteHead.Text = "Personal Information";
      // 
      // PageProduct
      // 
      this.PageProduct.Controls.Add(this.GridProduct);
      this.PageProduct.Controls.Add(this.LabelProductHead);
      this.PageProduct.Controls.Add(this.DropProduct);
      this.PageProduct.Controls.Add(this.LabelProduct);
      this.PageProduct.Location = new System.Drawing.Point(4, 22);
      this.PageProduct.Name = "PageProduct";
      this.PageProduct.Size = new System.Drawing.Size(832, 398);
      this.PageProduct.TabIndex = 3;
      this.PageProduct.Text = "Product";
      this.PageProduct.UseVisualStyleBackColor = true;
      // 
      // GridProduct
      // 
      this.GridProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
      this.GridProduct.AutoSelect = Library.LedgerAutoSelect.None;
      this.GridProduct.BackColor = System.Drawing.SystemColors.Control;
      this.GridProduct.CanScrollH = false;
      this.GridProduct.CanScrollV = true;
      this.GridProduct.CellAlignX = (int)Library.LedgerAlignX.Left;
      this.GridProduct.CellAlignY = Library.LedgerAlignY.Top;
      this.GridProduct.Effects = false;
      this.GridProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.GridProduct.FootnoteSize = 0;
      this.GridProduct.GridLines = Library.LedgerGridLines.None;
      this.GridProduct.HeadingSize = 0;
      this.GridProduct.HotTracking = false;
      this.GridProduct.Location = new System.Drawing.Point(8, 76);
      this.GridProduct.Name = "GridProduct";
      this.GridProduct.SelectedX = -1;
      this.GridProduct.SelectedY = -1;
      this.GridProduct.Size = new System.Drawing.Size(464, 316);
      this.GridProduct.TabIndex = 3;
      this.GridProduct.TabStop = false;
      this.GridProduct.TipActive = false;
      this.GridProduct.UseVisualStyleBackColor = true;
      this.GridProduct.FontChanged += new System.EventHandler(this.GridProduct_FontChanged);
      // 
      // LabelProductHead
      // 
      this.LabelProductHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelProductHead.Location = new System.Drawing.Point(8, 44);
      this.LabelProductHead.Name = "LabelProductHead";
      this.LabelProductHead.Size = new System.Drawing.Size(448, 28);
      this.LabelProductHead.TabIndex = 2;
      this.LabelProductHead.Text = "Product Summary";
      this.LabelProductHead.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // DropProduct
      // 
      this.DropProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropProduct.Location = new System.Drawing.Point(88, 8);
      this.DropProduct.Name = "DropProduct";
      this.DropProduct.Size = new System.Drawing.Size(248, 21);
      this.DropProduct.TabIndex = 1;
      this.DropProduct.SelectedIndexChanged += new System.EventHandler(this.DropProduct_SelectedIndexChanged);
      // 
      // LabelProduct
      // 
      this.LabelProduct.Location = new System.Drawing.Point(8, 12);
      this.LabelProduct.Name = "LabelProduct";
      this.LabelProduct.Size = new System.Drawing.Size(80, 16);
      this.LabelProduct.TabIndex = 0;
      this.LabelProduct.Text = "Product";
      // 
      // PageOutlay
      // 
      this.PageOutlay.Controls.Add(this.GroupWithdrawal);
      this.PageOutlay.Controls.Add(this.GroupPremium);
      this.PageOutlay.Controls.Add(this.RadioType1);
      this.PageOutlay.Controls.Add(this.RadioType0);
      this.PageOutlay.Controls.Add(this.LabelType);
      this.PageOutlay.Location = new System.Drawing.Point(4, 22);
      this.PageOutlay.Name = "PageOutlay";
      this.PageOutlay.Size = new System.Drawing.Size(832, 398);
      this.PageOutlay.TabIndex = 4;
      this.PageOutlay.Text = "Outlay";
      this.PageOutlay.UseVisualStyleBackColor = true;
      // 
      // GroupWithdrawal
      // 
      this.GroupWithdrawal.Controls.Add(this.PushFindWith);
      this.GroupWithdrawal.Controls.Add(this.PushViewWith);
      this.GroupWithdrawal.Controls.Add(this.DropWithMode);
      this.GroupWithdrawal.Controls.Add(this.TextWithAmount);
      this.GroupWithdrawal.Controls.Add(this.DropWithType);
      this.GroupWithdrawal.Location = new System.Drawing.Point(8, 200);
      this.GroupWithdrawal.Name = "GroupWithdrawal";
      this.GroupWithdrawal.Size = new System.Drawing.Size(480, 52);
      this.GroupWithdrawal.TabIndex = 4;
      this.GroupWithdrawal.TabStop = false;
      this.GroupWithdrawal.Text = "Withdrawal";
      // 
      // PushFindWith
      // 
      this.PushFindWith.Location = new System.Drawing.Point(400, 20);
      this.PushFindWith.Name = "PushFindWith";
      this.PushFindWith.Size = new System.Drawing.Size(75, 23);
      this.PushFindWith.TabIndex = 4;
      this.PushFindWith.Text = "Find";
      this.PushFindWith.UseVisualStyleBackColor = true;
      this.PushFindWith.Click += new System.EventHandler(this.PushFindWith_Click);
      // 
      // PushViewWith
      // 
      this.PushViewWith.Location = new System.Drawing.Point(324, 20);
      this.PushViewWith.Name = "PushViewWith";
      this.PushViewWith.Size = new System.Drawing.Size(75, 23);
      this.PushViewWith.TabIndex = 3;
      this.PushViewWith.Text = "View";
      this.PushViewWith.UseVisualStyleBackColor = true;
      this.PushViewWith.Click += new System.EventHandler(this.PushViewWith_Click);
      // 
      // DropWithMode
      // 
      this.DropWithMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropWithMode.FormattingEnabled = true;
      this.DropWithMode.Location = new System.Drawing.Point(188, 20);
      this.DropWithMode.Name = "DropWithMode";
      this.DropWithMode.Size = new System.Drawing.Size(124, 21);
      this.DropWithMode.TabIndex = 2;
      this.DropWithMode.SelectedIndexChanged += new System.EventHandler(this.DropWithMode_SelectedIndexChanged);
      // 
      // TextWithAmount
      // 
      this.TextWithAmount.Location = new System.Drawing.Point(88, 20);
      this.TextWithAmount.Name = "TextWithAmount";
      this.TextWithAmount.Size = new System.Drawing.Size(96, 20);
      this.TextWithAmount.TabIndex = 1;
      this.TextWithAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextWithAmount.TextChanged += new System.EventHandler(this.TextWithAmount_TextChanged);
      this.TextWithAmount.Leave += new System.EventHandler(this.TextWithAmount_Leave);
      // 
      // DropWithType
      // 
      this.DropWithType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropWithType.Location = new System.Drawing.Point(8, 20);
      this.DropWithType.Name = "DropWithType";
      this.DropWithType.Size = new System.Drawing.Size(76, 21);
      this.DropWithType.TabIndex = 0;
      this.DropWithType.SelectedIndexChanged += new System.EventHandler(this.DropWithType_SelectedIndexChanged);
      // 
      // GroupPremium
      // 
      this.GroupPremium.Controls.Add(this.PanelPrem5);
      this.GroupPremium.Controls.Add(this.PanelPrem4);
      this.GroupPremium.Controls.Add(this.PanelPrem3);
      this.GroupPremium.Controls.Add(this.PanelPrem2);
      this.GroupPremium.Controls.Add(this.PanelPrem1);
      this.GroupPremium.Controls.Add(this.PushFindPrem);
      this.GroupPremium.Location = new System.Drawing.Point(8, 48);
      this.GroupPremium.Name = "GroupPremium";
      this.GroupPremium.Size = new System.Drawing.Size(480, 144);
      this.GroupPremium.TabIndex = 3;
      this.GroupPremium.TabStop = false;
      this.GroupPremium.Text = "Premium";
      // 
      // PanelPrem5
      // 
      this.PanelPrem5.Controls.Add(this.TextPrem5);
      this.PanelPrem5.Controls.Add(this.LabelPrem5);
      this.PanelPrem5.Location = new System.Drawing.Point(4, 116);
      this.PanelPrem5.Name = "PanelPrem5";
      this.PanelPrem5.Size = new System.Drawing.Size(184, 24);
      this.PanelPrem5.TabIndex = 4;
      // 
      // TextPrem5
      // 
      this.TextPrem5.Location = new System.Drawing.Point(84, 0);
      this.TextPrem5.Name = "TextPrem5";
      this.TextPrem5.Size = new System.Drawing.Size(96, 20);
      this.TextPrem5.TabIndex = 1;
      this.TextPrem5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextPrem5.TextChanged += new System.EventHandler(this.TextPrem5_TextChanged);
      this.TextPrem5.Leave += new System.EventHandler(this.TextPrem5_Leave);
      // 
      // LabelPrem5
      // 
      this.LabelPrem5.Location = new System.Drawing.Point(4, 4);
      this.LabelPrem5.Name = "LabelPrem5";
      this.LabelPrem5.Size = new System.Drawing.Size(80, 16);
      this.LabelPrem5.TabIndex = 0;
      this.LabelPrem5.Text = "5th Year";
      // 
      // PanelPrem4
      // 
      this.PanelPrem4.Controls.Add(this.TextPrem4);
      this.PanelPrem4.Controls.Add(this.LabelPrem4);
      this.PanelPrem4.Location = new System.Drawing.Point(4, 92);
      this.PanelPrem4.Name = "PanelPrem4";
      this.PanelPrem4.Size = new System.Drawing.Size(184, 24);
      this.PanelPrem4.TabIndex = 3;
      // 
      // TextPrem4
      // 
      this.TextPrem4.Location = new System.Drawing.Point(84, 0);
      this.TextPrem4.Name = "TextPrem4";
      this.TextPrem4.Size = new System.Drawing.Size(96, 20);
      this.TextPrem4.TabIndex = 1;
      this.TextPrem4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextPrem4.TextChanged += new System.EventHandler(this.TextPrem4_TextChanged);
      this.TextPrem4.Leave += new System.EventHandler(this.TextPrem4_Leave);
      // 
      // LabelPrem4
      // 
      this.LabelPrem4.Location = new System.Drawing.Point(4, 4);
      this.LabelPrem4.Name = "LabelPrem4";
      this.LabelPrem4.Size = new System.Drawing.Size(80, 16);
      this.LabelPrem4.TabIndex = 0;
      this.LabelPrem4.Text = "4th Year";
      // 
      // PanelPrem3
      // 
      this.PanelPrem3.Controls.Add(this.TextPrem3);
      this.PanelPrem3.Controls.Add(this.LabelPrem3);
      this.PanelPrem3.Location = new System.Drawing.Point(4, 68);
      this.PanelPrem3.Name = "PanelPrem3";
      this.PanelPrem3.Size = new System.Drawing.Size(184, 24);
      this.PanelPrem3.TabIndex = 2;
      // 
      // TextPrem3
      // 
      this.TextPrem3.Location = new System.Drawing.Point(84, 0);
      this.TextPrem3.Name = "TextPrem3";
      this.TextPrem3.Size = new System.Drawing.Size(96, 20);
      this.TextPrem3.TabIndex = 1;
      this.TextPrem3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextPrem3.TextChanged += new System.EventHandler(this.TextPrem3_TextChanged);
      this.TextPrem3.Leave += new System.EventHandler(this.TextPrem3_Leave);
      // 
      // LabelPrem3
      // 
      this.LabelPrem3.Location = new System.Drawing.Point(4, 4);
      this.LabelPrem3.Name = "LabelPrem3";
      this.LabelPrem3.Size = new System.Drawing.Size(80, 16);
      this.LabelPrem3.TabIndex = 0;
      this.LabelPrem3.Text = "3rd Year";
      // 
      // PanelPrem2
      // 
      this.PanelPrem2.Controls.Add(this.TextPrem2);
      this.PanelPrem2.Controls.Add(this.LabelPrem2);
      this.PanelPrem2.Location = new System.Drawing.Point(4, 44);
      this.PanelPrem2.Name = "PanelPrem2";
      this.PanelPrem2.Size = new System.Drawing.Size(184, 24);
      this.PanelPrem2.TabIndex = 1;
      // 
      // TextPrem2
      // 
      this.TextPrem2.Location = new System.Drawing.Point(84, 0);
      this.TextPrem2.Name = "TextPrem2";
      this.TextPrem2.Size = new System.Drawing.Size(96, 20);
      this.TextPrem2.TabIndex = 1;
      this.TextPrem2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextPrem2.TextChanged += new System.EventHandler(this.TextPrem2_TextChanged);
      this.TextPrem2.Leave += new System.EventHandler(this.TextPrem2_Leave);
      // 
      // LabelPrem2
      // 
      this.LabelPrem2.Location = new System.Drawing.Point(4, 4);
      this.LabelPrem2.Name = "LabelPrem2";
      this.LabelPrem2.Size = new System.Drawing.Size(80, 16);
      this.LabelPrem2.TabIndex = 0;
      this.LabelPrem2.Text = "2nd Year";
      // 
      // PanelPrem1
      // 
      this.PanelPrem1.Controls.Add(this.TextPrem1);
      this.PanelPrem1.Controls.Add(this.LabelPrem1);
      this.PanelPrem1.Location = new System.Drawing.Point(4, 20);
      this.PanelPrem1.Name = "PanelPrem1";
      this.PanelPrem1.Size = new System.Drawing.Size(184, 24);
      this.PanelPrem1.TabIndex = 0;
      // 
      // TextPrem1
      // 
      this.TextPrem1.Location = new System.Drawing.Point(84, 0);
      this.TextPrem1.Name = "TextPrem1";
      this.TextPrem1.Size = new System.Drawing.Size(96, 20);
      this.TextPrem1.TabIndex = 1;
      this.TextPrem1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextPrem1.TextChanged += new System.EventHandler(this.TextPrem1_TextChanged);
      this.TextPrem1.Leave += new System.EventHandler(this.TextPrem1_Leave);
      // 
      // LabelPrem1
      // 
      this.LabelPrem1.Location = new System.Drawing.Point(4, 4);
      this.LabelPrem1.Name = "LabelPrem1";
      this.LabelPrem1.Size = new System.Drawing.Size(80, 16);
      this.LabelPrem1.TabIndex = 0;
      this.LabelPrem1.Text = "1st Year";
      // 
      // PushFindPrem
      // 
      this.PushFindPrem.Location = new System.Drawing.Point(400, 16);
      this.PushFindPrem.Name = "PushFindPrem";
      this.PushFindPrem.Size = new System.Drawing.Size(75, 23);
      this.PushFindPrem.TabIndex = 5;
      this.PushFindPrem.Text = "Find";
      this.PushFindPrem.UseVisualStyleBackColor = true;
      this.PushFindPrem.Click += new System.EventHandler(this.PushFindPrem_Click);
      // 
      // RadioType1
      // 
      this.RadioType1.Location = new System.Drawing.Point(96, 24);
      this.RadioType1.Name = "RadioType1";
      this.RadioType1.Size = new System.Drawing.Size(112, 16);
      this.RadioType1.TabIndex = 2;
      this.RadioType1.TabStop = true;
      this.RadioType1.Text = "Qualified";
      this.RadioType1.UseVisualStyleBackColor = true;
      this.RadioType1.CheckedChanged += new System.EventHandler(this.RadioType1_CheckedChanged);
      // 
      // RadioType0
      // 
      this.RadioType0.Location = new System.Drawing.Point(96, 8);
      this.RadioType0.Name = "RadioType0";
      this.RadioType0.Size = new System.Drawing.Size(112, 16);
      this.RadioType0.TabIndex = 1;
      this.RadioType0.TabStop = true;
      this.RadioType0.Text = "Non-Qualified";
      this.RadioType0.UseVisualStyleBackColor = true;
      this.RadioType0.CheckedChanged += new System.EventHandler(this.RadioType0_CheckedChanged);
      // 
      // LabelType
      // 
      this.LabelType.Location = new System.Drawing.Point(16, 16);
      this.LabelType.Name = "LabelType";
      this.LabelType.Size = new System.Drawing.Size(80, 16);
      this.LabelType.TabIndex = 0;
      this.LabelType.Text = "Policy Type";
      // 
      // PageIncome
      // 
      this.PageIncome.Controls.Add(this.PanelAnn);
      this.PageIncome.Controls.Add(this.PanelRider);
      this.PageIncome.Controls.Add(this.RadioIncAnn);
      this.PageIncome.Controls.Add(this.RadioIncRider);
      this.PageIncome.Controls.Add(this.RadioIncNone);
      this.PageIncome.Location = new System.Drawing.Point(4, 22);
      this.PageIncome.Name = "PageIncome";
      this.PageIncome.Size = new System.Drawing.Size(832, 398);
      this.PageIncome.TabIndex = 5;
      this.PageIncome.Text = "Income";
      this.PageIncome.UseVisualStyleBackColor = true;
      // 
      // PanelAnn
      // 
      this.PanelAnn.Controls.Add(this.GroupAnnOption);
      this.PanelAnn.Controls.Add(this.GroupAnnAge);
      this.PanelAnn.Location = new System.Drawing.Point(120, 152);
      this.PanelAnn.Name = "PanelAnn";
      this.PanelAnn.Size = new System.Drawing.Size(684, 212);
      this.PanelAnn.TabIndex = 4;
      // 
      // GroupAnnOption
      // 
      this.GroupAnnOption.Controls.Add(this.GroupAnnPeriod);
      this.GroupAnnOption.Controls.Add(this.GroupAnnJoint);
      this.GroupAnnOption.Controls.Add(this.CheckAnnOpt8);
      this.GroupAnnOption.Controls.Add(this.CheckAnnOpt7);
      this.GroupAnnOption.Controls.Add(this.CheckAnnOpt6);
      this.GroupAnnOption.Controls.Add(this.CheckAnnOpt5);
      this.GroupAnnOption.Controls.Add(this.CheckAnnOpt4);
      this.GroupAnnOption.Controls.Add(this.CheckAnnOpt3);
      this.GroupAnnOption.Controls.Add(this.CheckAnnOpt2);
      this.GroupAnnOption.Controls.Add(this.CheckAnnOpt1);
      this.GroupAnnOption.Controls.Add(this.CheckAnnOpt0);
      this.GroupAnnOption.Location = new System.Drawing.Point(120, 4);
      this.GroupAnnOption.Name = "GroupAnnOption";
      this.GroupAnnOption.Size = new System.Drawing.Size(560, 204);
      this.GroupAnnOption.TabIndex = 1;
      this.GroupAnnOption.TabStop = false;
      this.GroupAnnOption.Text = "Settlement Options";
      // 
      // GroupAnnPeriod
      // 
      this.GroupAnnPeriod.Controls.Add(this.DropAnnPeriod);
      this.GroupAnnPeriod.Controls.Add(this.LabelAnnPeriod);
      this.GroupAnnPeriod.Location = new System.Drawing.Point(248, 16);
      this.GroupAnnPeriod.Name = "GroupAnnPeriod";
      this.GroupAnnPeriod.Size = new System.Drawing.Size(108, 48);
      this.GroupAnnPeriod.TabIndex = 9;
      this.GroupAnnPeriod.TabStop = false;
      this.GroupAnnPeriod.Text = "Fixed Period";
      // 
      // DropAnnPeriod
      // 
      this.DropAnnPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropAnnPeriod.FormattingEnabled = true;
      this.DropAnnPeriod.Location = new System.Drawing.Point(56, 20);
      this.DropAnnPeriod.Name = "DropAnnPeriod";
      this.DropAnnPeriod.Size = new System.Drawing.Size(44, 21);
      this.DropAnnPeriod.TabIndex = 1;
      this.DropAnnPeriod.SelectedIndexChanged += new System.EventHandler(this.DropAnnPeriod_SelectedIndexChanged);
      // 
      // LabelAnnPeriod
      // 
      this.LabelAnnPeriod.Location = new System.Drawing.Point(4, 24);
      this.LabelAnnPeriod.Name = "LabelAnnPeriod";
      this.LabelAnnPeriod.Size = new System.Drawing.Size(48, 16);
      this.LabelAnnPeriod.TabIndex = 0;
      this.LabelAnnPeriod.Text = "Years";
      // 
      // GroupAnnJoint
      // 
      this.GroupAnnJoint.Controls.Add(this.LabelJointAnnAge);
      this.GroupAnnJoint.Controls.Add(this.CheckJointSpouse);
      this.GroupAnnJoint.Controls.Add(this.RadioJointSexFemale);
      this.GroupAnnJoint.Controls.Add(this.RadioJointSexMale);
      this.GroupAnnJoint.Controls.Add(this.LabelJointSex);
      this.GroupAnnJoint.Controls.Add(this.TextJointAge);
      this.GroupAnnJoint.Controls.Add(this.LabelJointAge);
      this.GroupAnnJoint.Controls.Add(this.DateJointDOB);
      this.GroupAnnJoint.Controls.Add(this.CheckJointDOB);
      this.GroupAnnJoint.Controls.Add(this.LabelJointDOB);
      this.GroupAnnJoint.Location = new System.Drawing.Point(248, 84);
      this.GroupAnnJoint.Name = "GroupAnnJoint";
      this.GroupAnnJoint.Size = new System.Drawing.Size(304, 112);
      this.GroupAnnJoint.TabIndex = 10;
      this.GroupAnnJoint.TabStop = false;
      this.GroupAnnJoint.Text = "Joint Annuitant";
      // 
      // LabelJointAnnAge
      // 
      this.LabelJointAnnAge.Location = new System.Drawing.Point(192, 44);
      this.LabelJointAnnAge.Name = "LabelJointAnnAge";
      this.LabelJointAnnAge.Size = new System.Drawing.Size(112, 16);
      this.LabelJointAnnAge.TabIndex = 5;
      // 
      // CheckJointSpouse
      // 
      this.CheckJointSpouse.Location = new System.Drawing.Point(8, 88);
      this.CheckJointSpouse.Name = "CheckJointSpouse";
      this.CheckJointSpouse.Size = new System.Drawing.Size(128, 20);
      this.CheckJointSpouse.TabIndex = 9;
      this.CheckJointSpouse.Text = "Joint is Spouse";
      this.CheckJointSpouse.UseVisualStyleBackColor = true;
      this.CheckJointSpouse.CheckedChanged += new System.EventHandler(this.CheckJointSpouse_CheckedChanged);
      // 
      // RadioJointSexFemale
      // 
      this.RadioJointSexFemale.Location = new System.Drawing.Point(72, 64);
      this.RadioJointSexFemale.Name = "RadioJointSexFemale";
      this.RadioJointSexFemale.Size = new System.Drawing.Size(80, 20);
      this.RadioJointSexFemale.TabIndex = 8;
      this.RadioJointSexFemale.TabStop = true;
      this.RadioJointSexFemale.Text = "Female";
      this.RadioJointSexFemale.UseVisualStyleBackColor = true;
      this.RadioJointSexFemale.CheckedChanged += new System.EventHandler(this.RadioJointSexFemale_CheckedChanged);
      // 
      // RadioJointSexMale
      // 
      this.RadioJointSexMale.Location = new System.Drawing.Point(72, 44);
      this.RadioJointSexMale.Name = "RadioJointSexMale";
      this.RadioJointSexMale.Size = new System.Drawing.Size(80, 20);
      this.RadioJointSexMale.TabIndex = 7;
      this.RadioJointSexMale.TabStop = true;
      this.RadioJointSexMale.Text = "Male";
      this.RadioJointSexMale.UseVisualStyleBackColor = true;
      this.RadioJointSexMale.CheckedChanged += new System.EventHandler(this.RadioJointSexMale_CheckedChanged);
      // 
      // LabelJointSex
      // 
      this.LabelJointSex.Location = new System.Drawing.Point(8, 56);
      this.LabelJointSex.Name = "LabelJointSex";
      this.LabelJointSex.Size = new System.Drawing.Size(64, 16);
      this.LabelJointSex.TabIndex = 6;
      this.LabelJointSex.Text = "Sex";
      // 
      // TextJointAge
      // 
      this.TextJointAge.Location = new System.Drawing.Point(256, 20);
      this.TextJointAge.Name = "TextJointAge";
      this.TextJointAge.Size = new System.Drawing.Size(40, 20);
      this.TextJointAge.TabIndex = 4;
      this.TextJointAge.TextChanged += new System.EventHandler(this.TextJointAge_TextChanged);
      this.TextJointAge.Leave += new System.EventHandler(this.TextJointAge_Leave);
      // 
      // LabelJointAge
      // 
      this.LabelJointAge.Location = new System.Drawing.Point(192, 24);
      this.LabelJointAge.Name = "LabelJointAge";
      this.LabelJointAge.Size = new System.Drawing.Size(64, 16);
      this.LabelJointAge.TabIndex = 3;
      this.LabelJointAge.Text = "Age";
      // 
      // DateJointDOB
      // 
      this.DateJointDOB.AllowNull = false;
      this.DateJointDOB.CustomPattern = "";
      this.DateJointDOB.Location = new System.Drawing.Point(92, 20);
      this.DateJointDOB.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.DateJointDOB.MinDate = new System.DateTime(((long)(0)));
      this.DateJointDOB.Mute = false;
      this.DateJointDOB.Name = "DateJointDOB";
      this.DateJointDOB.NullValue = false;
      this.DateJointDOB.Size = new System.Drawing.Size(96, 21);
      this.DateJointDOB.Style = Library.CtrlDateStyle.Long;
      this.DateJointDOB.TabIndex = 2;
      this.DateJointDOB.Value = new System.DateTime(2012, 10, 29, 0, 0, 0, 0);
      this.DateJointDOB.ValueChanged += new System.EventHandler(this.DateJointDOB_ValueChanged);
      this.DateJointDOB.Leave += new System.EventHandler(this.DateJointDOB_Leave);
      // 
      // CheckJointDOB
      // 
      this.CheckJointDOB.Location = new System.Drawing.Point(72, 24);
      this.CheckJointDOB.Name = "CheckJointDOB";
      this.CheckJointDOB.Size = new System.Drawing.Size(16, 16);
      this.CheckJointDOB.TabIndex = 1;
      this.CheckJointDOB.UseVisualStyleBackColor = true;
      this.CheckJointDOB.CheckedChanged += new System.EventHandler(this.CheckJointDOB_CheckedChanged);
      // 
      // LabelJointDOB
      // 
      this.LabelJointDOB.Location = new System.Drawing.Point(8, 24);
      this.LabelJointDOB.Name = "LabelJointDOB";
      this.LabelJointDOB.Size = new System.Drawing.Size(64, 16);
      this.LabelJointDOB.TabIndex = 0;
      this.LabelJointDOB.Text = "Birthdate";
      // 
      // CheckAnnOpt8
      // 
      this.CheckAnnOpt8.Location = new System.Drawing.Point(8, 180);
      this.CheckAnnOpt8.Name = "CheckAnnOpt8";
      this.CheckAnnOpt8.Size = new System.Drawing.Size(240, 20);
      this.CheckAnnOpt8.TabIndex = 8;
      this.CheckAnnOpt8.Tag = "Joint100";
      this.CheckAnnOpt8.Text = "Joint && Survivor 100%";
      this.CheckAnnOpt8.UseVisualStyleBackColor = true;
      this.CheckAnnOpt8.CheckedChanged += new System.EventHandler(this.CheckAnnOpt8_CheckedChanged);
      // 
      // CheckAnnOpt7
      // 
      this.CheckAnnOpt7.Location = new System.Drawing.Point(8, 160);
      this.CheckAnnOpt7.Name = "CheckAnnOpt7";
      this.CheckAnnOpt7.Size = new System.Drawing.Size(240, 20);
      this.CheckAnnOpt7.TabIndex = 7;
      this.CheckAnnOpt7.Tag = "Joint50";
      this.CheckAnnOpt7.Text = "Joint && Survivor 50%";
      this.CheckAnnOpt7.UseVisualStyleBackColor = true;
      this.CheckAnnOpt7.CheckedChanged += new System.EventHandler(this.CheckAnnOpt7_CheckedChanged);
      // 
      // CheckAnnOpt6
      // 
      this.CheckAnnOpt6.Location = new System.Drawing.Point(8, 140);
      this.CheckAnnOpt6.Name = "CheckAnnOpt6";
      this.CheckAnnOpt6.Size = new System.Drawing.Size(240, 20);
      this.CheckAnnOpt6.TabIndex = 6;
      this.CheckAnnOpt6.Tag = "LifeWith20";
      this.CheckAnnOpt6.Text = "Life With 20 Years Certain";
      this.CheckAnnOpt6.UseVisualStyleBackColor = true;
      this.CheckAnnOpt6.CheckedChanged += new System.EventHandler(this.CheckAnnOpt6_CheckedChanged);
      // 
      // CheckAnnOpt5
      // 
      this.CheckAnnOpt5.Location = new System.Drawing.Point(8, 120);
      this.CheckAnnOpt5.Name = "CheckAnnOpt5";
      this.CheckAnnOpt5.Size = new System.Drawing.Size(240, 20);
      this.CheckAnnOpt5.TabIndex = 5;
      this.CheckAnnOpt5.Tag = "LifeWith15";
      this.CheckAnnOpt5.Text = "Life With 15 Years Certain";
      this.CheckAnnOpt5.UseVisualStyleBackColor = true;
      this.CheckAnnOpt5.CheckedChanged += new System.EventHandler(this.CheckAnnOpt5_CheckedChanged);
      // 
      // CheckAnnOpt4
      // 
      this.CheckAnnOpt4.Location = new System.Drawing.Point(8, 100);
      this.CheckAnnOpt4.Name = "CheckAnnOpt4";
      this.CheckAnnOpt4.Size = new System.Drawing.Size(240, 20);
      this.CheckAnnOpt4.TabIndex = 4;
      this.CheckAnnOpt4.Tag = "LifeWith10";
      this.CheckAnnOpt4.Text = "Life With 10 Years Certain";
      this.CheckAnnOpt4.UseVisualStyleBackColor = true;
      this.CheckAnnOpt4.CheckedChanged += new System.EventHandler(this.CheckAnnOpt4_CheckedChanged);
      // 
      // CheckAnnOpt3
      // 
      this.CheckAnnOpt3.Location = new System.Drawing.Point(8, 80);
      this.CheckAnnOpt3.Name = "CheckAnnOpt3";
      this.CheckAnnOpt3.Size = new System.Drawing.Size(240, 20);
      this.CheckAnnOpt3.TabIndex = 3;
      this.CheckAnnOpt3.Tag = "LifeWith5";
      this.CheckAnnOpt3.Text = "Life With 5 Years Certain";
      this.CheckAnnOpt3.UseVisualStyleBackColor = true;
      this.CheckAnnOpt3.CheckedChanged += new System.EventHandler(this.CheckAnnOpt3_CheckedChanged);
      // 
      // CheckAnnOpt2
      // 
      this.CheckAnnOpt2.Location = new System.Drawing.Point(8, 60);
      this.CheckAnnOpt2.Name = "CheckAnnOpt2";
      this.CheckAnnOpt2.Size = new System.Drawing.Size(240, 20);
      this.CheckAnnOpt2.TabIndex = 2;
      this.CheckAnnOpt2.Tag = "LifeOnly";
      this.CheckAnnOpt2.Text = "Life Only";
      this.CheckAnnOpt2.UseVisualStyleBackColor = true;
      this.CheckAnnOpt2.CheckedChanged += new System.EventHandler(this.CheckAnnOpt2_CheckedChanged);
      // 
      // CheckAnnOpt1
      // 
      this.CheckAnnOpt1.Location = new System.Drawing.Point(8, 40);
      this.CheckAnnOpt1.Name = "CheckAnnOpt1";
      this.CheckAnnOpt1.Size = new System.Drawing.Size(240, 20);
      this.CheckAnnOpt1.TabIndex = 1;
      this.CheckAnnOpt1.Tag = "OptionD";
      this.CheckAnnOpt1.Text = "Fixed Period, No to Exceed Life Expectancy";
      this.CheckAnnOpt1.UseVisualStyleBackColor = true;
      this.CheckAnnOpt1.CheckedChanged += new System.EventHandler(this.CheckAnnOpt1_CheckedChanged);
      // 
      // CheckAnnOpt0
      // 
      this.CheckAnnOpt0.Location = new System.Drawing.Point(8, 20);
      this.CheckAnnOpt0.Name = "CheckAnnOpt0";
      this.CheckAnnOpt0.Size = new System.Drawing.Size(240, 20);
      this.CheckAnnOpt0.TabIndex = 0;
      this.CheckAnnOpt0.Tag = "Period";
      this.CheckAnnOpt0.Text = "Fixed Period";
      this.CheckAnnOpt0.UseVisualStyleBackColor = true;
      this.CheckAnnOpt0.CheckedChanged += new System.EventHandler(this.CheckAnnOpt0_CheckedChanged);
      // 
      // GroupAnnAge
      // 
      this.GroupAnnAge.Controls.Add(this.DropAnnYear);
      this.GroupAnnAge.Controls.Add(this.LabelAnnYear);
      this.GroupAnnAge.Controls.Add(this.DropAnnAge);
      this.GroupAnnAge.Controls.Add(this.LabelAnnAge);
      this.GroupAnnAge.Location = new System.Drawing.Point(0, 4);
      this.GroupAnnAge.Name = "GroupAnnAge";
      this.GroupAnnAge.Size = new System.Drawing.Size(112, 72);
      this.GroupAnnAge.TabIndex = 0;
      this.GroupAnnAge.TabStop = false;
      this.GroupAnnAge.Text = "Settlement Age";
      // 
      // DropAnnYear
      // 
      this.DropAnnYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropAnnYear.FormattingEnabled = true;
      this.DropAnnYear.Location = new System.Drawing.Point(60, 44);
      this.DropAnnYear.Name = "DropAnnYear";
      this.DropAnnYear.Size = new System.Drawing.Size(44, 21);
      this.DropAnnYear.TabIndex = 3;
      this.DropAnnYear.SelectedIndexChanged += new System.EventHandler(this.DropAnnYear_SelectedIndexChanged);
      // 
      // LabelAnnYear
      // 
      this.LabelAnnYear.Location = new System.Drawing.Point(8, 48);
      this.LabelAnnYear.Name = "LabelAnnYear";
      this.LabelAnnYear.Size = new System.Drawing.Size(48, 16);
      this.LabelAnnYear.TabIndex = 2;
      this.LabelAnnYear.Text = "Year";
      // 
      // DropAnnAge
      // 
      this.DropAnnAge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropAnnAge.FormattingEnabled = true;
      this.DropAnnAge.Location = new System.Drawing.Point(60, 20);
      this.DropAnnAge.Name = "DropAnnAge";
      this.DropAnnAge.Size = new System.Drawing.Size(44, 21);
      this.DropAnnAge.TabIndex = 1;
      this.DropAnnAge.SelectedIndexChanged += new System.EventHandler(this.DropAnnAge_SelectedIndexChanged);
      // 
      // LabelAnnAge
      // 
      this.LabelAnnAge.Location = new System.Drawing.Point(8, 24);
      this.LabelAnnAge.Name = "LabelAnnAge";
      this.LabelAnnAge.Size = new System.Drawing.Size(48, 16);
      this.LabelAnnAge.TabIndex = 0;
      this.LabelAnnAge.Text = "Age";
      // 
      // PanelRider
      // 
      this.PanelRider.Controls.Add(this.GroupRiderOption);
      this.PanelRider.Controls.Add(this.GroupRiderAge);
      this.PanelRider.Controls.Add(this.DropRiderItem);
      this.PanelRider.Controls.Add(this.LabelRiderItem);
      this.PanelRider.Location = new System.Drawing.Point(120, 8);
      this.PanelRider.Name = "PanelRider";
      this.PanelRider.Size = new System.Drawing.Size(684, 136);
      this.PanelRider.TabIndex = 3;
      // 
      // GroupRiderOption
      // 
      this.GroupRiderOption.Controls.Add(this.RadioRiderOpt2);
      this.GroupRiderOption.Controls.Add(this.GroupRiderSpouse);
      this.GroupRiderOption.Controls.Add(this.RadioRiderOpt1);
      this.GroupRiderOption.Controls.Add(this.RadioRiderOpt0);
      this.GroupRiderOption.Location = new System.Drawing.Point(120, 36);
      this.GroupRiderOption.Name = "GroupRiderOption";
      this.GroupRiderOption.Size = new System.Drawing.Size(560, 96);
      this.GroupRiderOption.TabIndex = 3;
      this.GroupRiderOption.TabStop = false;
      this.GroupRiderOption.Text = "Payout Option";
      // 
      // RadioRiderOpt2
      // 
      this.RadioRiderOpt2.Location = new System.Drawing.Point(8, 60);
      this.RadioRiderOpt2.Name = "RadioRiderOpt2";
      this.RadioRiderOpt2.Size = new System.Drawing.Size(240, 20);
      this.RadioRiderOpt2.TabIndex = 2;
      this.RadioRiderOpt2.TabStop = true;
      this.RadioRiderOpt2.Tag = "FixedRate";
      this.RadioRiderOpt2.Text = "Fixed Percentage";
      this.RadioRiderOpt2.UseVisualStyleBackColor = true;
      this.RadioRiderOpt2.CheckedChanged += new System.EventHandler(this.RadioRiderOpt2_CheckedChanged);
      // 
      // GroupRiderSpouse
      // 
      this.GroupRiderSpouse.Controls.Add(this.TextSpouseAge);
      this.GroupRiderSpouse.Controls.Add(this.LabelSpouseAge);
      this.GroupRiderSpouse.Controls.Add(this.DateSpouseDOB);
      this.GroupRiderSpouse.Controls.Add(this.CheckSpouseDOB);
      this.GroupRiderSpouse.Controls.Add(this.LabelSpouseDOB);
      this.GroupRiderSpouse.Location = new System.Drawing.Point(248, 20);
      this.GroupRiderSpouse.Name = "GroupRiderSpouse";
      this.GroupRiderSpouse.Size = new System.Drawing.Size(304, 48);
      this.GroupRiderSpouse.TabIndex = 3;
      this.GroupRiderSpouse.TabStop = false;
      this.GroupRiderSpouse.Text = "Spouse";
      // 
      // TextSpouseAge
      // 
      this.TextSpouseAge.Location = new System.Drawing.Point(256, 20);
      this.TextSpouseAge.Name = "TextSpouseAge";
      this.TextSpouseAge.Size = new System.Drawing.Size(40, 20);
      this.TextSpouseAge.TabIndex = 4;
      this.TextSpouseAge.TextChanged += new System.EventHandler(this.TextSpouseAge_TextChanged);
      this.TextSpouseAge.Leave += new System.EventHandler(this.TextSpouseAge_Leave);
      // 
      // LabelSpouseAge
      // 
      this.LabelSpouseAge.Location = new System.Drawing.Point(192, 24);
      this.LabelSpouseAge.Name = "LabelSpouseAge";
      this.LabelSpouseAge.Size = new System.Drawing.Size(64, 16);
      this.LabelSpouseAge.TabIndex = 3;
      this.LabelSpouseAge.Text = "Age";
      // 
      // DateSpouseDOB
      // 
      this.DateSpouseDOB.AllowNull = false;
      this.DateSpouseDOB.CustomPattern = "";
      this.DateSpouseDOB.Location = new System.Drawing.Point(92, 20);
      this.DateSpouseDOB.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.DateSpouseDOB.MinDate = new System.DateTime(((long)(0)));
      this.DateSpouseDOB.Mute = false;
      this.DateSpouseDOB.Name = "DateSpouseDOB";
      this.DateSpouseDOB.NullValue = false;
      this.DateSpouseDOB.Size = new System.Drawing.Size(96, 21);
      this.DateSpouseDOB.Style = Library.CtrlDateStyle.Long;
      this.DateSpouseDOB.TabIndex = 2;
      this.DateSpouseDOB.Value = new System.DateTime(2012, 10, 29, 0, 0, 0, 0);
      this.DateSpouseDOB.ValueChanged += new System.EventHandler(this.DateSpouseDOB_ValueChanged);
      this.DateSpouseDOB.Leave += new System.EventHandler(this.DateSpouseDOB_Leave);
      // 
      // CheckSpouseDOB
      // 
      this.CheckSpouseDOB.Location = new System.Drawing.Point(72, 24);
      this.CheckSpouseDOB.Name = "CheckSpouseDOB";
      this.CheckSpouseDOB.Size = new System.Drawing.Size(16, 16);
      this.CheckSpouseDOB.TabIndex = 1;
      this.CheckSpouseDOB.UseVisualStyleBackColor = true;
      this.CheckSpouseDOB.CheckedChanged += new System.EventHandler(this.CheckSpouseDOB_CheckedChanged);
      // 
      // LabelSpouseDOB
      // 
      this.LabelSpouseDOB.Location = new System.Drawing.Point(8, 24);
      this.LabelSpouseDOB.Name = "LabelSpouseDOB";
      this.LabelSpouseDOB.Size = new System.Drawing.Size(64, 16);
      this.LabelSpouseDOB.TabIndex = 0;
      this.LabelSpouseDOB.Text = "Birthdate";
      // 
      // RadioRiderOpt1
      // 
      this.RadioRiderOpt1.Location = new System.Drawing.Point(8, 40);
      this.RadioRiderOpt1.Name = "RadioRiderOpt1";
      this.RadioRiderOpt1.Size = new System.Drawing.Size(240, 20);
      this.RadioRiderOpt1.TabIndex = 1;
      this.RadioRiderOpt1.TabStop = true;
      this.RadioRiderOpt1.Tag = "LifeOwnerSpouse";
      this.RadioRiderOpt1.Text = "Spousal Lifetime";
      this.RadioRiderOpt1.UseVisualStyleBackColor = true;
      this.RadioRiderOpt1.CheckedChanged += new System.EventHandler(this.RadioRiderOpt1_CheckedChanged);
      // 
      // RadioRiderOpt0
      // 
      this.RadioRiderOpt0.Location = new System.Drawing.Point(8, 20);
      this.RadioRiderOpt0.Name = "RadioRiderOpt0";
      this.RadioRiderOpt0.Size = new System.Drawing.Size(240, 20);
      this.RadioRiderOpt0.TabIndex = 0;
      this.RadioRiderOpt0.TabStop = true;
      this.RadioRiderOpt0.Tag = "LifeOwner";
      this.RadioRiderOpt0.Text = "Lifetime";
      this.RadioRiderOpt0.UseVisualStyleBackColor = true;
      this.RadioRiderOpt0.CheckedChanged += new System.EventHandler(this.RadioRiderOpt0_CheckedChanged);
      // 
      // GroupRiderAge
      // 
      this.GroupRiderAge.Controls.Add(this.DropRiderYear);
      this.GroupRiderAge.Controls.Add(this.LabelRiderYear);
      this.GroupRiderAge.Controls.Add(this.DropRiderAge);
      this.GroupRiderAge.Controls.Add(this.LabelRiderAge);
      this.GroupRiderAge.Controls.Add(this.CheckRiderNow);
      this.GroupRiderAge.Location = new System.Drawing.Point(0, 36);
      this.GroupRiderAge.Name = "GroupRiderAge";
      this.GroupRiderAge.Size = new System.Drawing.Size(112, 96);
      this.GroupRiderAge.TabIndex = 2;
      this.GroupRiderAge.TabStop = false;
      this.GroupRiderAge.Text = "Payout Age";
      // 
      // DropRiderYear
      // 
      this.DropRiderYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropRiderYear.FormattingEnabled = true;
      this.DropRiderYear.Location = new System.Drawing.Point(60, 68);
      this.DropRiderYear.Name = "DropRiderYear";
      this.DropRiderYear.Size = new System.Drawing.Size(44, 21);
      this.DropRiderYear.TabIndex = 4;
      this.DropRiderYear.SelectedIndexChanged += new System.EventHandler(this.DropRiderYear_SelectedIndexChanged);
      // 
      // LabelRiderYear
      // 
      this.LabelRiderYear.Location = new System.Drawing.Point(8, 72);
      this.LabelRiderYear.Name = "LabelRiderYear";
      this.LabelRiderYear.Size = new System.Drawing.Size(48, 16);
      this.LabelRiderYear.TabIndex = 3;
      this.LabelRiderYear.Text = "Year";
      // 
      // DropRiderAge
      // 
      this.DropRiderAge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropRiderAge.FormattingEnabled = true;
      this.DropRiderAge.Location = new System.Drawing.Point(60, 44);
      this.DropRiderAge.Name = "DropRiderAge";
      this.DropRiderAge.Size = new System.Drawing.Size(44, 21);
      this.DropRiderAge.TabIndex = 2;
      this.DropRiderAge.SelectedIndexChanged += new System.EventHandler(this.DropRiderAge_SelectedIndexChanged);
      // 
      // LabelRiderAge
      // 
      this.LabelRiderAge.Location = new System.Drawing.Point(8, 48);
      this.LabelRiderAge.Name = "LabelRiderAge";
      this.LabelRiderAge.Size = new System.Drawing.Size(48, 16);
      this.LabelRiderAge.TabIndex = 1;
      this.LabelRiderAge.Text = "Age";
      // 
      // CheckRiderNow
      // 
      this.CheckRiderNow.Location = new System.Drawing.Point(8, 20);
      this.CheckRiderNow.Name = "CheckRiderNow";
      this.CheckRiderNow.Size = new System.Drawing.Size(88, 20);
      this.CheckRiderNow.TabIndex = 0;
      this.CheckRiderNow.Text = "Immediate";
      this.CheckRiderNow.UseVisualStyleBackColor = true;
      this.CheckRiderNow.CheckedChanged += new System.EventHandler(this.CheckRiderNow_CheckedChanged);
      // 
      // DropRiderItem
      // 
      this.DropRiderItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropRiderItem.Location = new System.Drawing.Point(208, 4);
      this.DropRiderItem.Name = "DropRiderItem";
      this.DropRiderItem.Size = new System.Drawing.Size(248, 21);
      this.DropRiderItem.TabIndex = 1;
      this.DropRiderItem.SelectedIndexChanged += new System.EventHandler(this.DropRiderItem_SelectedIndexChanged);
      // 
      // LabelRiderItem
      // 
      this.LabelRiderItem.Location = new System.Drawing.Point(128, 8);
      this.LabelRiderItem.Name = "LabelRiderItem";
      this.LabelRiderItem.Size = new System.Drawing.Size(80, 16);
      this.LabelRiderItem.TabIndex = 0;
      this.LabelRiderItem.Text = "Product";
      // 
      // RadioIncAnn
      // 
      this.RadioIncAnn.Location = new System.Drawing.Point(8, 48);
      this.RadioIncAnn.Name = "RadioIncAnn";
      this.RadioIncAnn.Size = new System.Drawing.Size(112, 20);
      this.RadioIncAnn.TabIndex = 2;
      this.RadioIncAnn.TabStop = true;
      this.RadioIncAnn.Text = "Annuitization";
      this.RadioIncAnn.UseVisualStyleBackColor = true;
      this.RadioIncAnn.CheckedChanged += new System.EventHandler(this.RadioIncAnn_CheckedChanged);
      // 
      // RadioIncRider
      // 
      this.RadioIncRider.Location = new System.Drawing.Point(8, 28);
      this.RadioIncRider.Name = "RadioIncRider";
      this.RadioIncRider.Size = new System.Drawing.Size(112, 20);
      this.RadioIncRider.TabIndex = 1;
      this.RadioIncRider.TabStop = true;
      this.RadioIncRider.Text = "Income Rider";
      this.RadioIncRider.UseVisualStyleBackColor = true;
      this.RadioIncRider.CheckedChanged += new System.EventHandler(this.RadioIncRider_CheckedChanged);
      // 
      // RadioIncNone
      // 
      this.RadioIncNone.Location = new System.Drawing.Point(8, 8);
      this.RadioIncNone.Name = "RadioIncNone";
      this.RadioIncNone.Size = new System.Drawing.Size(112, 20);
      this.RadioIncNone.TabIndex = 0;
      this.RadioIncNone.TabStop = true;
      this.RadioIncNone.Text = "None";
      this.RadioIncNone.UseVisualStyleBackColor = true;
      this.RadioIncNone.CheckedChanged += new System.EventHandler(this.RadioIncNone_CheckedChanged);
      // 
      // PageSummary
      // 
      this.PageSummary.Controls.Add(this.GridSummary);
      this.PageSummary.Controls.Add(this.LabelSummaryHead);
      this.PageSummary.Location = new System.Drawing.Point(4, 22);
      this.PageSummary.Name = "PageSummary";
      this.PageSummary.Size = new System.Drawing.Size(832, 398);
      this.PageSummary.TabIndex = 6;
      this.PageSummary.Text = "Summary";
      this.PageSummary.UseVisualStyleBackColor = true;
      // 
      // GridSummary
      // 
      this.GridSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.GridSummary.AutoSelect = Library.LedgerAutoSelect.None;
      this.GridSummary.BackColor = System.Drawing.SystemColors.Control;
      this.GridSummary.CanScrollH = false;
      this.GridSummary.CanScrollV = true;
      this.GridSummary.CellAlignX = (int)Library.LedgerAlignX.Left;
      this.GridSummary.CellAlignY = Library.LedgerAlignY.Top;
      this.GridSummary.Effects = false;
      this.GridSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.GridSummary.FootnoteSize = 0;
      this.GridSummary.GridLines = Library.LedgerGridLines.None;
      this.GridSummary.HeadingSize = 0;
      this.GridSummary.HotTracking = false;
      this.GridSummary.Location = new System.Drawing.Point(4, 36);
      this.GridSummary.Name = "GridSummary";
      this.GridSummary.SelectedX = -1;
      this.GridSummary.SelectedY = -1;
      this.GridSummary.Size = new System.Drawing.Size(824, 360);
      this.GridSummary.TabIndex = 1;
      this.GridSummary.TabStop = false;
      this.GridSummary.TipActive = false;
      this.GridSummary.UseVisualStyleBackColor = true;
      this.GridSummary.FontChanged += new System.EventHandler(this.GridSummary_FontChanged);
      // 
      // LabelSummaryHead
      // 
      this.LabelSummaryHead.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelSummaryHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelSummaryHead.Location = new System.Drawing.Point(4, 4);
      this.LabelSummaryHead.Name = "LabelSummaryHead";
      this.LabelSummaryHead.Size = new System.Drawing.Size(808, 28);
      this.LabelSummaryHead.TabIndex = 0;
      this.LabelSummaryHead.Text = "Values";
      this.LabelSummaryHead.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // PageGraph
      // 
      this.PageGraph.Controls.Add(this.PreviewGraph);
      this.PageGraph.Controls.Add(this.GroupGraph);
      this.PageGraph.Controls.Add(this.LabelGraphText);
      this.PageGraph.Location = new System.Drawing.Point(4, 22);
      this.PageGraph.Name = "PageGraph";
      this.PageGraph.Size = new System.Drawing.Size(832, 398);
      this.PageGraph.TabIndex = 7;
      this.PageGraph.Text = "Graph";
      this.PageGraph.UseVisualStyleBackColor = true;
      // 
      // PreviewGraph
      // 
      this.PreviewGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.PreviewGraph.CanRender = false;
      this.PreviewGraph.ColorOfBackground = System.Drawing.Color.DarkGray;
      this.PreviewGraph.Location = new System.Drawing.Point(216, 8);
      this.PreviewGraph.Name = "PreviewGraph";
      this.PreviewGraph.Size = new System.Drawing.Size(608, 384);
      this.PreviewGraph.TabIndex = 2;
      this.PreviewGraph.TabStop = false;
      this.PreviewGraph.TheGraph = null;
      this.PreviewGraph.XAlign = Library.GraphXAlign.Left;
      this.PreviewGraph.YAlign = Library.GraphYAlign.Upper;
      // 
      // GroupGraph
      // 
      this.GroupGraph.Controls.Add(this.RadioGraph2);
      this.GroupGraph.Controls.Add(this.RadioGraph1);
      this.GroupGraph.Controls.Add(this.RadioGraph0);
      this.GroupGraph.Location = new System.Drawing.Point(8, 8);
      this.GroupGraph.Name = "GroupGraph";
      this.GroupGraph.Size = new System.Drawing.Size(200, 84);
      this.GroupGraph.TabIndex = 0;
      this.GroupGraph.TabStop = false;
      this.GroupGraph.Text = "Graph";
      // 
      // RadioGraph2
      // 
      this.RadioGraph2.Location = new System.Drawing.Point(8, 56);
      this.RadioGraph2.Name = "RadioGraph2";
      this.RadioGraph2.Size = new System.Drawing.Size(184, 20);
      this.RadioGraph2.TabIndex = 2;
      this.RadioGraph2.TabStop = true;
      this.RadioGraph2.Tag = "TotalIncome";
      this.RadioGraph2.Text = "Total Paid vs. Total Income";
      this.RadioGraph2.UseVisualStyleBackColor = true;
      this.RadioGraph2.CheckedChanged += new System.EventHandler(this.RadioGraph2_CheckedChanged);
      // 
      // RadioGraph1
      // 
      this.RadioGraph1.Location = new System.Drawing.Point(8, 36);
      this.RadioGraph1.Name = "RadioGraph1";
      this.RadioGraph1.Size = new System.Drawing.Size(184, 20);
      this.RadioGraph1.TabIndex = 1;
      this.RadioGraph1.TabStop = true;
      this.RadioGraph1.Tag = "TotalPaid";
      this.RadioGraph1.Text = "Total Paid vs. Projected";
      this.RadioGraph1.UseVisualStyleBackColor = true;
      this.RadioGraph1.CheckedChanged += new System.EventHandler(this.RadioGraph1_CheckedChanged);
      // 
      // RadioGraph0
      // 
      this.RadioGraph0.Location = new System.Drawing.Point(8, 16);
      this.RadioGraph0.Name = "RadioGraph0";
      this.RadioGraph0.Size = new System.Drawing.Size(184, 20);
      this.RadioGraph0.TabIndex = 0;
      this.RadioGraph0.TabStop = true;
      this.RadioGraph0.Tag = "AccountValue";
      this.RadioGraph0.Text = "Guaranteed vs. Projected";
      this.RadioGraph0.UseVisualStyleBackColor = true;
      this.RadioGraph0.CheckedChanged += new System.EventHandler(this.RadioGraph0_CheckedChanged);
      // 
      // LabelGraphText
      // 
      this.LabelGraphText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
      this.LabelGraphText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.LabelGraphText.Location = new System.Drawing.Point(8, 96);
      this.LabelGraphText.Name = "LabelGraphText";
      this.LabelGraphText.Size = new System.Drawing.Size(200, 297);
      this.LabelGraphText.TabIndex = 1;
      // 
      // PagePreview
      // 
      this.PagePreview.Controls.Add(this.PushUrl);
      this.PagePreview.Controls.Add(this.PreviewPrint);
      this.PagePreview.Controls.Add(this.PushExportPDF);
      this.PagePreview.Controls.Add(this.PushPrint);
      this.PagePreview.Controls.Add(this.GroupPrint);
      this.PagePreview.Location = new System.Drawing.Point(4, 22);
      this.PagePreview.Name = "PagePreview";
      this.PagePreview.Size = new System.Drawing.Size(832, 398);
      this.PagePreview.TabIndex = 8;
      this.PagePreview.Text = "Preview";
      this.PagePreview.UseVisualStyleBackColor = true;
      // 
      // PushUrl
      // 
      this.PushUrl.Location = new System.Drawing.Point(380, 20);
      this.PushUrl.Name = "PushUrl";
      this.PushUrl.Size = new System.Drawing.Size(92, 23);
      this.PushUrl.TabIndex = 3;
      this.PushUrl.Text = "New Business";
      this.PushUrl.UseVisualStyleBackColor = true;
      this.PushUrl.Click += new System.EventHandler(this.PushUrl_Click);
      // 
      // PreviewPrint
      // 
      this.PreviewPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.PreviewPrint.DrawBorder = false;
      this.PreviewPrint.DrawPaper = false;
      this.PreviewPrint.DrawShadow = true;
      this.PreviewPrint.Location = new System.Drawing.Point(8, 96);
      this.PreviewPrint.Name = "PreviewPrint";
      this.PreviewPrint.Size = new System.Drawing.Size(816, 296);
      this.PreviewPrint.TabIndex = 4;
      this.PreviewPrint.TabStop = false;
      this.PreviewPrint.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
      this.PreviewPrint.UseVisualStyleBackColor = true;
      this.PreviewPrint.HotSpot += new Library.EventPreviewHotSpot(this.PreviewPrint_HotSpot);
      this.PreviewPrint.SizeChanged += new System.EventHandler(this.PreviewPrint_SizeChanged);
      // 
      // PushExportPDF
      // 
      this.PushExportPDF.Location = new System.Drawing.Point(296, 20);
      this.PushExportPDF.Name = "PushExportPDF";
      this.PushExportPDF.Size = new System.Drawing.Size(75, 23);
      this.PushExportPDF.TabIndex = 2;
      this.PushExportPDF.Text = "PDF";
      this.PushExportPDF.UseVisualStyleBackColor = true;
      this.PushExportPDF.Click += new System.EventHandler(this.PushExportPDF_Click);
      // 
      // PushPrint
      // 
      this.PushPrint.Location = new System.Drawing.Point(220, 20);
      this.PushPrint.Name = "PushPrint";
      this.PushPrint.Size = new System.Drawing.Size(75, 23);
      this.PushPrint.TabIndex = 1;
      this.PushPrint.Text = "Print";
      this.PushPrint.UseVisualStyleBackColor = true;
      this.PushPrint.Click += new System.EventHandler(this.PushPrint_Click);
      // 
      // GroupPrint
      // 
      this.GroupPrint.Controls.Add(this.CheckPrintGraph);
      this.GroupPrint.Controls.Add(this.CheckPrintLedger);
      this.GroupPrint.Controls.Add(this.CheckPrintCover);
      this.GroupPrint.Location = new System.Drawing.Point(8, 8);
      this.GroupPrint.Name = "GroupPrint";
      this.GroupPrint.Size = new System.Drawing.Size(200, 84);
      this.GroupPrint.TabIndex = 0;
      this.GroupPrint.TabStop = false;
      this.GroupPrint.Text = "Output";
      // 
      // CheckPrintGraph
      // 
      this.CheckPrintGraph.Location = new System.Drawing.Point(8, 60);
      this.CheckPrintGraph.Name = "CheckPrintGraph";
      this.CheckPrintGraph.Size = new System.Drawing.Size(112, 20);
      this.CheckPrintGraph.TabIndex = 2;
      this.CheckPrintGraph.Text = "Graphs";
      this.CheckPrintGraph.UseVisualStyleBackColor = true;
      this.CheckPrintGraph.CheckedChanged += new System.EventHandler(this.CheckPrintGraph_CheckedChanged);
      // 
      // CheckPrintLedger
      // 
      this.CheckPrintLedger.Location = new System.Drawing.Point(8, 40);
      this.CheckPrintLedger.Name = "CheckPrintLedger";
      this.CheckPrintLedger.Size = new System.Drawing.Size(112, 20);
      this.CheckPrintLedger.TabIndex = 1;
      this.CheckPrintLedger.Text = "Ledger";
      this.CheckPrintLedger.UseVisualStyleBackColor = true;
      this.CheckPrintLedger.CheckedChanged += new System.EventHandler(this.CheckPrintLedger_CheckedChanged);
      // 
      // CheckPrintCover
      // 
      this.CheckPrintCover.Location = new System.Drawing.Point(8, 20);
      this.CheckPrintCover.Name = "CheckPrintCover";
      this.CheckPrintCover.Size = new System.Drawing.Size(112, 20);
      this.CheckPrintCover.TabIndex = 0;
      this.CheckPrintCover.Text = "Cover";
      this.CheckPrintCover.UseVisualStyleBackColor = true;
      this.CheckPrintCover.CheckedChanged += new System.EventHandler(this.CheckPrintCover_CheckedChanged);
      // 
      // FormMPDA
      // 
      this.AcceptButton = this.PushOK;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.CancelButton = this.PushCancel;
      this.ClientSize = new System.Drawing.Size(864, 482);
      this.Controls.Add(this.TabMain);
      this.Controls.Add(this.PanelPush);
      this.Controls.Add(this.MenuMain);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MainMenuStrip = this.MenuMain;
      this.MinimumSize = new System.Drawing.Size(880, 480);
      this.Name = "FormMPDA";
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Flexible Annuity";
      this.Load += new System.EventHandler(this.FormMPDA_Load);
      this.Shown += new System.EventHandler(this.FormMPDA_Shown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMPDA_FormClosing);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMPDA_KeyDown);
      this.MenuMain.ResumeLayout(false);
      this.MenuMain.PerformLayout();
      this.PanelPush.ResumeLayout(false);
      this.TabMain.ResumeLayout(false);
      this.PageAgent.ResumeLayout(false);
      this.PageAgent.PerformLayout();
      this.PageClient.ResumeLayout(false);
      this.PageClient.PerformLayout();
      this.PageDescription.ResumeLayout(false);
      this.GroupIllustration.ResumeLayout(false);
      this.GroupIllustration.PerformLayout();
      this.PageProduct.ResumeLayout(false);
      this.PageOutlay.ResumeLayout(false);
      this.GroupWithdrawal.ResumeLayout(false);
      this.GroupWithdrawal.PerformLayout();
      this.GroupPremium.ResumeLayout(false);
      this.PanelPrem5.ResumeLayout(false);
      this.PanelPrem5.PerformLayout();
      this.PanelPrem4.ResumeLayout(false);
      this.PanelPrem4.PerformLayout();
      this.PanelPrem3.ResumeLayout(false);
      this.PanelPrem3.PerformLayout();
      this.PanelPrem2.ResumeLayout(false);
      this.PanelPrem2.PerformLayout();
      this.PanelPrem1.ResumeLayout(false);
      this.PanelPrem1.PerformLayout();
      this.PageIncome.ResumeLayout(false);
      this.PanelAnn.ResumeLayout(false);
      this.GroupAnnOption.ResumeLayout(false);
      this.GroupAnnPeriod.ResumeLayout(false);
      this.GroupAnnJoint.ResumeLayout(false);
      this.GroupAnnJoint.PerformLayout();
      this.GroupAnnAge.ResumeLayout(false);
      this.PanelRider.ResumeLayout(false);
      this.GroupRiderOption.ResumeLayout(false);
      this.GroupRiderSpouse.ResumeLayout(false);
      this.GroupRiderSpouse.PerformLayout();
      this.GroupRiderAge.ResumeLayout(false);
      this.PageSummary.ResumeLayout(false);
      this.PageGraph.ResumeLayout(false);
      this.GroupGraph.ResumeLayout(false);
      this.PagePreview.ResumeLayout(false);
      this.GroupPrint.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

      }
    }
  }
