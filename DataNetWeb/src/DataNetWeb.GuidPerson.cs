/*
 * Extends the user guid holder with household and person guids. They are filled from a
 * tab-separated table chain or from the Household and Person elements of the Guid XML, and written
 * back as those elements.
 */
using System;
using Library;

namespace DataNetWeb {
	public class GuidPerson : GuidUser {
		public string id_household;
		public string id_person;

		public GuidPerson() {
			id_household = String.Empty;
			id_person = String.Empty;
		}

		/// <summary>
		/// Person and Household matches return false, so ParseChain keeps scanning later items;
		/// only a UserProfile match in the base ends the scan.
		/// </summary>
		protected override bool ChainLink(string the_table, string the_guid) {
			bool found = false;
			if (String.Compare(the_table, @"Person", true) == 0) {
				id_person = the_guid;
			}
			else if (String.Compare(the_table, @"Household", true) == 0) {
				id_household = the_guid;
			}
			else {
				found = base.ChainLink(the_table, the_guid);
			}
			return found;
		}

		protected override void XmlPull(System.Xml.XmlElement e_root) {
			base.XmlPull(e_root);
			System.Xml.XmlElement e_household = e_root["Household"];
			if (e_household != null) {
				if (e_household.HasAttribute("Data"))
					id_household = e_household.GetAttribute("Data");
			}
			System.Xml.XmlElement e_person = e_root["Person"];
			if (e_person != null) {
				if (e_person.HasAttribute("Data"))
					id_person = e_person.GetAttribute("Data");
			}
		}

		/// <summary>
		/// Household and Person are appended after the User element the base call adds.
		/// </summary>
		protected override void XmlPush(System.Xml.XmlElement e_root) {
			base.XmlPush(e_root);
			System.Xml.XmlElement e_household = e_root.OwnerDocument.CreateElement("Household");
			e_household.SetAttribute("Data", id_household);
			System.Xml.XmlElement e_person = e_root.OwnerDocument.CreateElement("Person");
			e_person.SetAttribute("Data", id_person);
			e_root.AppendChild(e_household);
			e_root.AppendChild(e_person);
		}
	}
}
