using System.Collections;
using Library;

namespace DataNetCommon {
	/// <summary>
	/// One level of a BasicTreeSchema: the records of a table under each parent record that meet
	/// the where condition, in the given order, with the levels under them in my_child.
	/// </summary>
	public class BasicNodeSchema {
		public TableBasic my_table;
		public string my_where;
		public string my_order;
		public ArrayList my_child = new ArrayList();

		public BasicNodeSchema(TableBasic t, string the_where, string the_order) {
			my_table = t;
			my_where = the_where;
			my_order = the_order;
		}
	}
}
