/*
 * Copies a record's MyNumber field into the packet's prefixed Phone key.
 */
using Library;

namespace DataNetUtil
{
	public class TablePhone
	{
		static public void Pull(Packet p, TableBasic t, string prefix)
		{
			p[prefix + "Phone"] = t["MyNumber"].GetString();
		}
	}
}
