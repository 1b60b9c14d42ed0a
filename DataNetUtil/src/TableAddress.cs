using Library;
using DataNetModule;

namespace DataNetUtil
{
	/// <summary>
	/// An address into the prefixed keys of a packet, as TableGroup writes the payer's.
	/// </summary>
	public class TableAddress
	{
		static public void Pull(Packet p, TableBasic t, string prefix, int locale_form)
		{
			ModuleData d = ModuleData.FromTable(t);
			p[prefix + "AddLine1"] = t["Address"].GetString();
			p[prefix + "AddLine2"] = t["Address2"].GetString();
			p[prefix + "Address"] = ComposeData.Address(d, string.Empty);
			foreach (string name in new string[] { "City", "StateCode", "StateName", "Country", "Zip" })
				p[prefix + name] = t[name].GetString();
			p[prefix + "Locale"] = ComposeData.Locale(d, string.Empty, locale_form);
			p[prefix + "AddFull"] = ComposeData.AddFull(d, string.Empty, locale_form);
		}
	}
}
