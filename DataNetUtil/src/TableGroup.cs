/*
 * Copies a group record's fields into a Packet, adding the payer's name and address when the group
 * has a payer. The packet's values can then go into a template's tokens or into a sorted list
 * keyed by token. Pull must run first, since ToTemplate and ToHash read only the packet. All three
 * methods branch on the same HasPayer flag, so payer keys are written and read together. The
 * locale form is used only when composing the payer's locale and full address.
 */
using System.Collections;
using Library;
using DataNetModule;

namespace DataNetUtil
{
	public class TableGroup
	{
		////////////////////////////////////////////////
		// CLASS RUNTIME PROPERTIES
		////////////////////////////////////////////////

		public TableGroup() {}

		////////////////////////////////////////////////
		// CLASS RUNTIME STATIC METHODS
		////////////////////////////////////////////////

		static public void Pull(Packet p, Library.TableBasic t, int locale_form)
		{
			// Converts the table to ModuleData and hands off to the other overload, so both
			// overloads fill the packet the same way.
			ModuleData d = ModuleData.FromTable(t);
			Pull(p, d, locale_form);
		}

		static public void Pull(Packet p, ModuleData d, int locale_form)
		{
			// The long and bool casts unbox, so those fields must hold exactly that type; a null
			// or differently typed value there throws instead of converting.
			p["GroupIdendity"] = (long)d.GetField("GroupIdentity");
			p["GroupNumber"] = (string)d.GetField("GroupNumber");
			p["GroupName"] = (string)d.GetField("Name");
			p["HasPayer"] = (bool)d.GetField("HasPayer");

			// Reads the flag back from the packet just written, so this branch matches the checks
			// in ToTemplate and ToHash; when it is false, no payer keys are set at all.
			if (p.GetBoolean("HasPayer"))
			{
				// Name parts come from the "Payer" fields, like the address helpers below.
				p["PayerName"] = ComposeData.NameFull(d, "Payer");
				p["PayerNameReverse"] = ComposeData.NameFullReverse(d, "Payer");
				p["PayerNameFormal"] = ComposeData.NameFormal(d, "Payer");
				p["PayerOrganization"] = (string)d.GetField("PayerOrganization");
				p["PayerAddLine1"] = (string)d.GetField("PayerAddress");
				p["PayerAddLine2"] = (string)d.GetField("PayerAddress2");
				p["PayerAddress"] = ComposeData.Address(d, "Payer");
				p["PayerCity"] = (string)d.GetField("PayerCity");
				p["PayerStateCode"] = (string)d.GetField("PayerStateCode");
				p["PayerStateName"] = (string)d.GetField("PayerStateName");
				p["PayerCountry"] = (string)d.GetField("PayerCountry");
				p["PayerZip"] = (string)d.GetField("PayerZip");
				p["PayerLocale"] = ComposeData.Locale(d, "Payer", locale_form);
				p["PayerAddFull"] = ComposeData.AddFull(d, "Payer", locale_form);
				p["PayerPhone"] = (string)d.GetField("PayerPhone");
				p["PayerEMail"] = (string)d.GetField("PayerEMail");
			}

			// Stored for every group, but neither ToTemplate nor ToHash copies it, and neither
			// copies the identity key.
			p["DiscountList"] = (string)d.GetField("DiscountList");
		}

		static public void ToTemplate(Library.Template layout, Packet p)
		{
			// Only the number and name are always substituted; without a payer, this method makes
			// no substitution for any payer token in the layout.
			layout.SubToken("$GroupNumber", p.GetString("GroupNumber"));
			layout.SubToken("$GroupName", p.GetString("GroupName"));

			if (p.GetBoolean("HasPayer"))
			{
				layout.SubToken("$PayerName", p.GetString("PayerName"));
				layout.SubToken("$PayerNameReverse", p.GetString("PayerNameReverse"));
				layout.SubToken("$PayerNameFormal", p.GetString("PayerNameFormal"));
				layout.SubToken("$PayerOrganization", p.GetString("PayerOrganization"));
				layout.SubToken("$PayerAddLine1", p.GetString("PayerAddLine1"));
				layout.SubToken("$PayerAddLine2", p.GetString("PayerAddLine2"));
				layout.SubToken("$PayerAddress", p.GetString("PayerAddress"));
				layout.SubToken("$PayerCity", p.GetString("PayerCity"));
				layout.SubToken("$PayerStateCode", p.GetString("PayerStateCode"));
				layout.SubToken("$PayerStateName", p.GetString("PayerStateName"));
				layout.SubToken("$PayerCountry", p.GetString("PayerCountry"));
				layout.SubToken("$PayerZip", p.GetString("PayerZip"));
				layout.SubToken("$PayerLocale", p.GetString("PayerLocale"));
				layout.SubToken("$PayerAddFull", p.GetString("PayerAddFull"));
				layout.SubToken("$PayerPhone", p.GetString("PayerPhone"));
				layout.SubToken("$PayerEMail", p.GetString("PayerEMail"));
			}
		}

		static public void ToHash(System.Collections.SortedList h, Packet p)
		{
			// The indexer adds or overwrites, so a list that already holds these keys gets new
			// values instead of an error; without a payer, any existing payer keys keep their old
			// values.
			h["$GroupNumber"] = p.GetString("GroupNumber");
			h["$GroupName"] = p.GetString("GroupName");

			if (p.GetBoolean("HasPayer"))
			{
				h["$PayerName"] = p.GetString("PayerName");
				h["$PayerNameReverse"] = p.GetString("PayerNameReverse");
				h["$PayerNameFormal"] = p.GetString("PayerNameFormal");
				h["$PayerOrganization"] = p.GetString("PayerOrganization");
				h["$PayerAddLine1"] = p.GetString("PayerAddLine1");
				h["$PayerAddLine2"] = p.GetString("PayerAddLine2");
				h["$PayerAddress"] = p.GetString("PayerAddress");
				h["$PayerCity"] = p.GetString("PayerCity");
				h["$PayerStateCode"] = p.GetString("PayerStateCode");
				h["$PayerStateName"] = p.GetString("PayerStateName");
				h["$PayerCountry"] = p.GetString("PayerCountry");
				h["$PayerZip"] = p.GetString("PayerZip");
				h["$PayerLocale"] = p.GetString("PayerLocale");
				h["$PayerAddFull"] = p.GetString("PayerAddFull");
				h["$PayerPhone"] = p.GetString("PayerPhone");
				h["$PayerEMail"] = p.GetString("PayerEMail");
			}
		}
	}
}
