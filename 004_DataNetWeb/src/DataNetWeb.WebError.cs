using System;
using Library;

namespace DataNetWeb {
	public class WebError {
		private String R_path;
		private String R_name;

		public WebError() {
			AssemblyInfo my_assembly = new AssemblyInfo();
			R_path = my_assembly.RPath;
			R_name = R_path + DataNetWeb.RFile;
		}

		/// <summary>
		/// Reads the whole log, appends, then rewrites it, so two concurrent calls can overwrite
		/// each other's entry.
		/// </summary>
		public void AppendLog(Exception err) {
			string my_errorlog_path = R_path + MyErrorLog.DefaultFile;
			MyErrorLog e_log = new MyErrorLog();
			e_log.FileRead(my_errorlog_path);
			e_log.Append(err);
			e_log.FileWrite(my_errorlog_path);
		}
	}
}
