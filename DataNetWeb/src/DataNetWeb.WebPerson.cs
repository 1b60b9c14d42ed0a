/*
 * Reads, exports and resolves one person in a user's store. ReadTree builds a tree under the
 * user's profile holding one household, its addresses and one person with phones, emails and
 * identifications. MakePacket flattens that tree into Client fields of a Packet. AutoStoreResolve
 * goes the other way: it matches an incoming Packet against people under the agent guid, creates a
 * household and person when none fits, and then adds or refreshes the address, phone and email.
 * ReadTree, MakePacket and AutoStoreResolve each have an overload that creates its own WebStore.
 */
using System;
using System.Collections;
using System.Xml;
using Library;
using DataNetCommon;
using DataNetUtil;

namespace DataNetWeb {
	public class WebPerson {
		private String R_path;
		private String R_name;
		/// <summary>
		/// -1 means not yet loaded; LoadLocaleFormat fills it on first use, and it is passed to the
		/// user and address Pull calls.
		/// </summary>
		private int LocaleFormat;

		public WebPerson() {
			AssemblyInfo my_assembly = new AssemblyInfo();
			R_path = my_assembly.RPath;
			R_name = R_path + DataNetWeb.RFile;
			LocaleFormat = -1;
		}

		public BasicTreeData ReadTree(GuidPerson guid) {
			WebStore Store = new WebStore();
			return ReadTree(guid, Store);
		}

		public BasicTreeData ReadTree(GuidPerson guid, WebStore Store) {
			// The UserProfile clone is given the user's guid and read, and becomes the single top
			// node of the returned tree.
			TableBasic e_user = (TableBasic)Store.GetTable("UserProfile").Clone(false);
			e_user.MyGuid = guid.id_user;
			Store.Read(e_user);

			BasicNodeData e_user_node = new BasicNodeData(e_user);

			BasicTreeSchema bts = new BasicTreeSchema();

			TableBasic e_household_table = Store.GetTable("Household");
			// Only the household whose guid is in the GuidPerson is selected; guids are escaped
			// with SQLEscape.Out before being spliced into the filter text.
			BasicNodeSchema e_household_node = new BasicNodeSchema(e_household_table, "MyGuid = '" + SQLEscape.Out(guid.id_household) + "'", "Node");
			bts.my_child.Add(e_household_node);

			TableBasic e_address_table = Store.GetTable("Address");
			// Addresses hang under the household and exclude rows flagged deleted.
			BasicNodeSchema e_address_node = new BasicNodeSchema(e_address_table, "IsDeleted = 0", "Type");
			e_household_node.my_child.Add(e_address_node);

			TableBasic e_person_table = Store.GetTable("Person");
			// The person node sits beside the addresses and selects only the given person guid.
			BasicNodeSchema e_person_node = new BasicNodeSchema(e_person_table, "MyGuid = '" + SQLEscape.Out(guid.id_person) + "'", "Relationship, Age DESC");
			e_household_node.my_child.Add(e_person_node);

			TableBasic e_phone_table = Store.GetTable("Phone");
			// Phone, EMail and Identification are children of the person, each excluding deleted
			// rows.
			BasicNodeSchema e_phone_node = new BasicNodeSchema(e_phone_table, "IsDeleted = 0", "Type");
			e_person_node.my_child.Add(e_phone_node);

			TableBasic e_email_table = Store.GetTable("EMail");
			BasicNodeSchema e_email_node = new BasicNodeSchema(e_email_table, "IsDeleted = 0", "Address");
			e_person_node.my_child.Add(e_email_node);

			TableBasic e_id_table = Store.GetTable("Identification");
			BasicNodeSchema e_id_node = new BasicNodeSchema(e_id_table, "IsDeleted = 0", "Type");
			e_person_node.my_child.Add(e_id_node);

			// Store.Tree is called with the user guid, and its top-level children are moved under
			// the user node. The result nests household under user, addresses and the person under
			// household, and phones, emails and identifications under the person.
			BasicTreeData my_data = Store.Tree(bts, guid.id_user);

			e_user_node.my_child = my_data.my_child;

			BasicTreeData tree = new BasicTreeData();
			tree.my_child.Add(e_user_node);
			return tree;
		}

		public Packet MakePacket(GuidPerson guid) {
			WebStore Store = new WebStore();
			return MakePacket(guid, Store);
		}

		public Packet MakePacket(GuidPerson guid, WebStore Store) {
			BasicTreeData my_data = ReadTree(guid, Store);
			return MakePacket(guid, my_data);
		}

		public Packet MakePacket(GuidPerson guid, BasicTreeData my_data) {
			Packet my_packet = new Packet();

			// Must run before the Pull calls below that take LocaleFormat.
			LoadLocaleFormat();

			string my_name = "Website";
			my_packet["MySignature"] = my_name;
			my_packet["MyName"] = my_name;
			my_packet["MyNameReverse"] = my_name;

			// FindNode can return null for the user and the person, and those cases are skipped,
			// with the person's phone, email and identification. The household lookup below
			// dereferences its node without such a check.
			BasicNodeData e_user_node = my_data.FindNode(guid.id_user);
			if (e_user_node != null) {
				TableBasic e_user = e_user_node.my_table;
				TableUser.Pull(my_packet, e_user, LocaleFormat);
			}

			BasicNodeData e_person_node = my_data.FindNode(guid.id_person);
			if (e_person_node != null) {
				TableBasic e_person = e_person_node.my_table;
				TablePerson.Pull(my_packet, e_person, "Client");
			}

			BasicNodeData e_address_node = my_data.FindNode(guid.id_household).ChildPrimary("Address");
			if (e_address_node != null) {
				TableBasic e_address = e_address_node.my_table;
				TableAddress.Pull(my_packet, e_address, "Client", LocaleFormat);
			}

			// Only the primary child of each kind is exported; other phones, emails or
			// identifications in the tree are ignored.
			BasicNodeData e_phone_node = e_person_node == null ? null : e_person_node.ChildPrimary("Phone");
			if (e_phone_node != null) {
				TableBasic e_phone = e_phone_node.my_table;
				TablePhone.Pull(my_packet, e_phone, "Client");
			}

			BasicNodeData e_email_node = e_person_node == null ? null : e_person_node.ChildPrimary("EMail");
			if (e_email_node != null) {
				TableBasic e_email = e_email_node.my_table;
				TableEMail.Pull(my_packet, e_email, "Client");
			}

			BasicNodeData e_id_node = e_person_node == null ? null : e_person_node.ChildPrimary("Identification");
			if (e_id_node != null) {
				TableBasic e_id = e_id_node.my_table;
				TableID.Pull(my_packet, e_id, "Client");
			}

			return my_packet;
		}

		public TableBasic AutoStoreResolve(string my_signature, Packet data_person) {
			WebStore Store = new WebStore();
			return AutoStoreResolve(my_signature, data_person, Store);
		}

		public TableBasic AutoStoreResolve(string my_signature, Packet data_person, WebStore Store) {
			int i, i_max;

			// AgentGuid is the root of the person search and the parent guid of a new household;
			// AgentTable and AgentTag go into the insert notes.
			string p_table = data_person.GetString("AgentTable");
			string p_guid = data_person.GetString("AgentGuid");
			string p_tag = data_person.GetString("AgentTag");

			string cn_first = data_person.GetString("ClientNameFirst");
			string cn_middle = data_person.GetString("ClientNameMiddle");
			string cn_last = data_person.GetString("ClientNameLast");
			int c_sex = data_person.GetInt32("ClientSex");

			// A DateTime of zero ticks stands for no birth date; later checks test Ticks > 0.
			DateTime cn_dob = new DateTime(0);
			if (data_person.TestValue("ClientDOB")) {
				cn_dob = data_person.GetDateTime("ClientDOB");
			}
			int cn_age = data_person.GetInt32("ClientAge");

			string ca_line_1 = data_person.GetString("ClientAddLine1");
			string ca_line_2 = data_person.GetString("ClientAddLine2");
			// A packet carrying only ClientAddress still produces line one.
			if (ca_line_1.Length == 0 && ca_line_2.Length == 0) {
				ca_line_1 = data_person.GetString("ClientAddress");
			}
			string ca_city = data_person.GetString("ClientCity");
			string ca_state = data_person.GetString("ClientStateCode");
			string ca_state_name = data_person.GetString("ClientStateName");
			string ca_country = data_person.GetString("ClientCountry");
			string ca_zip = data_person.GetString("ClientZip");
			string cp_number = data_person.GetString("ClientPhone");
			string cm_address = data_person.GetString("ClientEMail");

			TableBasic t_user = Store["UserProfile"];
			TableBasic t_house = Store["Household"];
			TableBasic t_person = Store["Person"];
			TableBasic t_address = Store["Address"];
			TableBasic t_phone = Store["Phone"];
			TableBasic t_email = Store["EMail"];

			BasicRootQuery brq = new BasicRootQuery();
			// Returns not-deleted people under the agent guid that match the name through
			// SQLWhere.Name and the exact sex, ordered by last, first and middle name.
			brq.root_guid = p_guid;
			brq.q_list.Add(new QueryItem(t_person
				, "IsDeleted = 0 AND " + SQLWhere.Name(cn_first, cn_middle, cn_last) + " AND Sex = " + c_sex.ToString()
				, "NameLast, NameFirst, NameMiddle"));
			Store.RootQuery(brq);

			TableBasic record_household = null;
			TableBasic record_exact = null;
			int score_exact = 0;
			// A candidate is scored only if its chain's user guid and last name equal the incoming
			// ones, ignoring case. First and middle name each add 1 and an equal birth date adds
			// 10. It counts only when sex matches and the birth dates agree, or, if either side
			// lacks one, the ages agree.
			for (i = 0, i_max = brq.result.Count; i < i_max; i++) {
				TableBasic record_one = (TableBasic)brq.result[i];

				string n_first = record_one["NameFirst"].GetString();
				string n_middle = record_one["NameMiddle"].GetString();
				string n_last = record_one["NameLast"].GetString();
				int c_sex_1 = record_one["Sex"].GetInt32();

				DateTime p_dob = new DateTime(0);
				int p_age = 0;
				// With HasDOB 0 the stored Age is used; otherwise the age is recomputed from
				// DateBirth so it can be compared with ClientAge.
				if (record_one["HasDOB"].GetInt32() == 0) {
					p_age = record_one["Age"].GetInt32();
				}
				else {
					p_dob = record_one["DateBirth"].GetDateTime();
					p_age = PersonAge.CalcAgeLast(p_dob);
				}

				GuidPerson guid_tag = new GuidPerson();
				// ParseChain fills the user, household and person guids, and the result replaces
				// the record's Tag, which the match branch casts back to GuidPerson.
				guid_tag.ParseChain(record_one);
				record_one.Tag = guid_tag;

				int score = 0;
				if (String.Compare(guid_tag.id_user, p_guid, true) == 0 && String.Compare(n_last, cn_last, true) == 0) {
					if (String.Compare(n_first, cn_first, true) == 0) {
						score++;
					}
					if (String.Compare(n_middle, cn_middle, true) == 0) {
						score++;
					}

					if (c_sex_1 == c_sex) {
						bool is_match = false;
						// When both birth dates exist but differ, the record is rejected even if
						// the ages agree.
						if (p_dob.Ticks > 0
							&& cn_dob.Ticks > 0) {
							if (p_dob == cn_dob) {
								is_match = true;
								score += 10;
							}
						}
						else if (p_age == cn_age) {
							is_match = true;
						}

						if (is_match) {
							// Strict greater-than keeps the earliest of equally scored records.
							// Example: A matches first and middle by age for 2, B matches only
							// middle and the birth date for 11, so B wins.
							if (record_exact == null || score > score_exact) {
								record_exact = record_one;
								score_exact = score;
							}
						}
					}
				}
			}

			// No candidate matched, so a household is created under the agent record and a person
			// under that household.
			if (record_exact == null) {
				string t_parent = p_table;
				string g_parent = p_guid;
				string t_provenance = p_tag;

				// Create household
				record_household = (TableBasic)t_house.Clone(false);
				record_household["Extension"].MyData = "TelnoVio";
				record_household.New();
				record_household.ParentTable = t_parent;
				record_household.ParentGuid = g_parent;
				record_household["Family"].MyData = cn_last;
				// Node data
				string cn_last_first = PersonName.NameFirst(cn_first, cn_middle);
				// "Smith" plus a PersonName.NameFirst result of "John" gives "Smith, John"; an
				// empty result gives just "Smith".
				record_household["Node"].MyData = cn_last + (cn_last_first.Length > 0 ? ", " + cn_last_first : String.Empty);

				// AgentTag "Web", table "T" and guid "g" give the note: Add to "Web" {T=g}.
				string u_att = "Add to \"" + t_provenance + "\" {" + t_parent + "=" + g_parent + "}";
				Store.Insert(record_household, my_signature, u_att);

				// Update USerProfile's Stats
				BasicLogBook e_log = record_household.TheLogbook;
				// The date and signature of the household's creation logbook entry are copied into
				// a Stats root with one Add element, saved by a second Update.
				BasicLogEntry e_log_last = e_log[e_log.IndexCreate];
				XmlDocument e_stats_doc = new XmlDocument();
				XmlElement e_stats_root = e_stats_doc.CreateElement("Stats");
				e_stats_doc.AppendChild(e_stats_root);
				// Last Add
				XmlElement e_last_add = e_stats_doc.CreateElement("Add");
				e_stats_root.AppendChild(e_last_add);
				e_last_add.SetAttribute("Date", e_log_last.TheDate);
				e_last_add.SetAttribute("Signature", e_log_last.TheSignature);

				record_household["Stats"].MyData = e_stats_doc.OuterXml;
				Store.Update(record_household);

				// The new household becomes the parent and provenance of the person insert.
				t_parent = record_household.MyName;
				g_parent = record_household.MyGuid;
				t_provenance = "Household \"" + record_household["Family"].GetString() + "\"";

				// Create person
				record_exact = (TableBasic)t_person.Clone(false);
				record_exact["Extension"].MyData = "TelnoVio";
				record_exact.New();
				record_exact.ParentTable = t_parent;
				record_exact.ParentGuid = g_parent;
				record_exact["NameFirst"].MyData = cn_first;
				record_exact["NameMiddle"].MyData = cn_middle;
				record_exact["NameLast"].MyData = cn_last;
				// Node data
				record_exact["Node"].MyData = PersonName.NameFullReverse(cn_first, cn_middle, cn_last);
				record_exact["Sex"].MyData = c_sex;
				// HasDOB follows whether a birth date arrived; Age is stored either way.
				if (cn_dob.Ticks > 0) {
					record_exact["HasDOB"].MyData = 1;
					record_exact["DateBirth"].MyData = cn_dob;
				}
				else {
					record_exact["HasDOB"].MyData = 0;
				}
				record_exact["Age"].MyData = cn_age;

				u_att = "Add to \"" + t_provenance + "\" {" + t_parent + "=" + g_parent + "}";
				Store.Insert(record_exact, my_signature, u_att);

				// GUID Tag
				GuidPerson guid_tag = new GuidPerson();
				// The new person never went through ParseChain, so its Tag is built by hand,
				// giving callers the same shape as a matched record.
				guid_tag.id_user = p_guid;
				guid_tag.id_household = record_household.MyGuid;
				guid_tag.id_person = record_exact.MyGuid;
				record_exact.Tag = guid_tag;

				//Retrieve Names, Calc. Stats and Update.
				TableBasic e_user = (TableBasic)t_user.Clone(false);
				e_user.MyGuid = p_guid;
				Store.Read(e_user);
				string e_user_stat_value = e_user["Stats"].GetString();
				// User stats change only when the profile already holds Stats text; an empty value
				// leaves the profile untouched.
				if (e_user_stat_value.Length > 0) {
					XmlDocument e_user_stat_doc = new XmlDocument();
					try {
						// Unparsable text is ignored, and a missing Stats root is then created.
						e_user_stat_doc.LoadXml(e_user_stat_value);
					}
					catch { }
					XmlElement e_user_stat_root = e_user_stat_doc["Stats"];
					if (e_user_stat_root == null) {
						e_user_stat_root = e_user_stat_doc.CreateElement("Stats");
						e_user_stat_doc.AppendChild(e_user_stat_root);
					}

					XmlElement e_user_stat_last_add = e_user_stat_root["LastAdd"];
					if (e_user_stat_last_add == null) {
						e_user_stat_last_add = e_user_stat_doc.CreateElement("LastAdd");
						e_user_stat_root.AppendChild(e_user_stat_last_add);
					}

					// LastAdd is overwritten each time with the new household's type, node text,
					// creation date and signature.
					e_user_stat_last_add.SetAttribute("Type", DataNetType.Join(record_household.MyName, record_household["Extension"].GetString()));
					e_user_stat_last_add.SetAttribute("Node", record_household["Node"].GetString());
					e_user_stat_last_add.SetAttribute("Date", e_log_last.TheDate);
					e_user_stat_last_add.SetAttribute("Signature", e_log_last.TheSignature);

					XmlElement e_user_stat_count = e_user_stat_root["Count"];
					if (e_user_stat_count == null) {
						e_user_stat_count = e_user_stat_doc.CreateElement("Count");
						e_user_stat_root.AppendChild(e_user_stat_count);
					}

					ArrayList count_list = new ArrayList();
					// Total counts households whose parent guid equals the new household's parent
					// (the agent guid), ANDed with the household's WhereAll filter.
					CountItem ci_houses = new CountItem(t_house.MyName, "MyGuid", record_household.WhereAll + " AND ParentGuid = '" + SQLEscape.Out(record_household.ParentGuid) + "'");
					count_list.Add(ci_houses);
					int total_houses = Store.Count(count_list);
					e_user_stat_count.SetAttribute("Total", total_houses.ToString());

					string e_user_stat_value_new = e_user_stat_doc.OuterXml;
					// The profile is written only when the serialized XML differs from what was
					// read.
					if (e_user_stat_value_new != e_user_stat_value) {
						e_user["Stats"].MyData = e_user_stat_value_new;
						Store.Update(e_user);
					}

				}

			}
			else {
				// Confirm name, sex, DOB OR age
				GuidPerson guid_tag = (GuidPerson)record_exact.Tag;
				record_household = (TableBasic)t_house.Clone(false);
				record_household.MyGuid = guid_tag.id_household;
				Store.Read(record_household);

				bool modified = false;

				string cn_prev_first = record_exact["NameFirst"].GetString();
				string cn_prev_middle = record_exact["NameMiddle"].GetString();
				string cn_prev_last = record_exact["NameLast"].GetString();

				// Names only grow: stored "J" and incoming "John" gives "John", while stored
				// "John" and incoming "J" keeps "John"; the last name is never changed.
				if (cn_prev_first.Length < cn_first.Length) {
					cn_prev_first = cn_first;
					record_exact["NameFirst"].MyData = cn_prev_first;
					modified = true;
				}
				if (cn_prev_middle.Length < cn_middle.Length) {
					cn_prev_middle = cn_middle;
					record_exact["NameMiddle"].MyData = cn_prev_middle;
					modified = true;
				}

				if (modified) {
					record_exact["Node"].MyData = PersonName.NameFullReverse(cn_prev_first, cn_prev_middle, cn_prev_last);
				}

				// A record without a birth date takes the incoming one when present; modified is
				// set either way, so a record with HasDOB 0 is written on every resolve.
				if (record_exact["HasDOB"].GetInt32() == 0) {
					if (cn_dob.Ticks > 0) {
						record_exact["HasDOB"].MyData = 1;
						record_exact["DateBirth"].MyData = cn_dob;
					}
					modified = true;
				}

				if (modified) {
					Store.Write(record_exact, my_signature, "Update");
				}
			}

			// Address
			if (ca_line_1.Length > 0) {
				ArrayList query_in_addr = new ArrayList();
				// Addresses belong to the household and are matched on line one.
				query_in_addr.Add(new QueryItem(t_address, "ParentGuid = '" + record_household.MyGuid + "' AND IsDeleted = 0 AND Address = '" + SQLEscape.Out(ca_line_1) + "'", "Type"));
				ArrayList query_out_addr = Store.Query(query_in_addr);
				if (query_out_addr.Count == 0) {
					string t_parent = record_household.MyName;
					string g_parent = record_household.MyGuid;
					string t_provenance = "Household \"" + record_household["Family"].GetString() + "\"";

					// Create address
					TableBasic record_addr = (TableBasic)t_address.Clone(false);
					record_addr["Extension"].MyData = "TelnoVio";
					record_addr.New();
					record_addr.ParentTable = t_parent;
					record_addr.ParentGuid = g_parent;
					record_addr["IsPrimary"].MyData = false;
					// Data fields
					record_addr["Type"].MyData = "Home";
					record_addr["Address"].MyData = ca_line_1;
					record_addr["Address2"].MyData = ca_line_2;
					record_addr["City"].MyData = ca_city;
					record_addr["StateCode"].MyData = ca_state;
					record_addr["StateName"].MyData = ca_state_name;
					record_addr["Country"].MyData = ca_country;
					record_addr["Zip"].MyData = ca_zip;

					string u_att = "Add to \"" + t_provenance + "\" {" + t_parent + "=" + g_parent + "}";
					Store.Insert(record_addr, my_signature, u_att);
				}
				else {
					bool modified = false;
					TableBasic record_addr = (TableBasic)query_out_addr[0];
					string curr_line_1 = record_addr["Address"].GetString();
					string curr_line_2 = record_addr["Address2"].GetString();
					string curr_city = record_addr["City"].GetString();
					string curr_state = record_addr["StateCode"].GetString();
					string curr_country = record_addr["Country"].GetString();
					string curr_zip = record_addr["Zip"].GetString();

					// Each non-empty incoming field that differs by a case-sensitive compare
					// replaces the stored one; empty incoming fields never clear stored data.
					if (ca_line_1.Length > 0 && String.Compare(ca_line_1, curr_line_1) != 0) {
						record_addr["Address"].MyData = ca_line_1;
						modified = true;
					}
					if (ca_line_2.Length > 0 && String.Compare(ca_line_2, curr_line_2) != 0) {
						record_addr["Address2"].MyData = ca_line_2;
						modified = true;
					}
					if (ca_city.Length > 0 && String.Compare(ca_city, curr_city) != 0) {
						record_addr["City"].MyData = ca_city;
						modified = true;
					}
					if (ca_state.Length > 0 && String.Compare(ca_state, curr_state) != 0) {
						record_addr["StateCode"].MyData = ca_state;
						// StateName is written only together with a changed StateCode.
						record_addr["StateName"].MyData = ca_state_name;
						modified = true;
					}
					if (ca_country.Length > 0 && String.Compare(ca_country, curr_country) != 0) {
						record_addr["Country"].MyData = ca_country;
						modified = true;
					}
					if (ca_zip.Length > 0 && String.Compare(ca_zip, curr_zip) != 0) {
						record_addr["Zip"].MyData = ca_zip;
						modified = true;
					}

					if (modified) {
						Store.Write(record_addr, my_signature, "Update");
					}
				}
			}

			// Phone
			if (cp_number.Length > 0) {
				ArrayList query_in_phone = new ArrayList();
				// Phones and emails belong to the person, not the household.
				query_in_phone.Add(new QueryItem(t_phone, "ParentGuid = '" + record_exact.MyGuid + "' AND IsDeleted = 0 AND MyNumber = '" + SQLEscape.Out(cp_number) + "'", "Type"));
				ArrayList query_out_phone = Store.Query(query_in_phone);
				if (query_out_phone.Count == 0) {
					string t_parent = record_exact.MyName;
					string g_parent = record_exact.MyGuid;
					// Provenance here is the person's Node text rather than a quoted table label.
					string t_provenance = record_exact["Node"].GetString();

					// Create phone
					TableBasic record_phone = (TableBasic)t_phone.Clone(false);
					record_phone["Extension"].MyData = "TelnoVio";
					record_phone.New();
					record_phone.ParentTable = t_parent;
					record_phone.ParentGuid = g_parent;
					record_phone["IsPrimary"].MyData = false;
					// Data fields
					record_phone["Type"].MyData = "Home";
					record_phone["MyNumber"].MyData = cp_number;

					string u_att = "Add to \"" + t_provenance + "\" {" + t_parent + "=" + g_parent + "}";
					Store.Insert(record_phone, my_signature, u_att);
				}
				else {
					bool modified = false;
					TableBasic record_phone = (TableBasic)query_out_phone[0];
					string curr_number = record_phone["MyNumber"].GetString();

					if (cp_number.Length > 0 && String.Compare(cp_number, curr_number) != 0) {
						record_phone["MyNumber"].MyData = cp_number;
						modified = true;
					}

					if (modified) {
						Store.Write(record_phone, my_signature, "Update");
					}
				}
			}

			// Email
			if (cm_address.Length > 0) {
				ArrayList query_in_email = new ArrayList();
				query_in_email.Add(new QueryItem(t_email, "ParentGuid = '" + record_exact.MyGuid + "' AND IsDeleted = 0 AND Address = '" + SQLEscape.Out(cm_address) + "'", "Address"));
				ArrayList query_out_email = Store.Query(query_in_email);
				if (query_out_email.Count == 0) {
					string t_parent = record_exact.MyName;
					string g_parent = record_exact.MyGuid;
					string t_provenance = record_exact["Node"].GetString();

					// Create EMail
					TableBasic record_email = (TableBasic)t_email.Clone(false);
					record_email["Extension"].MyData = "TelnoVio";
					record_email.New();
					record_email.ParentTable = t_parent;
					record_email.ParentGuid = g_parent;
					record_email["IsPrimary"].MyData = false;
					// Data fields
					record_email["Address"].MyData = cm_address;

					string u_att = "Add to \"" + t_provenance + "\" {" + t_parent + "=" + g_parent + "}";
					Store.Insert(record_email, my_signature, u_att);
				}
				else {
					bool modified = false;
					TableBasic record_email = (TableBasic)query_out_email[0];
					string curr_address = record_email["Address"].GetString();

					if (cm_address.Length > 0 && String.Compare(cm_address, curr_address) != 0) {
						record_email["Address"].MyData = cm_address;
						modified = true;
					}

					if (modified) {
						Store.Write(record_email, my_signature, "Update");
					}
				}
			}

			// In both branches its Tag holds a GuidPerson with the user, household and person
			// guids.
			return record_exact;
		}

		/// <summary>
		/// Runs while LocaleFormat is -1, reading the init text stored under R_name plus
		/// "|LocaleFormat.Init"; if that yields -1, the next call reads it again.
		/// </summary>
		private void LoadLocaleFormat() {
			if (LocaleFormat == -1) {
				// Load Locale Format
				ResLoad my_res = new ResLoad();

				string my_key_locale_format = @"LocaleFormat.Init";
				InitFile init_lf = new InitFile();
				init_lf.FileText(my_res.LoadString(R_name + "|" + my_key_locale_format));
				LocaleFormat = init_lf.GetInt32("LocaleFormat");

			}
		}
	}
}
