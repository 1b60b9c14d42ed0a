using Library;

namespace DataNetCommon {
	/// <summary>
	/// The records of a table that meet a where condition, in the given order.
	/// </summary>
	public class QueryItem {
		public TableBasic my_table;
		public string my_where;
		public string my_order;

		public QueryItem(TableBasic t, string the_where, string the_order) {
			my_table = t;
			my_where = the_where;
			my_order = the_order;
		}
	}
}
