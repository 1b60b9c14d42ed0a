/*
 * Copies a record's Address field into the packet's prefixed EMail key.
 */
using Library;

namespace DataNetUtil
{
	public class TableEMail
	{
		static public void Pull(Packet p, TableBasic t, string prefix)
		{
			p[prefix + "EMail"] = t["Address"].GetString();
		}
	}
}
