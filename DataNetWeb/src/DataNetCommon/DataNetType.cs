namespace DataNetCommon {
	/// <summary>
	/// The type name of a record: its table and its extension, as "Household.TelnoVio".
	/// </summary>
	public class DataNetType {
		public static string Join(string the_table, string the_extension) {
			return the_extension.Length > 0 ? the_table + "." + the_extension : the_table;
		}
	}
}
