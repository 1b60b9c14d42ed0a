namespace DataNetCommon {
	/// <summary>
	/// The condition on a person's name: the last name alone, so that first and middle names can
	/// be scored by the caller.
	/// </summary>
	public class SQLWhere {
		public static string Name(string first, string middle, string last) {
			return "NameLast = '" + SQLEscape.Out(last) + "'";
		}
	}
}
