using System.Collections;

namespace DataNetCommon {
	/// <summary>
	/// What WebStore.Tree reads: my_child holds the BasicNodeSchema of the records under the root.
	/// </summary>
	public class BasicTreeSchema {
		public ArrayList my_child = new ArrayList();
	}
}
