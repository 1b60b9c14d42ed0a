using System.Collections;

namespace DataNetCommon {
	/// <summary>
	/// The QueryItem list of WebStore.RootQuery; result gets the records that lie under root_guid.
	/// </summary>
	public class BasicRootQuery {
		public string root_guid = string.Empty;
		public ArrayList q_list = new ArrayList();
		public ArrayList result = new ArrayList();
	}
}
