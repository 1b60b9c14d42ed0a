using System.Collections;

namespace DataNetCommon {
	/// <summary>
	/// A tree of records read from the store: my_child holds the top BasicNodeData.
	/// </summary>
	public class BasicTreeData {
		public ArrayList my_child = new ArrayList();

		// The node of that record anywhere in the tree, or null.
		public BasicNodeData FindNode(string guid) {
			return BasicNodeData.FindNode(my_child, guid);
		}
	}
}
