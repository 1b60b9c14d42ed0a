/*
 * Declares the fields of a Windows Forms form derived from ProdForm, together with its disposal
 * logic. The first group holds the form's controls: a main menu, an OK/Cancel button pair, a
 * nine-page tab control, and the text boxes, drop-downs, check boxes, radio buttons and custom
 * controls placed on those pages. The second group holds working state such as file paths, data
 * packets, product and service settings, and validity flags. None of these fields are assigned
 * here, so every reference or string field starts out null and every bool or number starts at
 * false or zero. Dispose releases the component container before handing off to the base class.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using Library;

namespace FormMPDA {
	public partial class FormMPDA : ProdForm {
		/// <summary>
		/// Stays null unless something assigns a container; Dispose tests for null so disposal
		/// still works when none was created.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private MenuStrip MenuMain;
		/// <summary>
		/// File menu items with three separators, MainFileLine0 to MainFileLine2, between the
		/// New/Open/Save group, the Backup/Restore pair, Update and Exit.
		/// </summary>
		private ToolStripMenuItem MainFile;
		private ToolStripMenuItem MainFileNew;
		private ToolStripMenuItem MainFileOpen;
		private ToolStripMenuItem MainFileSave;
		private ToolStripMenuItem MainFileSaveAs;
		private ToolStripSeparator MainFileLine0;
		private ToolStripMenuItem MainFileBackup;
		private ToolStripMenuItem MainFileRestore;
		private ToolStripSeparator MainFileLine1;
		private ToolStripMenuItem MainFileUpdate;
		private ToolStripSeparator MainFileLine2;
		private ToolStripMenuItem MainFileExit;
		private ToolStripMenuItem MainView;
		/// <summary>
		/// Size submenu with five sibling items, from smallest to largest.
		/// </summary>
		private ToolStripMenuItem MainViewSize;
		private ToolStripMenuItem MainViewSizeSmallest;
		private ToolStripMenuItem MainViewSizeSmall;
		private ToolStripMenuItem MainViewSizeMedium;
		private ToolStripMenuItem MainViewSizeLarge;
		private ToolStripMenuItem MainViewSizeLargest;
		/// <summary>
		/// Help menu with Contents, Tutorial and About, split by two separators.
		/// </summary>
		private ToolStripMenuItem MainHelp;
		private ToolStripMenuItem MainHelpContents;
		private ToolStripSeparator MainHelpLine0;
		private ToolStripMenuItem MainHelpTutorial;
		private ToolStripSeparator MainHelpLine1;
		private ToolStripMenuItem MainHelpAbout;
		private Panel PanelPush;
		private Button PushCancel;
		private Button PushOK;
		/// <summary>
		/// Nine TabPage fields follow the tab control; declaring a page here does not by itself add
		/// it to the control.
		/// </summary>
		private TabControl TabMain;
		private TabPage PageAgent;
		private TabPage PageClient;
		private TabPage PageDescription;
		private TabPage PageProduct;
		private TabPage PageOutlay;
		private TabPage PageIncome;
		private TabPage PageSummary;
		private TabPage PageGraph;
		private TabPage PagePreview;
		private TextBox TextAgentLicense;
		private Label LabelAgentLicense;
		private TextBox TextAgentNumber;
		private Label LabelAgentNumber;
		private TextBox TextAgentEMail;
		private Label LabelAgentEMail;
		private TextBox TextAgentPhone;
		private Label LabelAgentPhone;
		private TextBox TextAgentZip;
		private ComboBox DropAgentState;
		private Label LabelAgentZip;
		private Label LabelAgentState;
		private TextBox TextAgentCity;
		private Label LabelAgentCity;
		private TextBox TextAgentAddress;
		private Label LabelAgentAddress;
		private TextBox TextAgentAgency;
		private Label LabelAgentAgency;
		private TextBox TextAgentNameLast;
		private Label LabelAgentNameLast;
		private TextBox TextAgentNameMiddle;
		private Label LabelAgentNameMiddle;
		private TextBox TextAgentNameFirst;
		private Label LabelAgentName;
		private Label LabelAgentNameFirst;
		private RadioButton RadioClientSexFemale;
		private RadioButton RadioClientSexMale;
		private Label LabelClientSex;
		private TextBox TextClientAge;
		private Label LabelClientAge;
		private CtrlDate DateClientDOB;
		private CheckBox CheckClientDOB;
		private Label LabelClientDOB;
		private TextBox TextClientZip;
		private ComboBox DropClientState;
		private Label LabelClientZip;
		private Label LabelClientState;
		private TextBox TextClientCity;
		private Label LabelClientCity;
		private TextBox TextClientAddress;
		private Label LabelClientAddress;
		private TextBox TextClientNameLast;
		private Label LabelClientNameLast;
		private TextBox TextClientNameMiddle;
		private Label LabelClientNameMiddle;
		private TextBox TextClientNameFirst;
		private Label LabelClientName;
		private Label LabelClientNameFirst;
		private GroupBox GroupIllustration;
		private ComboBox DropPropState;
		private Label LabelPropState;
		private TextBox TextDescription;
		private Label LabelDescription;
		/// <summary>
		/// Although these are named TextRemote, they are Label controls, so their text is
		/// display-only and the user cannot type into them.
		/// </summary>
		private Label TextRemoteAge;
		private Label TextRemoteSex;
		private Label TextRemoteName;
		private Label LabelRemoteSex;
		private Label LabelRemoteAge;
		private Label LabelRemoteName;
		private Label LabelRemoteHead;
		private CtrlLedger GridProduct;
		private Label LabelProductHead;
		private ComboBox DropProduct;
		private Label LabelProduct;
		private GroupBox GroupWithdrawal;
		private Button PushFindWith;
		private Button PushViewWith;
		private ComboBox DropWithMode;
		private TextBox TextWithAmount;
		private ComboBox DropWithType;
		private GroupBox GroupPremium;
		private Button PushFindPrem;
		private RadioButton RadioType1;
		private RadioButton RadioType0;
		private Label LabelType;
		private Panel PanelAnn;
		private GroupBox GroupAnnOption;
		private GroupBox GroupAnnPeriod;
		private ComboBox DropAnnPeriod;
		private Label LabelAnnPeriod;
		private GroupBox GroupAnnJoint;
		private Label LabelJointAnnAge;
		private CheckBox CheckJointSpouse;
		private RadioButton RadioJointSexFemale;
		private RadioButton RadioJointSexMale;
		private Label LabelJointSex;
		private TextBox TextJointAge;
		private Label LabelJointAge;
		private CtrlDate DateJointDOB;
		private CheckBox CheckJointDOB;
		private Label LabelJointDOB;
		/// <summary>
		/// Nine option check boxes numbered 0 through 8, declared in descending order; declaration
		/// order has no effect on layout or tab order.
		/// </summary>
		private CheckBox CheckAnnOpt8;
		private CheckBox CheckAnnOpt7;
		private CheckBox CheckAnnOpt6;
		private CheckBox CheckAnnOpt5;
		private CheckBox CheckAnnOpt4;
		private CheckBox CheckAnnOpt3;
		private CheckBox CheckAnnOpt2;
		private CheckBox CheckAnnOpt1;
		private CheckBox CheckAnnOpt0;
		private GroupBox GroupAnnAge;
		private ComboBox DropAnnYear;
		private Label LabelAnnYear;
		private ComboBox DropAnnAge;
		private Label LabelAnnAge;
		private Panel PanelRider;
		private GroupBox GroupRiderOption;
		private RadioButton RadioRiderOpt2;
		private GroupBox GroupRiderSpouse;
		private TextBox TextSpouseAge;
		private Label LabelSpouseAge;
		private CtrlDate DateSpouseDOB;
		private CheckBox CheckSpouseDOB;
		private Label LabelSpouseDOB;
		private RadioButton RadioRiderOpt1;
		private RadioButton RadioRiderOpt0;
		private GroupBox GroupRiderAge;
		private ComboBox DropRiderYear;
		private Label LabelRiderYear;
		private ComboBox DropRiderAge;
		private Label LabelRiderAge;
		private CheckBox CheckRiderNow;
		private ComboBox DropRiderItem;
		private Label LabelRiderItem;
		private RadioButton RadioIncAnn;
		private RadioButton RadioIncRider;
		private RadioButton RadioIncNone;
		private CtrlLedger GridSummary;
		private Label LabelSummaryHead;
		private CtrlFloatGraph PreviewGraph;
		private GroupBox GroupGraph;
		private RadioButton RadioGraph2;
		private RadioButton RadioGraph1;
		private RadioButton RadioGraph0;
		private Label LabelGraphText;
		private CtrlPreview PreviewPrint;
		private Button PushExportPDF;
		private Button PushPrint;
		private GroupBox GroupPrint;
		private CheckBox CheckPrintGraph;
		private CheckBox CheckPrintLedger;
		private CheckBox CheckPrintCover;
		/// <summary>
		/// Five premium rows, each made of a Panel, a TextBox and a Label, declared in the order 3,
		/// 2, 1, 5, 4.
		/// </summary>
		private Panel PanelPrem3;
		private TextBox TextPrem3;
		private Label LabelPrem3;
		private Panel PanelPrem2;
		private TextBox TextPrem2;
		private Label LabelPrem2;
		private Panel PanelPrem1;
		private TextBox TextPrem1;
		private Label LabelPrem1;
		private Panel PanelPrem5;
		private TextBox TextPrem5;
		private Label LabelPrem5;
		private Panel PanelPrem4;
		private TextBox TextPrem4;
		private Label LabelPrem4;
		private Button PushUrl;

		/// <summary>
		/// From here on the fields are working state rather than controls.
		/// </summary>
		private string RName;
		private Sizer TheSizer;
		private string IPath;
		private string IName;
		private InitFile Init;
		private ProdProfile Profile;
		private ProdFormMode Mode;
		/// <summary>
		/// Eight Packet fields grouped by concern (product, description, person, input, output,
		/// print options, graph options, preview); BetaRelease further down is also a Packet.
		/// </summary>
		private Packet DataProduct;
		private Packet DataDescribe;
		private Packet DataPerson;
		private Packet DataIn;
		private Packet DataOut;
		private Packet DataOptPrint;
		private Packet DataOptGraph;
		private Packet DataPreview;
		/// <summary>
		/// Untyped ArrayList, so items read back from it must be cast by the caller.
		/// </summary>
		private ArrayList GraphList;
		private Graph TheGraph;
		private Canvas TheCanvas;
		private MyAge TheAge;
		private MyState TheState;
		private MyStore TheStore;
		private string StoreName;
		private string CompIndex;
		private string CompName;
		private string ProdIndex;
		private string ProdName;
		private string ProdClass;
		private string ProdType;
		private string ProdApp;
		private string ProdUrl;
		/// <summary>
		/// Three integer age bounds; each defaults to 0 until assigned.
		/// </summary>
		private int AgeStart;
		private int AgeStop;
		private int AgeExpire;
		/// <summary>
		/// Lower-case fields whose roles are not shown here; keep their names as they stand.
		/// </summary>
		private ProxyMode p_mode;
		private ProxySetup p_setup;
		private StateList s_list;
		private string NameCompany;
		private string NameProduct;
		private string ListIndex;
		private string DefaultState;
		private string ServiceURL;
		/// <summary>
		/// Only the timeout is numeric; the other service settings are strings.
		/// </summary>
		private int ServiceTimeout;
		private string ServiceGate;
		private string ServiceKey;
		private string UpdateBuild;
		private string UpdateDelay;
		/// <summary>
		/// UpdateLast is a long, while the neighbouring update fields are strings, so it cannot be
		/// compared with them without conversion.
		/// </summary>
		private long UpdateLast;
		private string UpdateNext;
		/// <summary>
		/// Untyped list; its element type is not fixed by this declaration.
		/// </summary>
		private ArrayList CompanyLink;
		private string UnlockPass;
		private string OnlineHelp;
		private string OnlineTutor;
		private Packet BetaRelease;
		private bool HomeOffice;
		/// <summary>
		/// Seven Valid flags plus QuoteDirty; all start false, so any check against them treats the
		/// corresponding data as not yet valid and the quote as unchanged until they are set.
		/// </summary>
		private bool ValidProduct;
		private bool ValidValue;
		private bool ValidSummary;
		private bool ValidGraphMake;
		private bool ValidGraphShow;
		private bool ValidOutput;
		private bool ValidPreview;
		private bool QuoteDirty;
		/// <summary>
		/// Plain int that starts at 0 until assigned.
		/// </summary>
		private int font_size;
		/// <summary>
		/// Holds a loaded XML document next to a LangStrTable; both stay null until assigned.
		/// </summary>
		private XmlDocument lang_document;
		private LangStrTable lang_table;
		/// <summary>
		/// Integer counter-style field; like the other ints it starts at 0.
		/// </summary>
		private int lock_push;

		/// <summary>
		/// Standard dispose pattern: disposing is true on an explicit Dispose call and false from a
		/// finalizer. Managed components are released only when it is true, because during
		/// finalization they may already be collected. base.Dispose runs on both paths and runs
		/// last, so the base form tears down after the container.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
