namespace DataNetCommon {
	/// <summary>
	/// The count of a column's values in the records of a table that meet a where condition.
	/// </summary>
	public class CountItem {
		public string my_table;
		public string my_column;
		public string my_where;

		public CountItem(string the_table, string the_column, string the_where) {
			my_table = the_table;
			my_column = the_column;
			my_where = the_where;
		}
	}
}
