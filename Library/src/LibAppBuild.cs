/*
 * Keeps a registry of files, either scanned from a folder or read from an XML index, checks each
 * file's size and CRC32 against disk, and packs the files into or unpacks them from a resource
 * package. BuildPackage drives the flow: PackAuto or PackRead fills BuildRegistry.Files with
 * BuildFile entries, and Validate loads each source into BuildFile.Master. PackBuild then writes
 * one compiled file per distinct CRC name, plus the index, into the temp folder and inserts them
 * all into the package. Restore reads the same CRC-named entries back under a restore folder,
 * while GetScript compares the registry with a caller's BuildData list to emit FileUpdate lines.
 * Master is filled only by Validate, so Validate has to run before Compile.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Library
{
	/// <summary>
	/// One registry entry; Target is the path relative to the package root, and Source is the disk
	/// path the bytes are read from.
	/// </summary>
	public class BuildFile
	{
		public string Target;
		public string Source;
		public DateTime Date;
		public int Size;
		/// <summary>
		/// CRC32 of the source bytes, held in a long; GetName formats it as eight hex digits to
		/// name the compiled entry.
		/// </summary>
		public long CRC;
		public bool Valid;
		/// <summary>
		/// Set by Validate when size, CRC or validity differ from the values held before the call;
		/// the date is not compared.
		/// </summary>
		public bool Change;
		/// <summary>
		/// Bytes read by the last Validate; empty when the source was missing or Validate has not
		/// run.
		/// </summary>
		public byte[] Master;

		public BuildFile()
		{
			Target = string.Empty;
			Source = string.Empty;
			Date = DateTime.Today;
			Size = 0;
			CRC = 0;
			Valid = false;
			Change = false;
			Master = new byte[0];
		}

		/// <summary>
		/// Output is a UTF-8 mode header followed by Base64 of the LZW result (mode 1) or of the data
		/// itself (mode 0), so Restore can tell the mode from the leading text alone.
		/// </summary>
		public byte[] Compile(byte[] data)
		{
			int origsize = data.Length;
			byte[] complzw = CompLZW.CompIn(data);
			// Example: 1000 bytes that LZW turns into 400 take mode 1, giving an 18-character
			// header plus 536 Base64 characters, 554 bytes in all.
			int compsize = complzw.Length;
			// list operating mode
			ArrayList modelist = new ArrayList();
			modelist.Add("$Build_1.0_Mode_0$");
			modelist.Add("$Build_1.0_Mode_1$");
			// decide if the data got smaller after compile
			int operate = 0;
			// Mode 1 is chosen only when LZW actually shrank the data; an empty input or one that
			// grows under LZW is tagged mode 0 and stored as it is.
			if (compsize < origsize)
			{
				operate = 1;
			}
			// convert the full mode and data to a buffer
			byte[] result =
				(new UTF8Encoding()).GetBytes(
				(string)modelist[operate] +
				Convert.ToBase64String(operate == 1 ? complzw : data));

			return result;
		}

		public byte[] Restore(byte[] comp)
		{
			// Headers are tested in list order and the first prefix match is stripped; input that
			// starts with neither header throws instead of returning null.
			string body = (new UTF8Encoding()).GetString(comp, 0, comp.Length);
			// list operating mode
			ArrayList modelist = new ArrayList();
			modelist.Add("$Build_1.0_Mode_0$");
			modelist.Add("$Build_1.0_Mode_1$");
			// detect which compile was used
			int operate = -1;
			for (int i = 0; i < modelist.Count; i++)
			{
				string mode = (string)modelist[i];
				if (body.StartsWith(mode))
				{
					body = body.Substring(mode.Length);
					operate = i;
					break;
				}
			}
			// act depending on the operating mode
			byte[] result = null;
			switch (operate)
			{
				case 0:
					{
						result = Convert.FromBase64String(body);
						break;
					}
				case 1:
					{
						result = CompLZW.CompOut(Convert.FromBase64String(body));
						break;
					}
				default:
					{
						throw (new Exception("Unknown compile mode"));
					}
			}

			return result;
		}

		public void Validate()
		{// validate a file
			// Reads the whole source and recomputes size and CRC; a missing source or an empty
			// Source path resets the fields to today, zero and invalid.
			DateTime date;
			int size;
			long crc;
			bool valid;
			bool change = false;

			// check file and compare local data
			byte[] master = new byte[0];
			if (Source.Length > 0 && File.Exists(Source))
			{
				valid = true;
				date = File.GetLastWriteTime(Source);
				FileStream file = new FileStream(Source, FileMode.Open, FileAccess.Read);
				int length = (int)file.Length;
				byte[] content = new byte[length];
				file.Read(content, 0, length);
				file.Close();
				size = length;
				if (Size != size) change = true;
				// calculate CRC for the file data
				CRC32 cal = new CRC32();
				cal.Start();
				cal.DoData(content, length);
				cal.Stop();
				crc = cal.CRC;
				if (CRC != crc) change = true;

				// remember file data
				master = content;
			}
			else
			{
				date = DateTime.Today;
				size = 0;
				crc = 0;
				valid = false;
			}

			// Losing or gaining the source also counts as a change, even when the size and CRC
			// stay at zero.
			if (Valid != valid) change = true;

			Date = date;
			Size = size;
			CRC = crc;
			Valid = valid;
			Change = change;
			Master = master;
		}

		/// <summary>
		/// The valid block is 1+19+1+8+1+8 = 38 characters, the same width as the blank padding, so
		/// the Source column lines up on every row.
		/// </summary>
		public string GetText()
		{// prepair a listing line
			string result = string.Empty;

			// add file status
			result += Ellipsis(Target, 32).PadRight(32, ' ');
			if (Valid)
			{
				result
					+= " " + Date.ToString("MM/dd/yyyy HH:mm:ss")
					+ " " + Size.ToString().PadLeft(8, ' ')
					+ " " + CRC.ToString("X").PadLeft(8, '0');
			}
			else
			{
				result += new string(' ', 38);
			}

			// add source origin
			result += " " + Source;

			return result;
		}

		public string GetName()
		{// get a unique name using the CRC
			// Example: CRC 0x1A2B gives "00001A2B"; files with identical content get the same
			// name.
			return CRC.ToString("X").PadLeft(8, '0');
		}

		/// <summary>
		/// Drops one character per pass until the shortened text plus "..." fits; a 40-character
		/// name at length 32 keeps 29 characters and ends with "...".
		/// </summary>
		private string Ellipsis(string j, int length)
		{// show abbrevations
			string result = j;
			while (result.Length > length)
			{
				j = j.Substring(0, j.Length - 1);
				result = j + "...";
			}

			return result;
		}
	}

	/// <summary>
	/// Free text read from the Script element and appended to the end of GetScript output.
	/// </summary>
	public class BuildScript
	{
		public string Text;

		public BuildScript()
		{
			Text = string.Empty;
		}
	}

	public class BuildRegistry
	{
		private string TagRegistry;
		private string TagFile;
		private string TagScript;

		public ArrayList Files;
		public BuildScript Script;

		/// <summary>
		/// Called with a percentage; returning true cancels the loop by throwing "Cancel request",
		/// which the catch then rewraps.
		/// </summary>
		public AppBuildProgress Progress;

		public BuildRegistry()
		{
			Files = new ArrayList();
			Script = new BuildScript();

			// registry markup tags
			TagRegistry = "Registry";
			TagFile = "File";
			TagScript = "Script";
		}

		public void Automatic(string rpath)
		{// prepair automatic registery
			// Replaces any earlier list instead of adding to it.
			Files.Clear();

			ReadFolder(rpath, rpath);
		}

		/// <summary>
		/// Parser state shared across MarkupItem calls: open means the Registry root was entered,
		/// and file is the entry that is currently being filled.
		/// </summary>
		protected class MarkupState
		{
			public bool open;
			public int mode;
			// mode: 0=active; 1=file; 2=script
			public BuildFile file;

			public MarkupState()
			{
				open = false;
				mode = 0;
				file = null;
			}
		}

		/// <summary>
		/// Writes each valid entry's compiled bytes to tpath and returns the written paths joined
		/// by tabs; PackBuild splits this list on tabs.
		/// </summary>
		public string Compile(string tpath)
		{// create compiled registry files
			string result = string.Empty;

			try
			{
				for (int i = 0, list = Files.Count; i < list; i++)
				{
					// progress report
					if (Progress != null)
					{
						// The loop only runs when list > 0, so there is no division by zero; i=3
						// of 4 reports 75.
						int percent = i * 100 / list;
						if (Progress(percent)) throw (new Exception("Cancel request"));
					}

					BuildFile file = (BuildFile)Files[i];
					if (file.Valid)
					{
						// target file contins list of compiled files
						string fname = tpath + file.GetName();
						// Entries with the same CRC name share one compiled file, so the second
						// one is skipped.
						if (result.IndexOf(fname) == -1)
						{
							if (result.Length > 0) result += "\t";
							result += fname;

							// create compile file
							byte[] compsource = file.Compile(file.Master);
							FileStream fcomp = new FileStream(fname, FileMode.Create, FileAccess.Write);
							fcomp.Write(compsource, 0, compsource.Length);
							fcomp.Close();
						}
					}
				}

				// progress report
				if (Progress != null)
				{
					int percent = 100;
					if (Progress(percent)) throw (new Exception("Cancel request"));
				}
			}
			catch (Exception e)
			{
				// Any failure, including a cancel, resurfaces as one exception carrying the inner
				// message.
				throw (new Exception("Library.BuildRegistry - Break {" + e.Message + "}"));
			}

			return result;
		}

		/// <summary>
		/// Expects Files to hold the registry read from the same package, since each entry is
		/// fetched by its CRC name.
		/// </summary>
		public void Restore(string rpath, string fname)
		{// restore target from resource/package
			ResLoad resource = new ResLoad();

			try
			{
				for (int i = 0, list = Files.Count; i < list; i++)
				{
					// progress report
					if (Progress != null)
					{
						int percent = i * 100 / list;
						if (Progress(percent)) throw (new Exception("Cancel request"));
					}

					BuildFile file = (BuildFile)Files[i];
					if (file.Valid)
					{
						// The resource name is the package name, a bar, then the eight-hex-digit
						// CRC name that Compile used.
						byte[] compsource = resource.LoadByte(fname + "|" + file.GetName());
						byte[] origin = file.Restore(compsource);

						int length = origin.Length;
						// Throws before any directory or file is created when the target resolves
						// outside rpath.
						string fulname = RestorePath(rpath, file.Target);
						Directory.CreateDirectory(Path.GetDirectoryName(fulname));
						FileStream fbin = new FileStream(fulname, FileMode.Create, FileAccess.Write);
						fbin.Write(origin, 0, length);
						fbin.Close();
					}
				}

				// progress report
				if (Progress != null)
				{
					int percent = 100;
					if (Progress(percent)) throw (new Exception("Cancel request"));
				}
			}
			catch (Exception e)
			{
				throw (new Exception("Library.BuildRegistry - Break {" + e.Message + "}"));
			}
		}

		public void Validate()
		{// validate registry
			try
			{
				// Only refreshes each entry's fields and Master; the list itself is left as it is.
				for (int i = 0, list = Files.Count; i < list; i++)
				{
					// progress report
					if (Progress != null)
					{
						int percent = i * 100 / list;
						if (Progress(percent)) throw (new Exception("Cancel request"));
					}

					BuildFile file = (BuildFile)Files[i];
					file.Validate();
				}

				// progress report
				if (Progress != null)
				{
					int percent = 100;
					if (Progress(percent)) throw (new Exception("Cancel request"));
				}
			}
			catch (Exception e)
			{
				throw (new Exception("Library.BuildRegistry - Break {" + e.Message + "}"));
			}
		}

		/// <summary>
		/// Date, Size and CRC are written only for valid entries; on reading they keep the
		/// BuildFile defaults.
		/// </summary>
		public string MarkupOut()
		{
			string result = string.Empty;

			result += "<" + TagRegistry + ">\r\n";

			// files
			for (int i = 0, list = Files.Count; i < list; i++)
			{
				BuildFile file = (BuildFile)Files[i];

				result += "\t<" + TagFile + ">\r\n";
				if (file.Target.Length > 0) result += Element("Target", file.Target);
				if (file.Source.Length > 0) result += Element("Source", file.Source);
				if (file.Valid)
				{
					result += Element("Date", Library.MyConvert.ToString(file.Date));
					result += Element("Size", Library.MyConvert.ToString(file.Size));
					result += Element("CRC", Library.MyConvert.ToString(file.CRC));
				}
				result += Element("Valid", Library.MyConvert.ToString(file.Valid));
				result += "\t</" + TagFile + ">\r\n";
			}

			result += "\t<" + TagScript + ">";
			// The script text is escaped as element content, not as an attribute.
			result += Library.MyXMLEscape.Out(Script.Text);
			result += "</" + TagScript + ">\r\n";

			result += "</" + TagRegistry + ">\r\n";

			return result;
		}

		/// <summary>
		/// Appends to Files and Script.Text without clearing them, so PackRead clears them first.
		/// </summary>
		public void MarkupIn(string text)
		{
			MyXML markup = new MyXML();
			markup.FileText(text);
			markup.Parse(new Library.EventMyXMLItem(MarkupItem), new MarkupState());
		}

		/// <summary>
		/// State machine driven by the parser: mode 0 picks the File or Script child, mode 1 fills
		/// a file from empty elements, and mode 2 gathers script text.
		/// </summary>
		private void MarkupItem(object user, object item)
		{
			try
			{
				MarkupState state = (MarkupState)user;

				if (state.open)
				{
					switch (state.mode)
					{
						case 0:
							{// select element
								if (item is MyXMLTagStart)
								{
									MyXMLTagStart tag = (MyXMLTagStart)item;
									string tagname = tag.name;
									// Container tags are matched case-insensitively, while field
									// names in mode 1 use a case-sensitive switch.
									if (string.Compare(tagname, TagScript, true) == 0)
									{
										state.mode = 2;
									}
									else if (string.Compare(tagname, TagFile, true) == 0)
									{
										state.mode = 1;

										// The entry is added at once, so it stays in Files even if
										// a later field throws.
										BuildFile file = new BuildFile();
										Files.Add(file);
										state.file = file;
									}
									else
									{
										throw (new Exception("Unexpected data"));
									}
								}
								else if (item is MyXMLTagStop)
								{
									// Closing the root makes the next item wait for a new Registry
									// start tag again.
									state.open = false;
								}
								else
								{
									throw (new Exception("Unexpected data"));
								}
								break;
							}
						case 1:
							{// file
								if (item is MyXMLTagStop)
								{
									state.mode = 0;
									state.file = null;
								}
								else if (item is MyXMLTagEmpty)
								{
									MyXMLTagEmpty data = (MyXMLTagEmpty)item;
									string name = data.name;
									switch (name)
									{
										case "Target":
											{
												// A missing Data attribute gives an empty Target,
												// and surrounding spaces are trimmed.
												state.file.Target = data.list.Get("Data", string.Empty, "String").GetString().Trim();
												break;
											}
										case "Source":
											{
												state.file.Source = data.list.Get("Data", string.Empty, "String").GetString().Trim();
												break;
											}
										case "Date":
											{
												state.file.Date = data.list.Get("Data", Library.MyConvert.ToString(DateTime.Today), "DateTime").GetDateTime();
												break;
											}
										case "Size":
											{
												state.file.Size = data.list.Get("Data", "0", "Int32").GetInt32();
												break;
											}
										case "CRC":
											{
												state.file.CRC = data.list.Get("Data", "0", "Int64").GetInt64();
												break;
											}
										case "Valid":
											{
												state.file.Valid = data.list.Get("Data", Library.MyConvert.ToString(false), "Boolean").GetBoolean();
												break;
											}
										default:
											{
												throw (new Exception("Unexpected data"));
											}
									}
								}
								else
								{
									throw (new Exception("Unexpected data"));
								}
								break;
							}
						case 2:
							{// script
								if (item is MyXMLTagStop)
								{
									state.mode = 0;
								}
								else if (item is MyXMLContent)
								{
									// Several content items are joined in order with no separator.
									Script.Text += ((MyXMLContent)item).text;
								}
								else
								{
									throw (new Exception("Unexpected data"));
								}
								break;
							}
					}
				}
				else
				{// wait for root element
					if (item is MyXMLTagStart)
					{
						MyXMLTagStart tag = (MyXMLTagStart)item;
						string tagname = tag.name;
						if (string.Compare(tagname, TagRegistry, true) == 0)
						{
							state.open = true;
						}
						else
						{
							throw (new Exception("Unexpected data"));
						}
					}
					else
					{
						throw (new Exception("Unexpected data"));
					}
				}
			}
			catch (Exception e)
			{
				throw (new Exception("Library.BuildRegistry - Markup error {" + e.Message + "}"));
			}
		}

		/// <summary>
		/// Walks fpath and every subfolder depth first, adding each file before it descends.
		/// </summary>
		private void ReadFolder(string rpath, string fpath)
		{// add all files in/including sub-folders
			string[] file = Directory.GetFiles(fpath, "*.*");
			foreach (string u in file)
			{
				BuildFile next = new BuildFile();
				Files.Add(next);
				// Strips the rpath prefix by length, e.g. rpath "C:\app\" and "C:\app\bin\a.dll"
				// give "bin\a.dll".
				next.Target = u.Substring(rpath.Length);
				next.Source = u;
			}

			// sun-folders
			string[] subfolder = Directory.GetDirectories(fpath, "*.*");
			foreach (string u in subfolder)
			{
				ReadFolder(rpath, u + Path.DirectorySeparatorChar);
			}
		}

		/// <summary>
		/// Returns the index of the first case-insensitive Target match, or -1.
		/// </summary>
		public int FindFile(string target)
		{// find target in file list
			int result = -1;
			for (int i = 0, list = Files.Count; i < list; i++)
			{
				BuildFile file = (BuildFile)Files[i];
				if (string.Compare(target, file.Target, true) == 0)
				{
					result = i;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Writes a self-closing tag with a Data attribute, the form MarkupItem reads back as an
		/// empty element.
		/// </summary>
		private string Element(string name, string data)
		{
			return "\t\t<" + name + " Data=\"" + Library.MyXMLEscape.Out(data) + "\" />\r\n";
		}

		private string RestorePath(string rpath, string target)
		{// target location, kept inside the restore folder
			// The separator is appended so that a folder "out" does not accept a sibling such as
			// "outside" as a prefix.
			string basepath = Path.GetFullPath(rpath.Length > 0 ? rpath : ".");
			if (!basepath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				basepath += Path.DirectorySeparatorChar;
			// A target such as "..\x" resolves above the base folder and is rejected.
			string fullpath = Path.GetFullPath(rpath + target);
			if (!fullpath.StartsWith(basepath, StringComparison.OrdinalIgnoreCase))
				throw (new Exception("Target outside restore folder"));

			return rpath + target;
		}
	}

	/// <summary>
	/// A caller's record of an installed file; GetScript and DoOverride compare only Name and CRC.
	/// </summary>
	public class BuildData
	{
		public string Name;
		public DateTime Date;
		public int Size;
		public long CRC;

		public BuildData()
		{
			Name = string.Empty;
			Date = DateTime.Today;
			Size = 0;
			CRC = 0;
		}
	}

	public delegate bool AppBuildProgress(int Percent);

	public class BuildPackage
	{
		public BuildRegistry Registry;
		public string Index;

		public BuildPackage()
		{
			Registry = new BuildRegistry();
			// Used both as the entry name inside the package and as the temp file name.
			Index = "Index.XML";
		}

		public void PackAuto(string rpath)
		{// auto setup registry
			Registry.Automatic(rpath);
			// Afterwards every entry differs from its zero defaults, so the Change flags are
			// cleared to mark the fresh scan as the baseline.
			Registry.Validate();
			// clear change flags
			for (int i = 0, list = Registry.Files.Count; i < list; i++)
			{
				BuildFile file = (BuildFile)Registry.Files[i];
				file.Change = false;
			}
		}

		public void PackRead(string fname)
		{// read registry/index
			ResLoad resource = new ResLoad();

			// a registry read before is replaced, not added to
			Registry.Files.Clear();
			Registry.Script.Text = string.Empty;

			// Loads the index entry from the package and parses it into Registry.
			string xml = resource.LoadString(fname + "|" + Index);
			Registry.MarkupIn(xml);
		}

		public void PackValid(string fname)
		{// validate the build registry
			PackRead(fname);

			Registry.Validate();
		}

		/// <summary>
		/// Registry must already be validated so that Master holds the bytes; temp files are
		/// deleted once inserted.
		/// </summary>
		public void PackBuild(string fname)
		{// build the compiled registry
			// compile files to the temp folder
			string tpath = Path.GetTempPath();
			string registry = Registry.Compile(tpath);

			// write the index to the temp folder
			string ifname = tpath + Index;
			// The index path is appended to the tab-joined list so it goes into the package with
			// the compiled files.
			if (registry.Length > 0) registry += "\t";
			registry += ifname;
			byte[] data = (new UTF8Encoding()).GetBytes(Registry.MarkupOut());
			int datalength = data.Length;
			FileStream ifile = new FileStream(ifname, FileMode.Create, FileAccess.Write);
			ifile.Write(data, 0, datalength);
			ifile.Close();

			// create registry package
			string[] flist = registry.Split(new char[] { '\t' });
			ResFile resource = new ResFile();
			resource.Make(fname);
			resource.Insert(fname, flist, Library.ResCompress.Off);

			// cleanup temp files
			int tlist = flist.Length;
			for (int i = 0; i < tlist; i++)
			{
				File.Delete(flist[i]);
			}
		}

		public string GetScript(string fname, ArrayList flist)
		{
			return GetScript(fname, flist, string.Empty);
		}

		/// <summary>
		/// Reads the registry from the package, then emits a FileUpdate line for each valid entry
		/// the caller lacks or holds with a different CRC.
		/// </summary>
		public string GetScript(string fname, ArrayList flist, string opath)
		{// get update script, updates the description
			string result = string.Empty;

			PackRead(fname);
			for (int i = 0, list = Registry.Files.Count; i < list; i++)
			{
				BuildFile file = (BuildFile)Registry.Files[i];

				// skip override candidate
				bool over = false;
				// A file present under opath is left to DoOverride instead of the registry.
				if (opath.Length > 0
					&& File.Exists(opath + file.Target))
				{
					over = true;
				}

				if (!over && file.Valid == true)
				{
					// compare update files to the registry
					bool update = true;
					// The first name match decides: an equal CRC suppresses the update, and a
					// different CRC keeps it.
					for (int get = 0; get < flist.Count; get++)
					{
						if (flist[get] is BuildData)
						{
							BuildData bd = (BuildData)flist[get];
							if (String.Compare(file.Target, bd.Name, true) == 0)
							{// file names are the same
								if (file.CRC != bd.CRC)
								{
									break;
								}
								else
								{
									update = false;
									break;
								}
							}
						}
					}
					if (update == true)
					{
						result
							+= "FileUpdate \""
							+ file.Target.Replace("\\", "\\\\")
							+ "\" \""
							+ file.GetName()
							+ "\" '"
							+ Library.MyConvert.ToString(file.Date)
							+ "' "
							+ Library.MyConvert.ToString(file.Size)
							+ " "
							+ Library.MyConvert.ToString(file.CRC)
							+ "\r\n";
					}
				}
			}

			if (opath.Length > 0)
				DoOverride(ref result, flist, opath, string.Empty);

			// The registry's script text always follows the generated lines.
			result += Registry.Script.Text;
			return result;
		}

		// opath ends in backslash
		// tpath ends in backslash
		private void DoOverride(
			ref string s,
			ArrayList flist,
			string opath,
			string tpath)
		{// detect overrides
			// Recurses through opath, hashing each file and emitting an "Override" FileUpdate
			// unless flist holds the same name with the same CRC.
			string[] file = Directory.GetFiles(opath + tpath, "*.*");
			foreach (string u in file)
			{
				// The name is relative to opath, the same form that Target and BuildData.Name use.
				string fname = u.Substring(opath.Length);
				DateTime date = File.GetLastWriteTime(u);
				FileStream fbin = new FileStream(u, FileMode.Open, FileAccess.Read);
				int length = (int)fbin.Length;
				byte[] content = new byte[length];
				fbin.Read(content, 0, length);
				fbin.Close();
				CRC32 ncrc = new CRC32();
				ncrc.Start();
				ncrc.DoData(content, length);
				ncrc.Stop();
				int size = length;
				long crc = ncrc.CRC;

				// compare update files to the registry
				bool update = true;
				for (int i = 0; i < flist.Count; i++)
				{
					if (flist[i] is BuildData)
					{
						BuildData bd = (BuildData)flist[i];
						if (String.Compare(fname, bd.Name, true) == 0)
						{// file names are the same
							if (crc != bd.CRC)
							{
								break;
							}
							else
							{
								update = false;
								break;
							}
						}
					}
				}
				if (update == true)
				{
					s
						+= "FileUpdate \""
						+ fname.Replace("\\", "\\\\")
						+ "\" "
						+ "\"Override\" '"
						+ date.ToString("G")
						+ "' "
						+ size.ToString()
						+ " "
						+ crc.ToString()
						+ "\r\n";
				}
			}

			string[] subfolder = Directory.GetDirectories(opath + tpath, "*.*");
			foreach (string u in subfolder)
			{
				// Passes the subfolder as a path relative to opath, ending in a separator.
				DoOverride(ref s, flist, opath, u.Substring(opath.Length) + Path.DirectorySeparatorChar);
			}
		}
	}
}
