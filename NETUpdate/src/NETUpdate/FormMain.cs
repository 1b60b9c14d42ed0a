/*
 * Runs a one-time update of the folder the program starts from. Main checks the command-line
 * arguments and shows the form. One second after load, the timer tick builds a list of every file
 * (relative name, date, size, CRC) and sends it to a SOAP gateway, which returns a script. The
 * script runs in a ScriptEngine filled with the nested ScriptCommand classes, which share one
 * Packet and append to its Activity and ErrorLog strings. Afterwards the program may show an error
 * dialog or start another program, writes a Base64-encoded XML log, and closes itself. Every
 * remote call goes through DoService, which signs the request and retries until it succeeds or the
 * user aborts.
 */
using System.Windows.Forms;

/////////////////////////////////////////////////////////////////////////////

namespace NETUpdate
{
	using System;
	using System.IO;
	using System.Text;
	using System.Drawing;
	using System.Xml;
	using System.Security.Cryptography;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Collections;
	using Library;

	///////////////////////////////////////////////////////////////////////

	/// <summary>Disconnected Form Mode of NETUpdate</summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox PictureLogo;
		private System.Windows.Forms.Label LabelStatus;
		/// <summary>
		/// The timer holds back the update work until the form has been shown. Its Tick handler
		/// runs the whole update exactly once.
		/// </summary>
		private System.Windows.Forms.Timer TimerMain;
		private System.ComponentModel.IContainer components;

		///////////////////////////////////////////////////////////////////

		private string RPath;			// Application startup path

		/// <summary>
		/// Comes from the first argument, or is 15000 if that argument cannot be parsed. Its only
		/// use is in the logged parameter line, because DoService sets its own 30000 ms timeout on
		/// the proxy.
		/// </summary>
		private int Timeout;			// HTTP Timeout
		/// <summary>
		/// Becomes the Url of the SOAP proxy on every DoService call.
		/// </summary>
		private string URL;				// HTTP web service
		/// <summary>
		/// Sent as the Gate element of each request. The data, INI and registry commands also use
		/// it to find their local storage.
		/// </summary>
		private string TheGate;			// Gateway

		/// <summary>
		/// Appended to the request XML only when hashing the signature. DoService never sends it on
		/// its own.
		/// </summary>
		private string TheKey;			// Verification key
		/// <summary>
		/// Sent as the Package Data attribute to choose the script. The commands also use it to
		/// locate per-build data and registry keys.
		/// </summary>
		private string BuildName;		// Build name
		/// <summary>
		/// Main always sets this to RPath. Every file command joins a script-relative name onto it
		/// with plain string concatenation.
		/// </summary>
		private string BuildPath;		// Build path

		/// <summary>
		/// Optional sixth argument. If empty, the script result decides what to launch. "Null" in
		/// any letter case launches nothing.
		/// </summary>
		private string App;				// External application

		/// <summary>
		/// Both proxy parameter objects are read once in the constructor. DoService then applies
		/// them to every new proxy through Setup.
		/// </summary>
		private ProxyParamMachine ParamMachine;
		private ProxyParamUser ParamUser;

		///////////////////////////////////////////////////////////////////

		/// <summary>Initialize a new FormMain</summary>
		public FormMain()
		{
			InitializeComponent();

			// RPath
			AssemblyInfo ai = new AssemblyInfo();
			RPath = ai.RPath;

			// Initial variables
			Timeout = 0;			// HTTP Timeout
			URL = String.Empty;		// HTTP web service
			TheGate = String.Empty;	// Gateway

			TheKey = String.Empty;		// Verification key
			BuildName = String.Empty;	// Build name
			BuildPath = String.Empty;	// Build path

			App = String.Empty;			// External application

			// Both Read calls happen before Main fills in the arguments, so proxy settings do not
			// depend on the command line.
			ParamMachine = new ProxyParamMachine();
			ParamMachine.Read();

			ParamUser = new ProxyParamUser();
			ParamUser.Read();
		}

		/// <summary>Clean up any resources being used</summary>
		protected override void Dispose(bool disposing)
		{
			// components owns TimerMain, which was created with it in InitializeComponent.
			// Disposing components therefore also disposes the timer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Generated Code

		/// <summary>Required method for Designer support</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
			this.PictureLogo = new System.Windows.Forms.PictureBox();
			this.LabelStatus = new System.Windows.Forms.Label();
			this.TimerMain = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// PictureLogo
			// 
			this.PictureLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PictureLogo.Image = ((System.Drawing.Image)(resources.GetObject("PictureLogo.Image")));
			this.PictureLogo.Location = new System.Drawing.Point(4, 4);
			this.PictureLogo.Name = "PictureLogo";
			this.PictureLogo.Size = new System.Drawing.Size(400, 144);
			this.PictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.PictureLogo.TabIndex = 0;
			this.PictureLogo.TabStop = false;
			// 
			// LabelStatus
			// 
			this.LabelStatus.Location = new System.Drawing.Point(4, 152);
			this.LabelStatus.Name = "LabelStatus";
			this.LabelStatus.Size = new System.Drawing.Size(400, 20);
			this.LabelStatus.TabIndex = 1;
			// 
			// TimerMain
			// 
			this.TimerMain.Tick += new System.EventHandler(this.TimerMain_Tick);
			// 
			// FormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(408, 174);
			this.Controls.Add(this.LabelStatus);
			this.Controls.Add(this.PictureLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Internet Update";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>The main entry point for the application</summary>
		[STAThread]
		static void Main(string[] parameters)
		{
			// cancel stops Application.Run for bad argument counts. In those cases the form is
			// constructed but never shown.
			bool cancel = false;

			// Create form
			FormMain form = new FormMain();

			// Only 5 or 6 arguments start the update. Zero gives a usage message. Any other count,
			// for example 4 or 7, gives the invalid-count message.
			switch (parameters.Length)
			{
				case 0:
					// Usage instructions
					MessageBox.Show(
						"This program must be invoked\r\n" +
						"from another qualified program.",
						"Internet Update",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					cancel = true;
					break;

				case 5: case 6:
					// Gather parameters
					try
					{
						// A value such as "abc" or one too large for an int makes Convert throw,
						// and the catch below substitutes 15000.
						form.Timeout = Convert.ToInt32(parameters[0]);
					}
					catch
					{
						form.Timeout = 15000;
					}
					form.URL = parameters[1];
					form.TheGate = parameters[2];

					form.TheKey = parameters[3];
					form.BuildName = parameters[4];
					// BuildPath is not taken from the arguments. The update always works on the
					// program's own folder.
					form.BuildPath = form.RPath;

					// The sixth argument is optional. Without it App stays empty, and the tick
					// handler falls back to the script's return value.
					if (parameters.Length > 5)
					{
						form.App = parameters[5];
					}
					break;

				default:
					// Invalid number of parameters
					MessageBox.Show("Invalid number of parameters.",
						"Internet Update",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					cancel = true;
					break;
			}

			// Run program
			if (!cancel)
			{
				Application.Run(form);
			}
		}

		///////////////////////////////////////////////////////////////////
		///////////////////////////////////////////////////////////////////

		private void FormMain_Load(object sender, System.EventArgs e)
		{
			// Abort marks the work as unfinished, so FormMain_Closing asks for confirmation. The
			// tick handler sets OK just before calling Close.
			DialogResult = DialogResult.Abort;

			// Start up process
			TimerMain.Interval = 1000;
			// A one-second interval lets the form paint before the synchronous work starts in the
			// first tick.
			TimerMain.Enabled = true;
			DoStatus("Initialize");
		}

		private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only a close that happens while the result is still Abort asks the user. Answering
			// No cancels the close. Answering Yes lets the form close during the update.
			if (DialogResult == DialogResult.Abort)
			{
				if (MessageBox.Show(this,
					"It is strongly recommended that you allow\r\n" +
					"this program to finish without interruption.\r\n\r\n" +
					"Are you sure you want to quit?",
					"Confirm", MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning)
					== DialogResult.No)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>Main process code</summary>
		private void TimerMain_Tick(object sender, System.EventArgs e)
		{
			// The timer is switched off at once because DoStatus calls Application.DoEvents. A
			// further tick delivered during the work then fails this check and does nothing.
			if (TimerMain.Enabled)
			{
				TimerMain.Enabled = false;

				// Clear temporaries
				string act_log = String.Empty;
				string err_log = String.Empty;
				string err_fatal = String.Empty;
				string exec = String.Empty;

				try
				{
					// BuildPath is both the root and the starting folder, so the relative names
					// are relative to the build folder. The same inventory string is later passed
					// to the engine as build_data.
					string res = ReadFolder(BuildPath, BuildPath);

					DoStatus("Request script \"" + BuildName + "\"");
					string parameters = "<Package Data=\"" + BuildName + "\" />" + res;
					// BuildName and the inventory go into the Parameter element of the request.
					// DoService returns only after a response without an Error element, or
					// rethrows if the user aborts.
					XmlDocument doc = DoService(TheGate, TheKey, "Update", "GetScript", parameters);

					// Get script
					string script = String.Empty;
					// The script is the value of the first text child of Data/Script. If there is
					// no text child, an empty script runs. If the element is missing, the
					// resulting exception ends up in the catch below as a fatal error.
					XmlNodeList nodes = doc["Data"]["Script"].ChildNodes;
					int nodesMax = nodes.Count;
					for (int i = 0; i < nodesMax; i++)
					{
						if (nodes[i].NodeType == XmlNodeType.Text)
						{
							script = nodes[i].Value;
							break;
						}
					}

					// Create packet
					Packet bank = new Packet();
					// Both keys are seeded as empty strings so that every command can append to
					// them through GetString.
					bank["Activity"] = String.Empty;
					bank["ErrorLog"] = String.Empty;

					// Assign script
					ScriptEngine engine = GetEngine(TheGate, TheKey, BuildName, BuildPath, res,
						new CallbackStatus(DoStatus),
						new CallbackService(DoService),
						new CallbackEngine(GetEngine));
					// The return value matters only when no error was logged and App is empty. A
					// string result then names a file in BuildPath to start.
					object result = engine.Process(script, bank);

					// Store activity and error log
					act_log = bank.GetString("Activity");
					err_log = bank.GetString("ErrorLog");

					// Check for error log
					if (err_log.Length > 0)
					{
						FormErrLog dlg = new FormErrLog(err_log);
						dlg.ShowDialog(this);
					}
					else
					{
						// Check for external application
						if (App.Length > 0)
						{
							// Check for null
							if (String.Compare(App, "Null", true) != 0)
							{
								exec = App;
							}
						}
						else
						{
							// For example, with BuildPath "C:\B\" and a script result of
							// "App.exe", exec becomes "C:\B\App.exe". A non-string result launches
							// nothing.
							if (result is string)
							{
								exec = BuildPath + result.ToString();
							}
						}
					}
				}
				catch (Exception error)
				{
					// The message may come from the server's Error attribute, which DoService
					// rethrows after an abort, or from any local failure. It is kept for the
					// ErrorFatal section of the log.
					string message = error.Message;
					err_fatal = message;

					// Only a message that contains both "Package" and "not found" gives the
					// retired-software notice. Every other message goes to FormErrFatal.
					if ((message.IndexOf("Package") != -1)
						&& (message.IndexOf("not found") != -1))
					{
						string title = "Error";
						string prompt =
							"This software has been retired.\r\n\r\n" +
							"Please uninstall it, then contact\r\n" +
							"your provider for a new version.";
						MessageBox.Show(this, prompt, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						FormErrFatal dlg = new FormErrFatal(message);
						dlg.ShowDialog(this);
					}
				}

				// Completed
				DoStatus("Complete");
				// The arguments are rebuilt tab-separated in command-line order, with App added
				// only when present. Because the parsed Timeout is used, a bad first argument is
				// logged as 15000.
				string my_param = Timeout.ToString() + "\t" + URL + "\t" + TheGate + "\t" + TheKey + "\t" + BuildName;
				if (App.Length > 0)
				{
					my_param += "\t" + App;
				}
				// The log is written on every path, including after a fatal error. This happens
				// before any program is started.
				DoLog(my_param, act_log, err_log, err_fatal);

				// Execute
				if (exec.Length > 0)
				{
					// The launch happens only after the log file has been written and the status
					// shows Complete.
					Process.Start(exec);
				}

				// Exit
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>Build XML list of files using recursive technique</summary>
		private string ReadFolder(string rpath, string fpath)
		{
			// rpath stays the root through the recursion, while fpath is the folder being listed.
			// Files come before subfolders, and an empty folder adds nothing.
			string text = String.Empty;
		
			// Collect files
			string[] files = Directory.GetFiles(fpath, "*.*");
			foreach (string file in files)
			{
				// Defaults
				bool process = true;

				// Check if executable
				if (file == Application.ExecutablePath)
				{
					// The running executable is left out of the list. The test is an exact,
					// case-sensitive string comparison against Application.ExecutablePath.
					process = false;
				}

				// Process file
				if (process)
				{
					// Calculate relative file
					string relFile = file.Substring(rpath.Length);

					// Process
					DoStatus("Read " + relFile);

					// Read file
					DateTime fileDate = File.GetLastWriteTime(file);
					// The whole file is read into memory with one Read call. The buffer size is
					// the stream length cast to int.
					FileStream fs = new FileStream(file,
						FileMode.Open, FileAccess.Read);
					int fileSize = (int)fs.Length;
					byte[] fileData = new byte[fileSize];
					fs.Read(fileData, 0, fileSize);
					fs.Close();

					// Compute CRC
					int size = fileSize;
					// The CRC covers the full file contents. MyFileUpdate uses the same Start,
					// DoData, Stop sequence to check downloaded data.
					CRC32 cs = new CRC32();
					cs.Start();
					cs.DoData(fileData, fileSize);
					cs.Stop();
					long crc = cs.CRC;

					// Create segment
					text += "<File Name=\"" + relFile +
						"\" Date=\"" + fileDate.ToString("G") +
						"\" Size=\"" + size.ToString() +
						"\" CRC=\"" + crc.ToString() + "\" />\r\n";
				}
			}

			// Collect sub-folders
			string[] folders = Directory.GetDirectories(fpath, "*.*");
			// A separator is appended to each subfolder path. For example, with rpath "C:\B\",
			// folder "C:\B\sub" becomes "C:\B\sub\" and its file "C:\B\sub\a.txt" is listed as
			// "sub\a.txt".
			foreach (string folder in folders)
			{
				// Collect files
				text += ReadFolder(rpath, folder + Path.DirectorySeparatorChar);
			}

			return text;
		}

		/// <summary>Set status</summary>
		private void DoStatus(string text)
		{
			// Application.DoEvents repaints the label during long synchronous work. It also
			// handles other pending messages, such as a close request or a timer tick.
			LabelStatus.Text = text;
			Application.DoEvents();
		}

		/// <summary>Return path after making sure it lies inside the base folder</summary>
		private static string InFolder(string basePath, string path)
		{
			// Both paths are normalized with GetFullPath, and an empty path counts as ".". The
			// root always ends with a separator, so a sibling folder cannot pass. For example,
			// base "C:\B" and path "C:\Bad\x" give "C:\Bad\x\", which does not start with "C:\B\".
			string sep = Path.DirectorySeparatorChar.ToString();
			string root = Path.GetFullPath(basePath.Length > 0 ? basePath : ".");
			if (!root.EndsWith(sep))
			{
				root += sep;
			}
			string full = Path.GetFullPath(path.Length > 0 ? path : ".");
			// A separator is added to full so the base folder itself passes the test. The
			// comparison ignores case. "C:\B\..\x.txt" normalizes to "C:\x.txt" and throws.
			if (!(full + sep).StartsWith(root, StringComparison.OrdinalIgnoreCase))
			{
				throw new Exception("Invalid file name \"" + path + "\"");
			}
			// The caller gets back the path exactly as passed in, not its normalized form. The
			// check only decides whether the call throws.
			return path;
		}

		/// <summary>Write LOG file</summary>
		private void DoLog(string my_param, string act_log, string err_log, string err_fatal)
		{
			// Create XML file
			UTF8Encoding enc = new UTF8Encoding();

			// Create XML text document
			string text = String.Empty;

			// Create first tag
			text += "<NETUpdate>\r\n";

			// Output to text
			text += "\t<Parameter>\r\n" + Convert.ToBase64String(enc.GetBytes(my_param)) + "\r\n\t</Parameter>\r\n";

			// Output to text
			if (act_log.Length > 0)
			{
				// Each section holds the UTF-8 bytes of its text in Base64. Tabs, line breaks and
				// markup characters in the logs therefore cannot break the XML. Empty logs leave
				// their section out.
				text += "\t<Activity>\r\n" + Convert.ToBase64String(enc.GetBytes(act_log)) + "\r\n\t</Activity>\r\n";
			}

			// Output to text
			if (err_log.Length > 0)
			{
				text += "\t<ErrorLog>\r\n" + Convert.ToBase64String(enc.GetBytes(err_log)) + "\r\n\t</ErrorLog>\r\n";
			}

			// Output to text
			if (err_fatal.Length > 0)
			{
				text += "\t<ErrorFatal>\r\n" + Convert.ToBase64String(enc.GetBytes(err_fatal)) + "\r\n\t</ErrorFatal>\r\n";
			}

			// Create second tag
			text += "</NETUpdate>\r\n";

			// Set up as encoding
			byte[] data = enc.GetBytes(text);
			// The whole document is built as one string and encoded once before it is written.
			int max = data.Length;

			// Create file name
			string fileName = this.RPath + "NETUpdate.XML";

			// Remove protected
			if (File.Exists(fileName))
			{
				// The attribute is XORed only after checking that ReadOnly is set, so the XOR
				// always clears the flag and never sets it.
				if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					File.SetAttributes(fileName,
						File.GetAttributes(fileName) ^ FileAttributes.ReadOnly);
				}
			}

			// Open output file
			FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);

			// Transfer from memory to file
			fs.Write(data, 0, max);

			// Close file
			fs.Close();
		}

		/// <summary>Remote web method invocation</summary>
		private XmlDocument DoService(string the_gate, string the_key, string the_service, string the_command, string parameters)
		{
			// Collect parameters
			string xml =
				"<Data>\r\n" +
				"	<Gate Data=\"" + the_gate + "\" />\r\n" +
				"	<Service Data=\"" + the_service + "\" />\r\n" +
				"	<Command Data=\"" + the_command + "\" />\r\n" +
				"	<Parameter>\r\n" +
				parameters +
				"	</Parameter>\r\n" +
				"</Data>\r\n";

			// Collapse
			xml = MyXMLText.Collapse(xml);

			// Encoding
			UTF8Encoding ue = new UTF8Encoding();

			// Produce signature
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			// The signature is the Base64 of the MD5 hash of the UTF-8 bytes of the collapsed XML
			// followed by the key. Collapsing first makes the hash cover exactly the text that is
			// sent.
			string sign = Convert.ToBase64String(md5.ComputeHash(ue.GetBytes(xml + the_key)));

			// Produce XML
			XmlDocument xmlResp = new XmlDocument();
			// With no resolver, loading the response never fetches external DTDs or entities.
			xmlResp.XmlResolver = null;

			// Call service
			ManagerSoap ms = new ManagerSoap();
			ms.Url = this.URL;
			// The call timeout is fixed at 30000 ms, whatever value the Timeout field holds.
			ms.Timeout = 30000;
			ParamMachine.Setup(ms);
			ParamUser.Setup(ms);

			// Retry until success
			bool success = false;
			// Each attempt resends the same xml and sign. The response document is cleared first,
			// so a half-loaded response from a failed attempt does not remain.
			while (!success)
			{
				// Clean up
				xmlResp.RemoveAll();

				try
				{
					// Service
					xmlResp.LoadXml(ms.Service(xml, sign));

					// Check for error
					if (xmlResp["Data"]["Error"] != null)
					{
						// An Error element in the response becomes an exception carrying its Data
						// attribute. The catch then treats it like a transport failure and lets
						// the user retry.
						throw new Exception(xmlResp["Data"]["Error"].GetAttribute("Data"));
					}

					// Success
					success = true;
				}
				catch
				{
					// Failure screen
					FormRetryFail form = new FormRetryFail();
					// Only Abort rethrows the original exception to the caller. Any other dialog
					// result loops and calls the service again.
					if (form.ShowDialog(this) == DialogResult.Abort)
					{
						throw;
					}
				}

				// Check events
				Application.DoEvents();
			}
			// The caller gets a document whose root is Data and reads its own child element, such
			// as Script or Update.
			return xmlResp;
		}

		/// <summary>Create script engine with all commands</summary>
		private ScriptEngine GetEngine(string the_gate, string the_key, string build_name, string build_path, string build_data, CallbackStatus do_status, CallbackService do_service, CallbackEngine get_engine)
		{
			// Create handlers
			MyFileExist eFileExist = new MyFileExist();
			// Every call builds fresh command instances bound to the given gate, key, build and
			// callbacks. A nested script therefore works against its own package without changing
			// the outer engine.
			eFileExist.BuildPath = build_path;

			MyFileDelete eFileDelete = new MyFileDelete();
			eFileDelete.BuildPath = build_path;
			eFileDelete.DoStatus += do_status;

			MyFileRename eFileRename = new MyFileRename();
			eFileRename.BuildPath = build_path;

			MyFileUpdate eFileUpdate = new MyFileUpdate();
			eFileUpdate.TheGate = the_gate;
			eFileUpdate.TheKey = the_key;
			eFileUpdate.BuildName = build_name;
			eFileUpdate.BuildPath = build_path;
			eFileUpdate.DoStatus += do_status;
			eFileUpdate.DoService += do_service;

			MyDataExist eDataExist = new MyDataExist();
			eDataExist.TheGate = the_gate;
			eDataExist.BuildName = build_name;

			MyDataDelete eDataDelete = new MyDataDelete();
			eDataDelete.TheGate = the_gate;
			eDataDelete.BuildName = build_name;
			eDataDelete.DoStatus += do_status;

			MyDataRename eDataRename = new MyDataRename();
			eDataRename.TheGate = the_gate;
			eDataRename.BuildName = build_name;

			MyDataExtract eDataExtract = new MyDataExtract();
			eDataExtract.TheGate = the_gate;
			eDataExtract.BuildName = build_name;
			eDataExtract.BuildPath = build_path;
			eDataExtract.DoStatus += do_status;

			MyRollData eRollData = new MyRollData();
			eRollData.TheGate = the_gate;
			eRollData.BuildName = build_name;

			MyRollRegistry eRollRegistry = new MyRollRegistry();
			eRollRegistry.TheGate = the_gate;
			eRollRegistry.BuildName = build_name;

			InitTokenGet eInitTokenGet = new InitTokenGet();
			eInitTokenGet.TheGate = the_gate;
			eInitTokenGet.BuildName = build_name;

			InitTokenSet eInitTokenSet = new InitTokenSet();
			eInitTokenSet.TheGate = the_gate;
			eInitTokenSet.BuildName = build_name;

			RegistryGet eRegistryGet = new RegistryGet();
			eRegistryGet.TheGate = the_gate;
			eRegistryGet.BuildName = build_name;

			RegistrySet eRegistrySet = new RegistrySet();
			eRegistrySet.TheGate = the_gate;
			eRegistrySet.BuildName = build_name;

			// The desktop commands need no build settings. Their paths come from WorkPath.Desktop.
			MyDeskExist eDeskExist = new MyDeskExist();
			MyDeskDelete eDeskDelete = new MyDeskDelete();

			MyDeskUpdate eDeskUpdate = new MyDeskUpdate();
			eDeskUpdate.BuildPath = build_path;

			MyExternal eExternal = new MyExternal();
			eExternal.BuildPath = build_path;

			// This command is the only one that receives all three callbacks and the inventory,
			// because it fetches and runs a second script.
			MyCoLoUpdate eCoLoUpdate = new MyCoLoUpdate();
			eCoLoUpdate.TheGate = the_gate;
			eCoLoUpdate.TheKey = the_key;
			eCoLoUpdate.BuildPath = build_path;
			eCoLoUpdate.BuildData = build_data;
			eCoLoUpdate.DoStatus += do_status;
			eCoLoUpdate.DoService += do_service;
			eCoLoUpdate.GetEngine += get_engine;

			// Create engine
			ScriptEngine engine = new ScriptEngine();
			engine.Command(eFileExist);
			engine.Command(eFileDelete);
			engine.Command(eFileRename);
			engine.Command(eFileUpdate);

			engine.Command(eDataExist);
			engine.Command(eDataDelete);
			engine.Command(eDataRename);
			engine.Command(eDataExtract);

			engine.Command(eRollData);
			engine.Command(eRollRegistry);

			engine.Command(eInitTokenGet);
			engine.Command(eInitTokenSet);

			engine.Command(eRegistryGet);
			engine.Command(eRegistrySet);

			engine.Command(eDeskExist);
			engine.Command(eDeskDelete);
			engine.Command(eDeskUpdate);

			engine.Command(eExternal);

			engine.Command(eCoLoUpdate);

			// Return the engine
			return engine;
		}

		/// <summary>Perform FileExist operation</summary>
		protected class MyFileExist : ScriptCommand
		{
			public string BuildPath;

			public override string Keyword
			{
				get { return "FileExist"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FILE:<file> TO:<variable>

				if (words.Count == 2)
				{
					// The name is resolved under BuildPath. If it points outside BuildPath,
					// InFolder throws out of Process instead of writing to ErrorLog.
					string fileName = InFolder(BuildPath, BuildPath + GetString((TextParseWord)words[0], bank));
					object value = false;

					// Find file exist
					if (File.Exists(fileName))
					{
						value = true;
					}
					// The variable named by the second word receives the boxed boolean true or
					// false.
					SetVariable((TextParseWord)words[1], bank, value);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform FileDelete operation</summary>
		protected class MyFileDelete : ScriptCommand
		{
			public string BuildPath;
			public CallbackStatus DoStatus;

			public override string Keyword
			{
				get { return "FileDelete"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FILE:<file mask>

				if (words.Count == 1)
				{
					string fileCmd = BuildPath + GetString((TextParseWord)words[0], bank);
					// The text is split at its last slash or backslash into a folder and a file
					// mask. With BuildPath "C:\B\" and "old\*.tmp", fileDir is "C:\B\old\" and
					// fileSel is "*.tmp".
					int index = fileCmd.LastIndexOfAny(new char[] { '\\', '/' });

					// Only the folder part is checked with InFolder. The mask is handed to
					// Directory.GetFiles.
					string fileDir = InFolder(BuildPath, fileCmd.Substring(0, index + 1));
					string fileSel = fileCmd.Substring(index + 1);
					string[] files = Directory.GetFiles(fileDir, fileSel);
					foreach (string f in files)
					{
						string name = Path.GetFileName(f);

						// Show status
						DoStatus("Delete " + name);

						// Delete file
						try
						{
							// Each file is handled separately. A failure is added to ErrorLog and
							// the loop goes on with the next file.
							if ((File.GetAttributes(f) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								File.SetAttributes(f,
									File.GetAttributes(f) ^ FileAttributes.ReadOnly);
							}
							File.Delete(f);
							bank["Activity"] = bank.GetString("Activity") + "Delete file \"" + name + "\"\r\n";
						}
						catch (Exception x)
						{
							bank["ErrorLog"] = bank.GetString("ErrorLog") + "Cannot delete file \"" + name + "\" {" + x.Message + "}\r\n";
						}
					}
					// The status label is cleared once the last matching file is done, even if no
					// file matched.
					DoStatus(String.Empty);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform FileRename operation</summary>
		protected class MyFileRename : ScriptCommand
		{
			public string BuildPath;

			public override string Keyword
			{
				get { return "FileRename"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FROM:<file> TO:<file>

				if (words.Count == 2)
				{
					string fileFrom = GetString((TextParseWord)words[0], bank);
					string fileTo = GetString((TextParseWord)words[1], bank);

					// Both names must resolve under BuildPath, or InFolder throws before anything
					// is moved.
					string file1 = InFolder(BuildPath, BuildPath + fileFrom);
					string file2 = InFolder(BuildPath, BuildPath + fileTo);

					// Find file exist
					if (File.Exists(file1))
					{
						// Transfer file
						try
						{
							File.Move(file1, file2);
							bank["Activity"] = bank.GetString("Activity") + "Rename file \"" + fileFrom + "\" to \"" + fileTo + "\" \r\n";
						}
						catch (Exception x)
						{
							bank["ErrorLog"] = bank.GetString("ErrorLog") + "Cannot rename file \"" + fileFrom + "\" to \"" + fileTo + "\" {" + x.Message + "}\r\n";
						}
					}
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform FileUpdate operation</summary>
		protected class MyFileUpdate : ScriptCommand
		{
			public string TheGate;
			public string TheKey;
			public string BuildName;
			public string BuildPath;
			public CallbackStatus DoStatus;
			public CallbackService DoService;

			public override string Keyword
			{
				get { return "FileUpdate"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FILE:<file> TAG:<tag> DATE:<date> SIZE:<size> CRC:<crc>

				if (words.Count == 5)
				{
					string cmd_file = GetString((TextParseWord)words[0], bank);
					string cmd_tag = GetString((TextParseWord)words[1], bank);
					DateTime cmd_date = GetDateTime((TextParseWord)words[2], bank);
					GetInt64((TextParseWord)words[3], bank);	// cmd_size
					long cmd_crc = GetInt64((TextParseWord)words[4], bank);

					// Update the file
					DoStatus("Request " + cmd_file);
					string parameters =
						"<Package Data=\"" + BuildName + "\" />" +
						"<File Data=\"" + cmd_file + "\" />" +
						"<Tag Data=\"" + cmd_tag + "\" />";
					// The file is requested by package, file name and tag. The response contains
					// the encoded content as text under Data/Update.
					XmlDocument doc = DoService(TheGate, TheKey, "Update", "GetUpdate", parameters);

					// Get update
					string targ = String.Empty;
					XmlNodeList nodes = doc["Data"]["Update"].ChildNodes;
					int nodesMax = nodes.Count;
					for (int i = 0; i < nodesMax; i++)
					{
						if (nodes[i].NodeType == XmlNodeType.Text)
						{
							targ = nodes[i].Value;
							break;
						}
					}

					// Update
					DoStatus("Update " + cmd_file);
					ArrayList decoders = new ArrayList();
					// The header prefix at the start of the text picks the decoder. Index 0 means
					// plain Base64, and index 1 means Base64 followed by CompLZW.CompOut. The
					// prefix is removed before decoding.
					decoders.Add("$Build_1.0_Mode_0$");
					decoders.Add("$Build_1.0_Mode_1$");
					int decoderIndex = -1;
					for (int i = 0; i < decoders.Count; i++)
					{
						string s1 = (string)decoders[i];
						if (targ.StartsWith(s1))
						{
							targ = targ.Substring(s1.Length);
							decoderIndex = i;
							break;
						}
					}

					byte[] data;
					switch (decoderIndex)
					{
						case 0:
							data = Convert.FromBase64String(targ);
							break;

						case 1:
							data = CompLZW.CompOut(Convert.FromBase64String(targ));
							break;

						default:
							// An unknown header throws out of Process instead of writing to
							// ErrorLog.
							throw new Exception("Cannot decode file \"" + cmd_file + "\" {Unknown header}");
					}
					int dataMax = data.Length;

					// Validate CRC
					CRC32 cs = new CRC32();
					cs.Start();
					cs.DoData(data, dataMax);
					cs.Stop();
					// The CRC of the decoded bytes must match the value given in the script. On a
					// mismatch the method throws before anything is written to disk.
					if (cs.CRC != cmd_crc)
					{
						throw new Exception("Cannot decode file \"" + cmd_file + "\" {CRC mismatch}");
					}

					// The target is checked against BuildPath only after download and CRC check,
					// just before the parent folder is created.
					string fileName = InFolder(BuildPath, BuildPath + cmd_file);
					try
					{
						// The parent folder, everything before the last separator, is created if
						// it does not exist.
						Directory.CreateDirectory(fileName.Substring(0, fileName.LastIndexOfAny(new char[] { '\\', '/' })));
						if (File.Exists(fileName))
						{
							if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								File.SetAttributes(fileName,
									File.GetAttributes(fileName) ^ FileAttributes.ReadOnly);
							}
						}
						FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
						fs.Write(data, 0, dataMax);
						fs.Close();

						// Set file times
						File.SetCreationTime(fileName, cmd_date);
						File.SetLastWriteTime(fileName, cmd_date);
						File.SetLastAccessTime(fileName, cmd_date);
						bank["Activity"] = bank.GetString("Activity") + "Update file \"" + cmd_file + "\" \r\n";
					}
					catch (Exception x)
					{
						// Errors while writing the file or setting its times go to ErrorLog.
						// Decode and CRC failures above throw instead.
						bank["ErrorLog"] = bank.GetString("ErrorLog") + "Cannot update file " + cmd_file + " {" + x.Message + "}\r\n";
					}
					DoStatus(String.Empty);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform DataExist operation</summary>
		protected class MyDataExist : ScriptCommand
		{
			public string TheGate;
			public string BuildName;

			public override string Keyword
			{
				get { return "DataExist"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FILE:<file> TO:<variable>

				if (words.Count == 2)
				{
					// The base is the local folder that WorkPath.FolderBuild gives for the current
					// gate and build, not BuildPath.
					string fileLoc = WorkPath.FolderBuild(WorkPathType.Local, TheGate, BuildName);
					string fileName = InFolder(fileLoc, fileLoc + GetString((TextParseWord)words[0], bank));
					object value = false;

					// Find file exist
					if (File.Exists(fileName))
					{
						value = true;
					}
					SetVariable((TextParseWord)words[1], bank, value);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform DataDelete operation</summary>
		protected class MyDataDelete : ScriptCommand
		{
			public string TheGate;
			public string BuildName;
			public CallbackStatus DoStatus;

			public override string Keyword
			{
				get { return "DataDelete"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FILE:<file mask>

				if (words.Count == 1)
				{
					string fileLoc = WorkPath.FolderBuild(WorkPathType.Local, TheGate, BuildName);
					string fileCmd = fileLoc + GetString((TextParseWord)words[0], bank);
					int index = fileCmd.LastIndexOfAny(new char[] { '\\', '/' });

					// Like FileDelete, but the folder and mask are split from a name relative to
					// the local data folder, and the folder is checked against that data folder.
					string fileDir = InFolder(fileLoc, fileCmd.Substring(0, index + 1));
					string fileSel = fileCmd.Substring(index + 1);
					string[] files = Directory.GetFiles(fileDir, fileSel);
					foreach (string f in files)
					{
						string name = Path.GetFileName(f);

						// Show status
						DoStatus("Delete " + name);

						// Delete file
						try
						{
							if ((File.GetAttributes(f) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								File.SetAttributes(f,
									File.GetAttributes(f) ^ FileAttributes.ReadOnly);
							}
							File.Delete(f);
							bank["Activity"] = bank.GetString("Activity") + "Delete file \"" + name + "\" \r\n";
						}
						catch (Exception x)
						{
							bank["ErrorLog"] = bank.GetString("ErrorLog") + "Cannot delete file " + name + " {" + x.Message + "}\r\n";
						}
					}
					DoStatus(String.Empty);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform DataRename operation</summary>
		protected class MyDataRename : ScriptCommand
		{
			public string TheGate;
			public string BuildName;

			public override string Keyword
			{
				get { return "DataRename"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FROM:<file> TO:<file>

				if (words.Count == 2)
				{
					string fileLoc = WorkPath.FolderBuild(WorkPathType.Local, TheGate, BuildName);
					string fileFrom = GetString((TextParseWord)words[0], bank);
					string fileTo = GetString((TextParseWord)words[1], bank);

					// Both names must resolve under the local data folder. A missing source does
					// nothing, and a failed move is logged to ErrorLog.
					string file1 = InFolder(fileLoc, fileLoc + fileFrom);
					string file2 = InFolder(fileLoc, fileLoc + fileTo);

					// Find file exist
					if (File.Exists(file1))
					{
						// Transfer file
						try
						{
							File.Move(file1, file2);
							bank["Activity"] = bank.GetString("Activity") + "Rename file \"" + fileFrom + "\" to \"" + fileTo + "\" \r\n";
						}
						catch (Exception x)
						{
							bank["ErrorLog"] = bank.GetString("ErrorLog") + "Cannot rename file \"" + fileFrom + "\" to \"" + fileTo + "\" {" + x.Message + "}\r\n";
						}
					}
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform DataExtract operation</summary>
		protected class MyDataExtract : ScriptCommand
		{
			public string TheGate;
			public string BuildName;
			public string BuildPath;
			public CallbackStatus DoStatus;

			public override string Keyword
			{
				get { return "DataExtract"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE DATA:<data> RESOURCE:<file>

				if (words.Count == 2)
				{
					// The first word is both the entry name inside the resource and the file name
					// it gets in the data folder. The second word is the resource file under
					// BuildPath.
					string fileLoc = WorkPath.FolderBuild(WorkPathType.Local, TheGate, BuildName);
					string fileFrom = GetString((TextParseWord)words[0], bank);

					// Show status
					DoStatus("Extract " + fileFrom);

					// Produce file name
					string fileTo = InFolder(BuildPath, BuildPath + GetString((TextParseWord)words[1], bank));

					try
					{
						// Make the data available
						if (File.Exists(fileTo))
						{
							ResLoad rl = new ResLoad();

							// Extract the file
							string file1 = Path.GetTempFileName();
							// The entry, addressed as "resource|name", is extracted to a new
							// temporary file and then moved into place.
							rl.Extract(fileTo + "|" + fileFrom, file1);

							string file2 = InFolder(fileLoc, fileLoc + fileFrom);

							try
							{
								// Replace existing with extracted
								if (File.Exists(file2))
								{
									// Set the file to normal
									if ((File.GetAttributes(file2) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
									{
										File.SetAttributes(file2,
											File.GetAttributes(file2) ^ FileAttributes.ReadOnly);
									}
									// An existing target is deleted first because File.Move does
									// not overwrite.
									File.Delete(file2);
								}

								// Move the file
								File.Move(file1, file2);

								// Set new file creation time
								File.SetCreationTime(file2, rl.Date);
								File.SetLastWriteTime(file2, rl.Date);
								File.SetLastAccessTime(file2, rl.Date);
								bank["Activity"] = bank.GetString("Activity") + "Extract data \"" + fileFrom + "\" \r\n";
							}
							catch (Exception x)
							{
								// Failures while replacing the target are only logged. The outer
								// catch wraps every other failure, including the not-found
								// exception below, into one exception naming both the entry and
								// the resource.
								bank["ErrorLog"] = bank.GetString("ErrorLog") + "Cannot extract data \"" + fileFrom + "\" {" + x.Message + "}\r\n";
							}
						}
						else
						{
							throw new Exception("File \"" + fileTo + "\" not found");
						}
					}
					catch (Exception x)
					{
						throw new Exception("Cannot extract data \"" + fileFrom + "\" from resource \"" + fileTo + "\" {" + x.Message + "}");
					}
					// Clearing the status is skipped when the outer catch throws.
					DoStatus(String.Empty);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform RollData operation</summary>
		protected class MyRollData : ScriptCommand
		{
			public string TheGate;
			public string BuildName;

			public override string Keyword
			{
				get { return "RollData"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FOLD:<folder> TO:<folder> TYPE:<boolean>

				if (words.Count == 3)
				{
					// The first two words name a gate and a build, which give the target data
					// folder. The third word decides whether existing target files are replaced.
					string path1 = GetString((TextParseWord)words[0], bank);
					string path2 = GetString((TextParseWord)words[1], bank);
					bool over = GetBoolean((TextParseWord)words[2], bank);

					string dataLoc = WorkPath.FolderBuild(WorkPathType.Local, TheGate, BuildName);
					// When the current build has no local data folder, nothing is moved and
					// nothing is logged.
					if (Directory.Exists(dataLoc))
					{
						string dataLoc2 = WorkPath.FolderBuild(WorkPathType.Local, path1, path2);
						MoveData(dataLoc, dataLoc2, over);
					}
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}

			/// <summary>Move data from one place to another</summary>
			private void MoveData(string p_from, string p_to, bool over)
			{
				// Create folder
				Directory.CreateDirectory(p_to);

				// Get files
				string[] files = Directory.GetFiles(p_from, "*.*");
				// Each source file loses its read-only flag before it is moved or deleted.
				foreach (string file in files)
				{
					// Process
					string fileName = file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1);

					// Move file
					if ((File.GetAttributes(file) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						File.SetAttributes(file,
							File.GetAttributes(file) ^ FileAttributes.ReadOnly);
					}
					// The file name is appended directly to p_to. Recursive calls pass both paths
					// with a trailing separator.
					string s = p_to + fileName;
					if (File.Exists(s))
					{
						// When over is false, the target copy is kept and the source file is
						// deleted. For example, if both folders hold a.ini, the target's a.ini
						// survives.
						if (over)
						{
							// Clean up
							if ((File.GetAttributes(s) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								File.SetAttributes(s,
									File.GetAttributes(s) ^ FileAttributes.ReadOnly);
							}
							File.Delete(s);
							File.Move(file, s);
						}
						else
						{
							File.Delete(file);
						}
					}
					else
					{
						File.Move(file, s);
					}
				}

				// Get folders
				string[] folders = Directory.GetDirectories(p_from, "*.*");
				foreach (string folder in folders)
				{
					// Process
					string folderName = folder.Substring(folder.LastIndexOf(Path.DirectorySeparatorChar) + 1);

					// Move folder
					MoveData(p_from + folderName + Path.DirectorySeparatorChar, p_to + folderName + Path.DirectorySeparatorChar, over);
				}

				// Clean up
				Directory.Delete(p_from, true);
			}
		}

		/// <summary>Perform RollRegistry operation</summary>
		protected class MyRollRegistry : ScriptCommand
		{
			public string TheGate;
			public string BuildName;

			public override string Keyword
			{
				get { return "RollRegistry"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FOLD:<folder> TO:<folder> TYPE:<boolean>

				if (words.Count == 3)
				{
					string path1 = GetString((TextParseWord)words[0], bank);
					string path2 = GetString((TextParseWord)words[1], bank);
					bool over = GetBoolean((TextParseWord)words[2], bank);

					// Opening key
					WorkRegKey k_from = new WorkRegKey(WorkRegType.User, WorkRegMode.Write);
					// The source key for the current gate and build is opened for writing so its
					// values can be cleared. The target key is opened in WriteCreate mode.
					// MoveValue runs only when both keys open.
					if (WorkReg.KeyBuild(k_from, TheGate, BuildName))
					{
						// Opening key
						WorkRegKey k_to = new WorkRegKey(WorkRegType.User, WorkRegMode.WriteCreate);
						if (WorkReg.KeyBuild(k_to, path1, path2))
						{
							MoveValue(k_from, k_to, over);
							k_to.Close();
						}
						k_from.Close(true);
					}
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}

			/// <summary>Move position from one place to another</summary>
			private void MoveValue(WorkRegKey k_from, WorkRegKey k_to, bool over)
			{
				// Values are copied first, with over deciding whether existing target values are
				// replaced, and only then cleared from the source.
				RegKeyUtil.ValueCopy(k_from.Key, k_to.Key, over);
				RegKeyUtil.ValueClear(k_from.Key);

				string[] from_list = k_from.Key.GetSubKeyNames();
				foreach (string from_s in from_list)
				{
					// For each source subkey, both cursors step into the same name and the method
					// recurses. If the target step fails, that subkey is skipped, but the source
					// cursor still steps out.
					if (k_from.StepIn(from_s))
					{
						if (k_to.StepIn(from_s))
						{
							MoveValue(k_from, k_to, over);
							k_to.StepOut();
						}
						k_from.StepOut(true);
					}
				}
			}
		}

		/// <summary>Perform InitTokenGet operation</summary>
		protected class InitTokenGet : ScriptCommand
		{
			public string TheGate;
			public string BuildName;

			public override string Keyword
			{
				get { return "InitTokenGet"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FILE:<file> TOKEN:<token> TO:<variable>

				if (words.Count == 3)
				{
					// The INI-style file is resolved under the local data folder. If the file or
					// the token is missing, the variable is set to null.
					string fileLoc = WorkPath.FolderBuild(WorkPathType.Local, TheGate, BuildName);
					string fileName = InFolder(fileLoc, fileLoc + GetString((TextParseWord)words[0], bank));
					string token = GetString((TextParseWord)words[1], bank);
					object value = null;

					if (File.Exists(fileName))
					{
						// Load file
						InitFile inif = new InitFile();
						inif.FileLoad(fileName);

						// Build value
						if (inif.Exists(token))
						{
							// The stored string is passed through AutoType.Data before it is
							// assigned to the variable.
							value = AutoType.Data(inif.GetString(token));
						}
					}
					SetVariable((TextParseWord)words[2], bank, value);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform InitTokenSet operation</summary>
		protected class InitTokenSet : ScriptCommand
		{
			public string TheGate;
			public string BuildName;

			public override string Keyword
			{
				get { return "InitTokenSet"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE FILE:<file> TOKEN:<token> FROM:<variable>

				if (words.Count == 3)
				{
					string fileLoc = WorkPath.FolderBuild(WorkPathType.Local, TheGate, BuildName);
					string fileName = InFolder(fileLoc, fileLoc + GetString((TextParseWord)words[0], bank));
					string token = GetString((TextParseWord)words[1], bank);
					object value = GetObject((TextParseWord)words[2], bank);

					// Load file
					InitFile inif = new InitFile();
					// A missing file is not an error. The token is set on an empty InitFile, and
					// FileSave creates the file.
					if (File.Exists(fileName))
					{
						inif.FileLoad(fileName);
					}
					// Whatever type the variable holds, it is stored as the result of ToString.
					inif.TokenSet(token, value.ToString());

					// Save file
					inif.FileSave(fileName);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform RegistryGet operation</summary>
		protected class RegistryGet : ScriptCommand
		{
			public string TheGate;
			public string BuildName;

			public override string Keyword
			{
				get { return "RegistryGet"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE KEY:<key> VALUE:<value> TO:<variable>

				if (words.Count == 3)
				{
					string k = GetString((TextParseWord)words[0], bank);
					string v = GetString((TextParseWord)words[1], bank);
					// If the key cannot be opened, the variable receives an empty string. If the
					// key opens but has no such value, it receives whatever GetValue returns,
					// which is null.
					object o = String.Empty;

					// Open key
					WorkRegKey key = new WorkRegKey(WorkRegType.User, WorkRegMode.ReadOnly);
					string path = WorkReg.PathToBuild(TheGate, BuildName);

					if (k.Length > 0)
					{
						// A non-empty key word is appended as a subkey. For example, "Opt" reads
						// from the build's key path followed by "\Opt".
						path += "\\" + k;
					}

					if (WorkReg.KeyPath(key, path))
					{
						o = key.Key.GetValue(v);
						key.Close();
					}
					SetVariable((TextParseWord)words[2], bank, o);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform RegistrySet operation</summary>
		protected class RegistrySet : ScriptCommand
		{
			public string TheGate;
			public string BuildName;

			public override string Keyword
			{
				get { return "RegistrySet"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE KEY:<key> VALUE:<value> FROM:<variable>

				if (words.Count == 3)
				{
					string k = GetString((TextParseWord)words[0], bank);
					string v = GetString((TextParseWord)words[1], bank);
					object o = GetObject((TextParseWord)words[2], bank);

					// Open key
					WorkRegKey key = new WorkRegKey(WorkRegType.User, WorkRegMode.WriteCreate);
					string path = WorkReg.PathToBuild(TheGate, BuildName);

					if (k.Length > 0)
					{
						path += "\\" + k;
					}

					if (WorkReg.KeyPath(key, path))
					{
						// The object is stored as it comes from the packet, so its .NET type
						// decides the registry value kind.
						key.Key.SetValue(v, o);
						key.Close();
					}
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform DesktopExist operation</summary>
		protected class MyDeskExist : ScriptCommand
		{
			public override string Keyword
			{
				get { return "DesktopExist"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE TOPIC:<topic> TO:<variable> PATH:<user/all>

				if (words.Count == 2 || words.Count == 3)
				{
					// The optional third word chooses the desktop. "USER" keeps Local, and "ALL"
					// switches to Common, with surrounding spaces and letter case ignored. For
					// example, " all " gives Common, and "both" throws.
					WorkPathType fileType = WorkPathType.Local;

					// Check optional
					if (words.Count == 3)
					{
						string s = GetString((TextParseWord)words[2], bank);
						switch (s.Trim().ToUpper())
						{
							case "USER":
								// Default
								break;

							case "ALL":
								fileType = WorkPathType.Common;
								break;

							default:
								throw new Exception("Invalid path type \"" + s + "\"");
						}
					}

					string file1 = GetString((TextParseWord)words[0], bank);
					// The name is joined to the chosen desktop folder and must stay inside it.
					string file2 = InFolder(WorkPath.Desktop(fileType), WorkPath.Desktop(fileType) + file1);

					object value = false;

					// Find file exist
					try
					{
						// Any exception while checking leaves the value false instead of failing
						// the script.
						if (File.Exists(file2))
						{
							value = true;
						}
					}
					catch
					{
					}
					SetVariable((TextParseWord)words[1], bank, value);
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform DesktopDelete operation</summary>
		protected class MyDeskDelete : ScriptCommand
		{
			public override string Keyword
			{
				get { return "DesktopDelete"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE TOPIC:<topic> PATH:<user/all>

				if (words.Count == 1 || words.Count == 2)
				{
					// The optional second word chooses the desktop with the same USER/ALL rule as
					// DesktopExist.
					WorkPathType fileType = WorkPathType.Local;

					// Check optional
					if (words.Count == 2)
					{
						string s = GetString((TextParseWord)words[1], bank);
						switch (s.Trim().ToUpper())
						{
							case "USER":
								// Default
								break;

							case "ALL":
								fileType = WorkPathType.Common;
								break;

							default:
								throw new Exception("Invalid path type \"" + s + "\"");
						}
					}

					string file1 = GetString((TextParseWord)words[0], bank);
					string file2 = InFolder(WorkPath.Desktop(fileType), WorkPath.Desktop(fileType) + file1);

					// Delete file
					try
					{
						// Failures while deleting are swallowed, and nothing is added to Activity
						// or ErrorLog.
						if (File.Exists(file2))
						{
							if ((File.GetAttributes(file2) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								File.SetAttributes(file2,
									File.GetAttributes(file2) ^ FileAttributes.ReadOnly);
							}
							File.Delete(file2);
						}
					}
					catch
					{
					}
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform DesktopUpdate operation</summary>
		protected class MyDeskUpdate : ScriptCommand
		{
			public string BuildPath;

			public override string Keyword
			{
				get { return "DesktopUpdate"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE TOPIC:<topic> PATH:<user/all>

				if (words.Count == 1 || words.Count == 2)
				{
					WorkPathType fileType = WorkPathType.Local;

					// Check optional
					if (words.Count == 2)
					{
						string s = GetString((TextParseWord)words[1], bank);
						switch (s.Trim().ToUpper())
						{
							case "USER":
								// Default
								break;

							case "ALL":
								fileType = WorkPathType.Common;
								break;

							default:
								throw new Exception("Invalid path type \"" + s + "\"");
						}
					}

					string file1 = GetString((TextParseWord)words[0], bank);
					// The source must exist under BuildPath, or the command throws. The desktop
					// copy keeps the same relative name.
					string file2 = InFolder(BuildPath, BuildPath + file1);

					// Find file exist
					if (File.Exists(file2))
					{
						// Copy it to the desktop
						string file3 = InFolder(WorkPath.Desktop(fileType), WorkPath.Desktop(fileType) + file1);

						try
						{
							// Set file attribute
							if (File.Exists(file3))
							{
								if ((File.GetAttributes(file3) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
								{
									File.SetAttributes(file3,
										File.GetAttributes(file3) ^ FileAttributes.ReadOnly);
								}
							}
							// The copy overwrites an existing desktop file after its read-only
							// flag has been cleared. Copy failures are ignored without logging.
							File.Copy(file2, file3, true);
						}
						catch
						{
						}
					}
					else
					{
						throw new Exception("File \"" + file1 + "\" not found");
					}
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform External command</summary>
		protected class MyExternal : ScriptCommand
		{
			public string BuildPath;

			public override string Keyword
			{
				get { return "External"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE PROCESS:"<process|param>"

				if (words.Count == 1)
				{
					object val = null;

					// The first is PROCESS (required)
					val = GetObject((TextParseWord)words[0], bank);

					// The word must hold a string. Other types throw "string expected".
					if (val is string)
					{
						string value = (string)val;
						string process = String.Empty;
						string param = String.Empty;

						// Check for param
						int index = value.IndexOf('|');
						// The text is split at the first '|' into a process and a parameter, both
						// trimmed. For example, "Tool | -x" gives "Tool" and "-x". Without a '|',
						// the whole text is the process and is not trimmed.
						if (index == -1)
						{
							process = value;
						}
						else
						{
							process = value.Substring(0, index).Trim();
							param = value.Substring(index + 1).Trim();
						}

						// Produce packets
						string inside = bank.MarkupOut(false);

						// Find file name
						string fileName = BuildPath + "LibExternal.DLL";
						if (File.Exists(fileName))
						{
							string typeName = "Library.ExternalLoad";
							// LibExternal.DLL is loaded from BuildPath. Type Library.ExternalLoad
							// is created, and its Invoke(string, string, string, string) method is
							// called with path, action, packet markup and parameter.
							Type type = System.Reflection.Assembly.LoadFrom(fileName).GetType(typeName);
							object instance = Activator.CreateInstance(type);
							Type[] p1 = new Type[] {
													   typeof(string),		// path, 
													   typeof(string),		// action, 
													   typeof(string),		// inside, 
													   typeof(string) 		// param 
												   };
							System.Reflection.MethodInfo invoke1 = type.GetMethod("Invoke", p1);
							object[] args1 = new object[] { BuildPath,
															  process,
															  inside,
															  param};
							try
							{
								invoke1.Invoke(instance, args1);
								// The packet is then cleared and refilled from the markup string
								// taken before the call, wrapped in a Packet root element.
								bank.Reset();
								bank.MarkupIn("<Packet>" + inside + "</Packet>", "Packet");
							}
							catch (Exception x)
							{
								// Reflection wraps exceptions thrown by the called method.
								// GetBaseException reaches the innermost one, so the script sees
								// its message.
								throw new Exception(x.GetBaseException().Message);
							}
						}
						else
						{
							throw new Exception("File \"" + fileName + "\" not found");
						}
					}
					else
					{
						throw new Exception("External module - string expected");
					}
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}
		}

		/// <summary>Perform CoLoUpdate operation</summary>
		protected class MyCoLoUpdate : ScriptCommand
		{
			public string TheGate;
			public string TheKey;
			public string BuildPath;
			public string BuildData;
			public CallbackStatus DoStatus;
			public CallbackService DoService;
			public CallbackEngine GetEngine;

			public override string Keyword
			{
				get { return "CoLoUpdate"; }
			}
			public override object Process(Packet bank, ArrayList words)
			{
				// PARSE GATE:<gate> KEY:<key> BUILD:<build>

				if (words.Count == 3)
				{
					// The three words name another gate, its key and a build. The nested script is
					// fetched and run for that package.
					string node_the_gate = GetString((TextParseWord)words[0], bank);
					string node_the_key = GetString((TextParseWord)words[1], bank);
					string node_build_name = GetString((TextParseWord)words[2], bank);

					// Update the file
					string parameters = "<Package Data=\"" + node_build_name + "\" />" + BuildData;
					DoStatus("Request script \"" + node_build_name + "\"");
					// The request goes through the DoService delegate, which leads back to
					// FormMain.DoService with the same URL, proxy settings and retry dialog.
					XmlDocument doc = DoService(node_the_gate, node_the_key, "Update", "GetScript", parameters);

					// Get script
					string script = String.Empty;
					XmlNodeList nodes = doc["Data"]["Script"].ChildNodes;
					int nodesMax = nodes.Count;
					for (int i = 0; i < nodesMax; i++)
					{
						if (nodes[i].NodeType == XmlNodeType.Text)
						{
							script = nodes[i].Value;
							break;
						}
					}

					// Create packet
					Packet subBank = new Packet();
					subBank["Activity"] = String.Empty;
					subBank["ErrorLog"] = String.Empty;

					// Assign script
					ScriptEngine engine = GetEngine(node_the_gate, node_the_key, node_build_name, BuildPath, BuildData,
						new CallbackStatus(SubDoStatus),
						new CallbackService(SubDoService),
						new CallbackEngine(SubGetEngine));
					engine.Process(script, subBank);
					bank["Activity"] = bank.GetString("Activity") + subBank.GetString("Activity");
					bank["ErrorLog"] = bank.GetString("ErrorLog") + subBank.GetString("ErrorLog");
				}
				else
				{
					throw new Exception("Wrong number of parameters");
				}
				return null;
			}

			/// <summary>
			/// Each wrapper forwards to the delegate held in this instance. However deep the
			/// nesting, calls end up in the same FormMain methods.
			/// </summary>
			private void SubDoStatus(string text)
			{
				DoStatus(text);
			}
			private XmlDocument SubDoService(string the_gate, string the_key, string the_service, string the_command, string parameters)
			{
				return DoService(the_gate, the_key, the_service, the_command, parameters);
			}
			private ScriptEngine SubGetEngine(string the_gate, string the_key, string build_name, string build_path, string build_data, CallbackStatus do_status, CallbackService do_service, CallbackEngine get_engine)
			{
				return GetEngine(the_gate, the_key, build_name, build_path, build_data, do_status, do_service, get_engine);
			}
		}
	}
}
