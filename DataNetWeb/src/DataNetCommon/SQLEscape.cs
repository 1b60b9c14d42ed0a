namespace DataNetCommon {
	/// <summary>
	/// Text for a quoted SQL literal: quotes doubled and, as MariaDB reads a backslash as an
	/// escape, backslashes doubled.
	/// </summary>
	public class SQLEscape {
		public static string Out(string text) {
			return text.Replace("\\", "\\\\").Replace("'", "''");
		}
	}
}
