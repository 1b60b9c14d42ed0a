/*
 * Sets up and runs a modal data-entry form for an annuity product. The constructor creates the
 * form's packets and helper objects and fills an English message table. It reads product, service
 * and update settings, using built-in defaults unless an Initialize entry in the form's resource
 * file overrides them. DoForm is the entry point a host calls: it loads a per-user settings file,
 * resolves proxy, state list and font size, and runs the update check for the current mode. It
 * then loads and filters product profiles, copies the caller's packets into the form's own
 * packets, shows the form and copies results back only on OK. The Load, Shown and FormClosing
 * handlers restore and save layout, start a pending tutorial and can veto closing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Library;

namespace FormMPDA
{
    public partial class FormMPDA : ProdForm
    {
        // Internal
        private ArrayList ListRider = new ArrayList();
        private ArrayList ListAnn = new ArrayList();
        /// <summary>
        /// Fixed at 100 slots each, so any index used with these arrays must stay within 0 to 99.
        /// </summary>
        private decimal[] ModalPremiums = new decimal[100];
        private decimal[] ModalWithdrawals = new decimal[100];
        /// <summary>
        /// Payments per year, in the same order as IndexerMode, so index 3 ("Monthly") pairs with
        /// 12 and index 0 ("Annually") with 1.
        /// </summary>
        private int[] ModeFreq = new int[] { 1, 2, 4, 12 };
        /// <summary>
        /// Index 0 and 1 give the text for the two types; callers pick an entry by position, so the
        /// order matters.
        /// </summary>
        private string[] IndexerType = new string[] { "NonQualified", "Qualified" };
        private string[] IndexerBasis = new string[] { "Guaranteed", "Illustrated" };
        private string[] IndexerMode = new string[] { "Annually", "Semiannually", "Quarterly", "Monthly" };

        // Public
        public FormMPDA()
        {
            // Requred by designer
            InitializeComponent();

            // Verification
            CheckPrintCover.Checked = true;
            // Cover and ledger printing are switched on and then disabled, so the user cannot turn
            // them off.
            CheckPrintCover.Enabled = false;
            CheckPrintLedger.Checked = true;
            CheckPrintLedger.Enabled = false;

            // Resolve Assembly
            AssemblyInfo Assembly = new AssemblyInfo();
            VNum = Assembly.Version.ToString();
            Comment = Assembly.Description;
            RPath = Assembly.RPath;
            // RName is the resource file's full path; entries inside it are addressed by appending
            // "|" and an entry name, as in RName + "|Initialize.Init" below.
            RName = RPath + "FormMPDA.NETRes";
            VNum = "1";

            // Resolve Object
            TheSizer = new Sizer(this);
            Init = new InitFile();
            Profile = new ProdProfile();
            DataProduct = new Packet();
            DataProduct.Tag = "Product";
            DataDescribe = new Packet();
            DataDescribe.Tag = "Describe";
            DataPerson = new Packet();
            DataPerson.Tag = "Person";
            DataIn = new Packet();
            DataIn.Tag = "In";
            DataOut = new Packet();
            DataOut.Tag = "Out";
            DataOptPrint = new Packet();
            DataOptPrint.Tag = "OptPrint";
            DataOptGraph = new Packet();
            DataOptGraph.Tag = "OptGraph";
            DataPreview = new Packet();
            DataPreview.Tag = "Preview";
            GraphList = new ArrayList();
            TheGraph = new Graph();
            TheCanvas = new Canvas();
            // When the canvas finds no printers, both print and PDF export are disabled from the
            // start.
            if (TheCanvas.Printers == null)
            {
                PushPrint.Enabled = false;
                PushExportPDF.Enabled = false;
            }
            TheAge = new MyAge();
            TheState = new MyState();
            TheStore = new MyStore();
            StoreName = string.Empty;

            // Prestage Resource
            ResLoad RL = new ResLoad();
            InitFile IF = new InitFile();
            // If the resource or its entry cannot be read, the exception is swallowed and IF stays
            // empty, so every Exists test below fails and each hard-coded default stays in force.
            try { IF.FileText(RL.LoadString(RName + "|Initialize.Init")); }
            catch { }

            // Operational Info
            p_mode = ProxyMode.Direct;
            // A ModeModule of 0 keeps Direct, where DoForm reads profiles from the local Product
            // resource; any other integer selects Service, where DoForm fetches them with
            // LoadService.
            if (IF.Exists("ModeModule"))
            {
                if (IF.GetInt32("ModeModule") == 0)
                    p_mode = ProxyMode.Direct;
                else
                    p_mode = ProxyMode.Service;
            }
            // Proxy setup and state list stay null until DoForm supplies them, either from the
            // caller or newly built.
            p_setup = null;
            s_list = null;

            // Product Info
            NameCompany = "Northwind Assurance Corp";
            NameProduct = "Flexible Annuity";
            // Every setting in this block follows the same rule: assign the default first, then
            // replace it only when the key exists in the Initialize resource.
            if (IF.Exists("NameCompany")) NameCompany = IF.GetString("NameCompany");
            if (IF.Exists("NameProduct")) NameProduct = IF.GetString("NameProduct");

            // Product Permissions
            ListIndex = string.Empty;
            // A comma-separated list of product indexes; left empty it means no filtering,
            // otherwise DoForm splits it on commas and passes the parts to FilterByList.
            if (IF.Exists("ListIndex")) ListIndex = IF.GetString("ListIndex");

            // Customer Info
            DefaultState = "OH";
            if (IF.Exists("DefaultState")) DefaultState = IF.GetString("DefaultState");

            // Update Info
            ServiceURL = "https://service.example/Service/Service.asmx";
            ServiceTimeout = 30000;
            ServiceGate = "DRASALIX";
            ServiceKey = "YOUR_SERVICE_KEY";
            if (IF.Exists("ServiceURL")) ServiceURL = IF.GetString("ServiceURL");
            if (IF.Exists("ServiceTimeout")) ServiceTimeout = IF.GetInt32("ServiceTimeout");
            if (IF.Exists("ServiceGate")) ServiceGate = IF.GetString("ServiceGate");
            if (IF.Exists("ServiceKey")) ServiceKey = IF.GetString("ServiceKey");
            UpdateBuild = "DRASALIX_MPDA";
            UpdateDelay = "DayCount=1";
            if (IF.Exists("UpdateBuild")) UpdateBuild = IF.GetString("UpdateBuild");
            if (IF.Exists("UpdateDelay")) UpdateDelay = IF.GetString("UpdateDelay");
            // UpdateLast starts at 0 and UpdateNext empty; DoForm later sets UpdateLast to a
            // stored tick count or to 0 or -1, and UpdateTest fills UpdateNext through its ref
            // parameter.
            UpdateLast = 0L;
            UpdateNext = string.Empty;

            // Company Info
            CompanyLink = new ArrayList();
            // CompanyLink is left empty unless the key exists and holds non-blank text.
            if (IF.Exists("CompanyLink"))
            {
                CompanyLink.Clear();
                string line = IF.GetString("CompanyLink").Trim();
                if (line.Length > 0)
                {
                    // Parts are split on '|' and trimmed one by one, so "a | b" gives two entries
                    // "a" and "b"; empty parts are kept, so "a||b" gives three entries, the middle
                    // one empty.
                    string[] parts = line.Split('|');
                    foreach (string part in parts) CompanyLink.Add(part.Trim());
                }
            }

            // Defensive
            UnlockPass = string.Empty;
            if (IF.Exists("UnlockPass")) UnlockPass = IF.GetString("UnlockPass");

            // Build Info
            string comment = "Flexible Annuity";
            if (IF.Exists("_Comment")) comment = IF.GetString("_Comment");
            string extension = "DRASALIX";
            if (IF.Exists("_Extension")) extension = IF.GetString("_Extension");

            // Information Argument
            Info["NameCompany"] = NameCompany;
            Info["NameProduct"] = NameProduct;
            Info["Profiles"] = "Product";
            if (ListIndex.Length > 0) Info["ProductIndex"] = ListIndex;
            Info["ProductClass"] = "Annuity";
            Info["ProductType"] = "MPDA";
            Info["ServiceURL"] = ServiceURL;
            Info["ServiceTimeout"] = ServiceTimeout;
            Info["ServiceGate"] = ServiceGate;
            Info["ServiceKey"] = ServiceKey;
            Info["UpdateBuild"] = UpdateBuild;
            Info["UpdateDelay"] = UpdateDelay;
            // Only the file name goes into Info, without the folder part of RName.
            Info["ResourceFile"] = Path.GetFileName(RName);
            Info["About"] = "About.BMP";
            Info["_Comment"] = comment;
            Info["_Extension"] = extension;

            // Internal
            BetaRelease = new Packet();
            HomeOffice = false;

            // Menu Resolve
            font_size = 0;

            // Language Resolve
            lang_document = new XmlDocument();
            // English text for every message, caption and grid heading, looked up by key; messages
            // that name limits carry $Min, $Max or $Span tokens in the text where the numbers
            // belong.
            lang_table = new LangStrTable();
            lang_table["MessHeading"] = "Error";
            lang_table["MessBeta"] = "This beta version of the software cannot use internet update.";
            lang_table["MessUrl"] = "Requires an internet connection.";
            lang_table["AskHeading"] = "Confirm";
            lang_table["AskSave"] = "Save changes?";
            lang_table["AskRemoveSig"] = "Remove the signature?";
            lang_table["AskContinue"] = "Continue?";
            lang_table["ErrHeading"] = "Error";
            lang_table["ErrFilter"] = "There are no products available.";
            lang_table["ErrProduct"] = "The product is no longer available.";
            lang_table["ErrOutput"] = "The output is empty.";
            lang_table["ErrPrint"] = "The printer is offline, out of paper, or otherwise unavailable.  Correct the problem or select a different printer.";
            lang_table["ErrExport"] = "Cannot export.  Is the file being used by another process?";
            lang_table["NoteHeading"] = "Note";
            lang_table["NoteState"] = "The client state has been set to match the agent.";
            lang_table["HomeHeading"] = "Home Office Mode";
            lang_table["HomeUnlocked"] = "System unlocked.";
            lang_table["HomeLocked"] = "System locked.";
            lang_table["SexMale"] = "Male";
            lang_table["SexFemale"] = "Female";
            lang_table["ModeAnnually"] = "Annually";
            lang_table["ModeSemiannually"] = "Semiannually";
            lang_table["ModeQuarterly"] = "Quarterly";
            lang_table["ModeMonthly"] = "Monthly";
            lang_table["WithTypeAmount"] = "Amount";
            lang_table["WithTypeInterest"] = "Interest";
            lang_table["WithTypeFree"] = "Free";
            lang_table["WithTypeRMD"] = "RMD";
            lang_table["MustView"] = "(See View)";
            lang_table["ViewMPCaption"] = "Premiums";
            lang_table["ViewMPAmount"] = "Amount";
            lang_table["ViewMWCaption"] = "Withdrawals";
            lang_table["ViewMWAmount"] = "Amount";
            lang_table["ValidHeading"] = "Error";
            lang_table["ValidDescription"] = "Enter the purpose.";
            lang_table["ValidAgentName"] = "Enter the agent name.";
            lang_table["ValidClientName"] = "Enter the client name.";
            lang_table["ValidProduct"] = "There are no products available for this client.";
            lang_table["ValidInitial"] = "Enter the initial premium.";
            // The $Min and $Max tokens stay literal in these strings; they mark where the allowed
            // range goes in the message.
            lang_table["ValidPremium"] = "Enter a single premium from $Min to $Max";
            lang_table["ValidMultiple"] = "Enter a premium from $Min to $Max";
            lang_table["ValidMP"] = "Enter a modal premium from $Min to $Max";
            lang_table["ValidMW"] = "Enter a modal withdrawal from $Min to $Max";
            lang_table["ValidRiderAgeSpan"] = "The client and spouse ages cannot be more than $Span years apart.";
            lang_table["ValidRiderAgeMinimum"] = "Income is not available until the younger of client and spouse reach age $Min.";
            lang_table["ValidAnnOption"] = "Select settlement options.";
            lang_table["ValidAnnJointAge"] = "The joint annuitant age at settlement must be from $Min to $Max.";
            lang_table["FindMPCaption"] = "Find Premiums";
            lang_table["FindMWCaption"] = "Find Withdrawals";
            lang_table["FindKey"] = "Find";
            lang_table["FindHeading"] = "Find";
            lang_table["FindPremNone"] = "No premium is required to reach the target.";
            lang_table["FindPremMin"] = "The result was below the minimum amount.";
            lang_table["FindPremMax"] = "The result was above the maximum amount.";
            lang_table["FindWithNone"] = "The target cannot be reached if any withdrawal is taken.";
            lang_table["FindWithMin"] = "The result was below the minimum amount.";
            lang_table["FindWithMax"] = "The result was above the maximum amount.";
            lang_table["GridProductName"] = "Name";
            lang_table["GridProductGuaranteed"] = "Guaranteed";
            lang_table["GridProductAV"] = "AV";
            lang_table["GridProductSV"] = "SV";
            lang_table["GridProductRate"] = "Rate";
            lang_table["GridSummaryValues"] = "Values";
            lang_table["GridSummaryGuaranteed"] = "Guaranteed";
            lang_table["GridSummaryIllustrated"] = "Illustrated";
            lang_table["GridSummaryAt"] = "At";
            lang_table["GridSummaryAge"] = "Age";
            lang_table["GridSummaryStart"] = "Start";
            lang_table["GridSummaryEnd"] = "End";
            lang_table["GridSummaryOf"] = "Of";
            lang_table["GridSummaryContract"] = "Contract";
            lang_table["GridSummaryYear"] = "Year";
            lang_table["GridSummaryPurchase"] = "Purchase";
            lang_table["GridSummaryPayment"] = "Payment";
            lang_table["GridSummaryAccount"] = "Account";
            lang_table["GridSummaryValue"] = "Value";
            lang_table["GridSummaryWith"] = "With";
            lang_table["GridSummaryAnnuitization"] = "Annuitization";
            lang_table["GridSummaryBonus"] = "Bonus";
            lang_table["GridSummarySurrender"] = "Surrender";
            lang_table["GridSummaryAnnual"] = "Annual";
            lang_table["GridSummaryWithdrawal"] = "Withdrawal";
            lang_table["OutputTitle"] = "Annuity Illustration";

            // Lock Resources
            lock_push = 0;
        }

        /// <summary>
        /// The result stays DialogResult.None until an update path or the profile filter sets it,
        /// and the form is shown only while it is still None. The method then returns Ignore when
        /// an update was chosen, Cancel when an update was declined or no product survives
        /// filtering, and otherwise whatever ShowDialog returns.
        /// </summary>
        public override DialogResult DoForm
        (
            Form the_parent,
            ProdFormMode the_mode,
            Packet data_product,
            Packet data_describe,
            Packet data_person,
            Packet data_in,
            Packet data_out,
            Packet data_optprint,
            Canvas my_canvas,
            ArrayList my_graphs,
            InitFile init_parent,
            ProxySetup proxy_setup,
            StateList the_states
        )
        {
            // Local
            DialogResult result = DialogResult.None;

            // Temporary Hide
            if (the_parent.Tag is string && string.Compare((string)the_parent.Tag, "Splash", true) == 0)
                the_parent.Visible = false;

            // Initialize Paths
            Mode = the_mode;
            Init.Parent = init_parent;
            // A local per-user folder is built from the service gate and update build names, so
            // settings are kept separately for each build.
            IPath = WorkPath.FolderBuild(WorkPathType.Local, ServiceGate, UpdateBuild);
            IName = "FormMPDA.Init";
            // Creating the folder first ensures the FileSave at the end of DoForm has somewhere to
            // write; on a first run the file is missing and FileLoad's failure is ignored, leaving
            // Init empty.
            Directory.CreateDirectory(IPath);
            try { Init.FileLoad(IPath + IName); }
            catch { }

            // Load Activities
            ResLoad RL = new ResLoad();

            // Initialize Proxy Setup
            if (proxy_setup == null) p_setup = new ProxySetup();
            else p_setup = proxy_setup;

            // Initialize State List
            if (the_states == null)
            {
                // With no state list from the caller, a new one is built and overridden by the
                // StateList.Init resource entry; if that entry fails to load, the list keeps its
                // built-in contents.
                s_list = new StateList();
                try { InitFile IF = new InitFile(); IF.FileText(RL.LoadString(RName + "|StateList.Init")); s_list.Override(IF); }
                catch { }
                // Set after Override so that DefaultState decides the default state whatever the
                // resource said.
                s_list.Default = DefaultState;
            }
            else
                s_list = the_states;

            // Initialize Font Size
            font_size = FontSize.StartUp(MinimumSize);
            // A child form asks the host for its font size and keeps the StartUp value if DoAction
            // is missing or returns anything other than an int; the other modes use the saved
            // FontSize, passed through Validate.
            if (Mode == ProdFormMode.Child)
            {
                if (DoAction != null)
                {
                    object status = DoAction("GetFontSize");
                    if (status is int) font_size = (int)status;
                }
            }
            else
            {
                if (Init.Exists("FontSize")) font_size = FontSize.Validate(Init.GetInt32("FontSize"));
                FontSizeMenu();
            }

            // Initialize Beta
            BetaRelease.Reset();
            // The beta packet is filled only when BetaRelease.NETRes sits next to the other
            // resources; a parse failure leaves the packet empty after the Reset above.
            if (File.Exists(RPath + "BetaRelease.NETRes"))
            {
                try { BetaRelease.MarkupIn(RL.LoadString(RPath + "BetaRelease.NETRes|BetaRelease.xml"), "Packet"); }
                catch { }
            }

            // Update Test
            switch (Mode)
            {
                // Applet and Stand run their own update check using the stored last-update time
                // for this gate and build.
                case ProdFormMode.Applet:
                case ProdFormMode.Stand:
                    UpdateLast = AppUpdate.LastGet(ServiceGate, UpdateBuild);
                    // When StartUp.Run returns true, UpdateLast is reset to 0 and the AutoTutorial
                    // token is set; the Shown handler reads that token to open the tutorial once.
                    if (StartUp.Run(the_parent, RPath, Info, Init)) { UpdateLast = 0L; Init.TokenSet("AutoTutorial", true); }
                    // An "Upgrade" beta forces UpdateLast to -1, which overrides both the stored
                    // value and the StartUp reset above it.
                    if (string.Compare(BetaRelease.GetString("BetaType"), "Upgrade", true) == 0) UpdateLast = -1L;
                    switch (AppUpdate.UpdateTest(UpdateDelay, UpdateLast, ref UpdateNext))
                    {
                        // NetIllegal removes the update command and its separator line from the
                        // File menu, so no update can be started from the form.
                        case UpdateAction.NetIllegal:
                            MainFile.DropDown.Items.Remove(MainFileUpdate);
                            MainFile.DropDown.Items.Remove(MainFileLine2);
                            break;
                        case UpdateAction.TimeIllegal:
                            break;
                        case UpdateAction.Test:
                            // 0 is stored before asking the user, so if the update is declined or
                            // fails the saved value stays 0; only a successful update stores the
                            // current tick count.
                            UpdateLast = 0L; AppUpdate.LastSet(ServiceGate, UpdateBuild, UpdateLast);
                            if (AppUpdate.UpdateAsk(the_parent, GetLangElement(), GetFontFactor(GetFontSize()), p_setup, true) == DialogResult.Yes)
                            {
                                if (DoInternetUpdate(the_parent)) { UpdateLast = DateTime.Now.Ticks; AppUpdate.LastSet(ServiceGate, UpdateBuild, UpdateLast); }
                                // Ignore is returned even when DoInternetUpdate fails, and since
                                // the result is no longer None the form itself is never shown on
                                // this path.
                                result = DialogResult.Ignore;
                            }
                            else
                                result = DialogResult.Cancel;
                            break;
                    }
                    break;
                case ProdFormMode.Child:
                    // -1 is the fallback for a child whose host has no DoAction or answers with
                    // something that is not a long.
                    UpdateLast = -1L;
                    if (DoAction != null)
                    {
                        object status = DoAction("GetUpdateLast");
                        if (status is long)
                        {
                            long s = (long)status;
                            // The host's answer is read as a code only when it is exactly -1 or 0;
                            // any other value, such as 5 or -3, falls to the else branch and is
                            // taken as a last-update tick count.
                            if (s <= 0L && s >= -1L)
                            {
                                switch (s)
                                {
                                    case -1L:
                                        UpdateLast = -1L;
                                        break;
                                    // A 0 from the host makes the child do the full check itself,
                                    // like a standalone form; after a successful update it asks
                                    // the host to exit with DoAction("Exit").
                                    case 0L:
                                        UpdateLast = AppUpdate.LastGet(ServiceGate, UpdateBuild);
                                        if (string.Compare(BetaRelease.GetString("BetaType"), "Upgrade", true) == 0)
                                            UpdateLast = -1L;
                                        if (AppUpdate.UpdateTest(UpdateDelay, UpdateLast, ref UpdateNext) == UpdateAction.Test)
                                        {
                                            UpdateLast = 0L; AppUpdate.LastSet(ServiceGate, UpdateBuild, UpdateLast);
                                            if (AppUpdate.UpdateAsk(the_parent, GetLangElement(), GetFontFactor(GetFontSize()), p_setup, true) == DialogResult.Yes)
                                            {
                                                if (DoInternetUpdate(the_parent))
                                                {
                                                    UpdateLast = DateTime.Now.Ticks;
                                                    AppUpdate.LastSet(ServiceGate, UpdateBuild, UpdateLast);
                                                    DoAction("Exit");
                                                }
                                                result = DialogResult.Ignore;
                                            }
                                            else
                                                result = DialogResult.Cancel;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // With a tick count from the host, the child only asks the user;
                                // on Yes the host is told to update through
                                // DoAction("InternetUpdate"), and nothing is saved to the local
                                // update record here.
                                UpdateLast = (long)status;
                                if (string.Compare(BetaRelease.GetString("BetaType"), "Upgrade", true) == 0)
                                    UpdateLast = -1L;
                                if (AppUpdate.UpdateTest(UpdateDelay, UpdateLast, ref UpdateNext) == UpdateAction.Test)
                                {
                                    if (AppUpdate.UpdateAsk(the_parent, GetLangElement(), GetFontFactor(GetFontSize()), p_setup, true) == DialogResult.Yes)
                                    {
                                        DoAction("InternetUpdate");
                                        result = DialogResult.Ignore;
                                    }
                                    else
                                        result = DialogResult.Cancel;
                                }
                            }
                        }
                    }
                    break;
            }

            // Run
            if (result == DialogResult.None)
            {
                // Choosers
                TheState.Default = s_list.Default;
                // The agent, client and state drop lists are each filled from the same state list.
                s_list.DropFill(DropAgentState);
                s_list.DropFill(DropClientState);
                s_list.DropFill(DropPropState);
                // Each birth-date picker is limited to the range from 1 January 1900 to today, and
                // its value is set only after the bounds, so today always falls inside the range.
                DateClientDOB.MinDate = new DateTime(1900, 1, 1); DateClientDOB.MaxDate = DateTime.Today; DateClientDOB.Value = DateTime.Today;
                DateSpouseDOB.MinDate = new DateTime(1900, 1, 1); DateSpouseDOB.MaxDate = DateTime.Today; DateSpouseDOB.Value = DateTime.Today;
                DateJointDOB.MinDate = new DateTime(1900, 1, 1); DateJointDOB.MaxDate = DateTime.Today; DateJointDOB.Value = DateTime.Today;

                // Mode Specific
                switch (Mode)
                {
                    case ProdFormMode.Applet:
                    case ProdFormMode.Stand:
                        // Only Applet also loses the file commands and their separators; Stand
                        // keeps them because it works with stored files through TheStore.
                        if (Mode == ProdFormMode.Applet)
                        {
                            // Drop Menus
                            MainFile.DropDown.Items.Remove(MainFileNew);
                            MainFile.DropDown.Items.Remove(MainFileOpen);
                            MainFile.DropDown.Items.Remove(MainFileSave);
                            MainFile.DropDown.Items.Remove(MainFileSaveAs);
                            MainFile.DropDown.Items.Remove(MainFileLine0);
                            MainFile.DropDown.Items.Remove(MainFileBackup);
                            MainFile.DropDown.Items.Remove(MainFileRestore);
                            MainFile.DropDown.Items.Remove(MainFileLine1);
                        }

                        // Push Buttons
                        TabMain.TabPages.Remove(PageDescription);
                        Controls.Remove(PanelPush);
                        AcceptButton = null;
                        CancelButton = null;
                        break;
                    case ProdFormMode.Child:
                        // A child runs as a bare dialog without taskbar entry, icon or control
                        // box, and without the File and View menus or the agent and client pages.
                        ShowInTaskbar = false;
                        ShowIcon = false;
                        MinimizeBox = false;
                        MaximizeBox = false;
                        ControlBox = false;
                        MenuMain.Items.Remove(MainFile);
                        MenuMain.Items.Remove(MainView);
                        TabMain.TabPages.Remove(PageAgent);
                        TabMain.TabPages.Remove(PageClient);
                        break;
                }

                // Version Specific
                OnlineHelp = "Help\\Help_MPDA.html";
                OnlineTutor = "Help\\Tutor_MPDA.NETPresent";
                // When the tutorial file is missing under RPath, the tutorial command and its
                // separator are removed from the Help menu.
                if (!File.Exists(RPath + OnlineTutor))
                {
                    MainHelp.DropDown.Items.Remove(MainHelpTutorial);
                    MainHelp.DropDown.Items.Remove(MainHelpLine0);
                }

                // Storage
                TheStore.TheGate = ServiceGate;
                TheStore.TheBuild = UpdateBuild;
                TheStore.FileDir = "Storage";
                TheStore.CanDef = true;
                // The default store name comes from the settings file and is written back by
                // FormClosing, so it persists between runs.
                TheStore.DefName = Init.GetString("DefaultStore");
                // Each column is a heading and a packet path separated by a tab, such as "Agent"
                // read from Person/AgentNameReverse; the last entry, "Description", has no path
                // part.
                TheStore.Columns.Add("Agent\tPerson/AgentNameReverse");
                TheStore.Columns.Add("Client\tPerson/ClientNameReverse");
                TheStore.Columns.Add("Product\tProduct/ProductName");
                TheStore.Columns.Add("Premium\tIn/TextPremium");
                TheStore.Columns.Add("Description");

                // Load Profiles
                Cursor = Cursors.WaitCursor;

                // Load Profiles - Specific
                string name = "Product";
                if (p_mode == ProxyMode.Service)
                {
                    Profile.LoadService(the_parent, p_setup, ServiceURL, ServiceTimeout, ServiceGate, ServiceKey);
                }
                else
                {
                    // In Direct mode the Product resource is enumerated and only entries whose
                    // names start with "_" and end with ".XML" are read as profiles; names are
                    // upper-cased first, so "_abc.xml" matches and is loaded as "_ABC.XML".
                    ResFile RF = new ResFile();
                    ResFileDir RFD = RF.GetDir(RPath + name + ".NETRes");
                    foreach (ResFileDirEntry RFDE in RFD.Directory)
                    {
                        string entry = RFDE.Name.ToUpper();
                        if (entry.StartsWith("_") && entry.EndsWith(".XML"))
                        {
                            ResLoad RLp = new ResLoad();
                            Profile.MarkupIn(RLp.LoadString(RPath + name + ".NETRes|" + entry), "Profile");
                        }
                    }
                }
                // Setting Cursor to null restores the normal cursor after the wait cursor used
                // while loading profiles.
                Cursor = null;

                // Permissions
                if (ListIndex.Length > 0)
                {
                    // Parts are not trimmed, so "A, B" passes "A" and " B" to FilterByList.
                    string[] list = ListIndex.Split(',');
                    FilterByList(list);
                }
                // Product Permissions
                if (data_product.TestValue("ProductEnable"))
                {
                    // The caller's ProductEnable list is tab-separated and applied after the
                    // ListIndex filter, so a profile must pass both filters to remain.
                    string line = data_product.GetString("ProductEnable");
                    if (line.Length > 0)
                    {
                        string[] list = line.Split('\t');
                        FilterByList(list);
                    }
                }

                // Company Permission
                string company = data_product.GetString("CompanyIndex").Trim();
                // With no CompanyIndex in the packet, the company is taken from the first profile
                // whose Index equals ProductIndex, compared without regard to case; when nothing
                // matches, company stays empty and no company filter runs.
                if (company.Length <= 0)
                {
                    string product = data_product.GetString("ProductIndex").Trim();
                    if (product.Length > 0)
                    {
                        string[] list = Profile.ListRecord(string.Empty);
                        int llen = list.Length;
                        for (int lpos = 0; lpos < llen; lpos++)
                        {
                            if (string.Compare(Profile.GetString(list[lpos] + ".Index"), product, true) == 0)
                            {
                                company = Profile.GetString(list[lpos] + ".Company").Trim();
                                break;
                            }
                        }
                    }
                }
                // Every profile whose Company differs from the chosen one, ignoring case, is
                // dropped; for company "X" with profiles A (X) and B (Y), only A survives.
                if (company.Length > 0)
                {
                    string[] list = Profile.ListRecord(string.Empty);
                    int llen = list.Length;
                    for (int lpos = 0; lpos < llen; lpos++)
                    {
                        if (string.Compare(Profile.GetString(list[lpos] + ".Company"), company, true) != 0)
                            Profile.DropRecord(list[lpos]);
                    }
                }

                // Permissions Test
                if (Profile.ListRecord(string.Empty).Length == 0)
                {
                    // If filtering leaves no profiles, an error is shown and the result becomes
                    // Cancel, so the form is never displayed.
                    StringTable st = GetStringTable();
                    string head = st["ErrHeading"];
                    string mess = st["ErrFilter"];
                    MyMessageBox.Show(the_parent, mess, head, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, GetFontFactor(GetFontSize()), GetLangElement());
                    result = DialogResult.Cancel;
                }

                // Interim Setup
                if (result == DialogResult.None)
                {
                    // The caller's packets are copied into the form's own packets, and the
                    // caller's packets are written back only on OK below, so a cancelled form
                    // leaves them as they were.
                    DataProduct.Reset(); DataProduct.Import(data_product);
                    DataDescribe.Reset(); DataDescribe.Import(data_describe);
                    DataPerson.Reset(); DataPerson.Import(data_person);
                    DataIn.Reset(); DataIn.Import(data_in);
                    DataOptPrint.Reset(); DataOptPrint.Import(data_optprint);
                    switch (Mode)
                    {
                        case ProdFormMode.Applet:
                        case ProdFormMode.Stand:
                            // Only Stand calls TheStore.Make before StoreNew; a child instead
                            // opens on the description page and runs PushAll.
                            if (Mode == ProdFormMode.Stand) TheStore.Make();
                            StoreNew();
                            break;
                        case ProdFormMode.Child:
                            TabMain.SelectedTab = PageDescription;
                            PushAll();
                            break;
                    }

                    // Run
                    result = ShowDialog(the_parent);
                    // Ignore coming back from the dialog means an update was requested from inside
                    // the form, and the update runs after the form has closed.
                    if (result == DialogResult.Ignore)
                    {
                        if (DoInternetUpdate(the_parent)) { UpdateLast = DateTime.Now.Ticks; AppUpdate.LastSet(ServiceGate, UpdateBuild, UpdateLast); }
                    }
                    else if (result == DialogResult.OK)
                    {
                        // On OK every caller packet is reset and refilled, DataOut included, along
                        // with the canvas; my_graphs receives the same Graph objects held in
                        // GraphList.
                        data_product.Reset(); data_product.Import(DataProduct);
                        data_describe.Reset(); data_describe.Import(DataDescribe);
                        data_person.Reset(); data_person.Import(DataPerson);
                        data_in.Reset(); data_in.Import(DataIn);
                        data_out.Reset(); data_out.Import(DataOut);
                        data_optprint.Reset(); data_optprint.Import(DataOptPrint);
                        my_canvas.Reset(string.Empty); my_canvas.Import(TheCanvas);
                        my_graphs.Clear(); foreach (Graph g in GraphList) my_graphs.Add(g);
                    }
                }
            }

            // Done
            NoValue();
            // The settings file is saved on every path out of DoForm, including Cancel and the
            // update paths; a write failure is ignored.
            try { Init.FileSave(IPath + IName); }
            catch { }
            return result;
        }

        private void FormMPDA_Load(object sender, EventArgs e)
        {
            // The sizer is resolved before the saved window layout is applied from Init.
            ResolveSizer();
            Init.FormLoad(this);
        }

        private void FormMPDA_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Child Close
            switch (Mode)
            {
                case ProdFormMode.Stand:
                    // In Stand mode a false StoreResolve keeps the form open; in Child mode an OK
                    // close is cancelled when DoOutput fails, and Applet never cancels.
                    if (!StoreResolve()) e.Cancel = true;
                    break;
                case ProdFormMode.Child:
                    if (DialogResult == DialogResult.OK) { if (!DoOutput()) e.Cancel = true; }
                    break;
                case ProdFormMode.Applet:
                    break;
            }

            // Close Self
            if (!e.Cancel)
            {
                // Layout and the default store name are saved only when the close goes ahead; they
                // reach disk through the FileSave at the end of DoForm.
                Init.FormSave(this);
                Init.TokenSet("DefaultStore", TheStore.DefName);
            }
        }

        private void FormMPDA_Shown(object sender, EventArgs e)
        {
            // The AutoTutorial token is cleared whether or not it was true, so the tutorial opens
            // at most once per token set.
            if (Init.Exists("AutoTutorial"))
            {
                if (Init.GetBoolean("AutoTutorial")) ShowTutorial();
                Init.TokenClear("AutoTutorial");
            }
        }
    }
}
