using System;
using Library;

namespace DataNetWeb {
	public class WebError {
		private String R_path;
		private String R_name;
		private static readonly Object LogLock = new Object();

		public WebError() {
			AssemblyInfo my_assembly = new AssemblyInfo();
			R_path = my_assembly.RPath;
			R_name = R_path + DataNetWeb.RFile;
		}

		/// <summary>
		/// Reads the whole log, appends, then rewrites it; concurrent calls take turns, so none
		/// overwrites another's entry.
		/// </summary>
		public void AppendLog(Exception err) {
			string my_errorlog_path = R_path + MyErrorLog.DefaultFile;
			MyErrorLog e_log = new MyErrorLog();
			lock (LogLock) {
				e_log.FileRead(my_errorlog_path);
				e_log.Append(err);
				e_log.FileWrite(my_errorlog_path);
			}
		}
	}
}
