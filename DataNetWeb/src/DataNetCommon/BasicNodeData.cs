using System;
using System.Collections;
using Library;

namespace DataNetCommon {
	/// <summary>
	/// One record of a BasicTreeData with the records under it.
	/// </summary>
	public class BasicNodeData {
		public TableBasic my_table;
		public ArrayList my_child = new ArrayList();

		public BasicNodeData(TableBasic t) {
			my_table = t;
		}

		/// <summary>
		/// The child of that table marked IsPrimary, else its first child of that table, or null.
		/// </summary>
		public BasicNodeData ChildPrimary(string the_table) {
			BasicNodeData first = null;
			foreach (BasicNodeData n in my_child) {
				if (String.Compare(n.my_table.MyName, the_table, true) == 0) {
					if (n.my_table["IsPrimary"] != null && n.my_table["IsPrimary"].GetInt32() != 0)
						return n;
					if (first == null)
						first = n;
				}
			}
			return first;
		}

		internal static BasicNodeData FindNode(ArrayList nodes, string guid) {
			foreach (BasicNodeData n in nodes) {
				if (String.Compare(n.my_table.MyGuid, guid, true) == 0)
					return n;
				BasicNodeData found = FindNode(n.my_child, guid);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
