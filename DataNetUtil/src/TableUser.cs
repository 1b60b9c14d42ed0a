/*
 * Copies the profile record's fields into Agent-prefixed packet keys, then adds names and
 * addresses composed from them.
 */
using Library;
using DataNetModule;

namespace DataNetUtil
{
	/// <summary>
	/// The account's profile into the Agent keys of a person packet.
	/// </summary>
	public class TableUser
	{
		static public void Pull(Packet p, TableBasic t, int locale_form)
		{
			foreach (string name in new string[] { "NameFirst", "NameMiddle", "NameLast", "Agency", "City", "StateCode", "StateName", "Country", "Zip", "Phone", "EMail", "Number", "License" })
				p["Agent" + name] = t[name].GetString();
			ModuleData d = ModuleData.FromTable(t);
			p["AgentName"] = ComposeData.NameFull(d, string.Empty);
			p["AgentNameReverse"] = ComposeData.NameFullReverse(d, string.Empty);
			p["AgentAddress"] = ComposeData.Address(d, string.Empty);
			// Form 1 writes the state name, any other form the state code; composed parts are
			// trimmed and empty ones dropped with their separators.
			p["AgentLocale"] = ComposeData.Locale(d, string.Empty, locale_form);
			p["AgentAddFull"] = ComposeData.AddFull(d, string.Empty, locale_form);
		}
	}
}
