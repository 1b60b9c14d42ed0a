/*
 * Holds a user guid that can be filled by scanning a table chain, or read from and written to a
 * small Guid XML document. ParseChain feeds each table-and-guid item to the virtual ChainLink, and
 * the virtual XmlPull and XmlPush let subclasses carry more guids through the same calls.
 */
using System;
using System.Xml;
using Library;

namespace DataNetWeb {
	public class GuidUser {
		public string id_user;

		public GuidUser() {
			id_user = String.Empty;
		}

		public void ParseChain(TableBasic t) {
			string tag = t.MyName + "," + t.MyGuid + "\t" + (string)t.Tag;
			ParseChain(tag);
		}

		public void ParseChain(string tag) {
			// Each tab-separated item must contain a comma: the text before it is the table, the
			// text after it the guid, so "UserProfile,g1" gives table UserProfile and guid g1.
			string[] ary = tag.Split('\t');
			int end;
			string the_table;
			string the_guid;
			foreach (string item in ary) {
				end = item.IndexOf(',');
				the_table = item.Substring(0, end);
				the_guid = item.Substring(end + 1);
				if (ChainLink(the_table, the_guid)) {
					break;
				}
			}
		}

		protected virtual bool ChainLink(string the_table, string the_guid) {
			bool found = false;
			if (String.Compare(the_table, @"UserProfile", true) == 0) {
				id_user = the_guid;
				found = true;
			}
			return found;
		}

		// XML Control
		public void MarkupIn(string xml) {
			// Malformed XML is swallowed, and the fields keep their previous values.
			try {
				XmlDocument e_doc = new XmlDocument();
				e_doc.LoadXml(xml);

				XmlElement e_root = e_doc.DocumentElement;
				if (e_root != null) {
					XmlPull(e_root);
				}
			}
			catch { }
		}

		public string MarkupOut() {
			XmlDocument e_doc = new XmlDocument();
			XmlElement e_root = e_doc.CreateElement("Guid");
			e_doc.AppendChild(e_root);
			XmlPush(e_root);
			return e_doc.OuterXml;
		}

		protected virtual void XmlPull(XmlElement e_root) {
			XmlElement e_user = e_root["User"];
			if (e_user != null) {
				if (e_user.HasAttribute("Data"))
					id_user = e_user.GetAttribute("Data");
			}
		}

		protected virtual void XmlPush(XmlElement e_root) {
			XmlElement e_user = e_root.OwnerDocument.CreateElement("User");
			e_user.SetAttribute("Data", id_user);
			e_root.AppendChild(e_user);
		}
	}
}
