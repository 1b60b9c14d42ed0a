/*
 * Static resource file name plus Canvas and Data folder prefixes ending in the platform separator.
 */
using System.IO;

namespace DataNetWeb {
	internal class DataNetWeb {
		public DataNetWeb() { }

		public static string RFile = @"DataNetWeb.NETRes";
		public static string PathToCanvas = "Canvas" + Path.DirectorySeparatorChar;
		public static string PathToData = "Data" + Path.DirectorySeparatorChar;
	}
}
