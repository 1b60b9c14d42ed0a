using Library;

namespace DataNetUtil
{
	/// <summary>
	/// An identification document (its type, such as a driver's license, and its number).
	/// </summary>
	public class TableID
	{
		static public void Pull(Packet p, TableBasic t, string prefix)
		{
			p[prefix + "IDType"] = t["Type"].GetString();
			p[prefix + "IDNumber"] = t["MyNumber"].GetString();
		}
	}
}
