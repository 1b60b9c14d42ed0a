using System;
using System.Collections;
using Library;
using DataNetCommon;
using MySqlConnector;

namespace DataNetWeb {
	/// <summary>
	/// The client database on MariaDB: the tables of DataNet.sql, each record keyed by MyGuid and
	/// linked to its parent by ParentTable and ParentGuid, its log book kept as markup in the
	/// column LogBook. The connection string is the token Connection of DataNetWeb.Init beside
	/// this library. Callers pass where and order fragments; the values this class adds itself go
	/// as parameters.
	/// </summary>
	public class WebStore {
		private string the_connection;
		private Hashtable the_tables = new Hashtable();

		public WebStore() {
			AssemblyInfo my_assembly = new AssemblyInfo();
			InitFile init = new InitFile();
			init.FileLoad(my_assembly.RPath + "DataNetWeb.Init");
			the_connection = init.GetString("Connection");
		}

		public TableBasic this[string name] {
			get { return GetTable(name); }
		}

		// The template of a table: its columns without data.
		public TableBasic GetTable(string name) {
			TableBasic t = (TableBasic)the_tables[name];
			if (t == null) {
				ArrayList names = new ArrayList();
				using (MySqlConnection c = Open())
				using (MySqlDataReader r = Command(c, "SELECT * FROM " + name + " LIMIT 0").ExecuteReader()) {
					for (int i = 0; i < r.FieldCount; i++)
						if (r.GetName(i) != "LogBook")
							names.Add(r.GetName(i));
				}
				the_tables[name] = t = new TableBasic(name, (string[])names.ToArray(typeof(string)));
			}
			return t;
		}

		// Fills the record whose MyGuid is set; a record not found is left as it is.
		public void Read(TableBasic t) {
			ArrayList rows = Select(t, "SELECT * FROM " + t.MyName + " WHERE MyGuid = @p0", t.MyGuid);
			if (rows.Count > 0) {
				TableBasic found = (TableBasic)rows[0];
				foreach (TableField f in found.FieldList)
					t[f.Name].MyData = f.MyData;
				t.TheLogbook = found.TheLogbook;
			}
		}

		// The records of each schema level under their parent, from the root record down.
		public BasicTreeData Tree(BasicTreeSchema bts, string root_guid) {
			BasicTreeData tree = new BasicTreeData();
			tree.my_child = Branch(bts.my_child, root_guid);
			return tree;
		}

		private ArrayList Branch(ArrayList schema, string parent_guid) {
			ArrayList nodes = new ArrayList();
			foreach (BasicNodeSchema s in schema) {
				foreach (TableBasic t in Select(s.my_table, "SELECT * FROM " + s.my_table.MyName + " WHERE ParentGuid = @p0" + Clause(" AND ", s.my_where, s.my_order), parent_guid)) {
					BasicNodeData n = new BasicNodeData(t);
					n.my_child = Branch(s.my_child, t.MyGuid);
					nodes.Add(n);
				}
			}
			return nodes;
		}

		/// <summary>
		/// The records of each query that lie under root_guid. Each one's Tag gets its chain of
		/// ancestors, nearest first, as tab-separated "Table,Guid" links up to the UserProfile.
		/// </summary>
		public void RootQuery(BasicRootQuery brq) {
			foreach (QueryItem q in brq.q_list) {
				foreach (TableBasic t in Select(q.my_table, "SELECT * FROM " + q.my_table.MyName + Clause(" WHERE ", q.my_where, q.my_order))) {
					string chain = String.Empty;
					bool under = false;
					string the_table = t.ParentTable;
					string the_guid = t.ParentGuid;
					while (the_table.Length > 0) {
						chain += (chain.Length > 0 ? "\t" : String.Empty) + the_table + "," + the_guid;
						under |= String.Compare(the_guid, brq.root_guid, true) == 0;
						if (String.Compare(the_table, "UserProfile", true) == 0)
							break;
						TableBasic parent = (TableBasic)GetTable(the_table).Clone(false);
						parent.MyGuid = the_guid;
						Read(parent);
						the_table = parent.ParentTable;
						the_guid = parent.ParentGuid;
					}
					if (under) {
						t.Tag = chain;
						brq.result.Add(t);
					}
				}
			}
		}

		// Adds the record, with a key of its own if it has none and its creation entry in the log
		// book, then reads it back with the values the database gave the fields not set.
		public void Insert(TableBasic t, string the_signature, string the_reason) {
			if (t.MyGuid.Length == 0)
				t.New();
			t.TheLogbook.Add(the_signature, the_reason);
			ArrayList names = new ArrayList();
			ArrayList values = new ArrayList();
			foreach (TableField f in t.FieldList) {
				if (f.MyData != null) {
					names.Add(f.Name);
					values.Add(f.MyData);
				}
			}
			names.Add("LogBook");
			values.Add(t.TheLogbook.MarkupOut());
			string marks = String.Empty;
			for (int i = 0; i < values.Count; i++)
				marks += (i > 0 ? ", @p" : "@p") + i;
			Execute("INSERT INTO " + t.MyName + " (" + String.Join(", ", (string[])names.ToArray(typeof(string))) + ") VALUES (" + marks + ")", values.ToArray());
			Read(t);
		}

		// Saves the fields without a log book entry.
		public bool Update(TableBasic t) {
			return Save(t, false);
		}

		// Saves the fields with an entry in the log book.
		public bool Write(TableBasic t, string the_signature, string the_reason) {
			t.TheLogbook.Add(the_signature, the_reason);
			return Save(t, true);
		}

		private bool Save(TableBasic t, bool with_log) {
			ArrayList values = new ArrayList();
			string sets = String.Empty;
			foreach (TableField f in t.FieldList) {
				if (f.Name != "MyGuid") {
					sets += (values.Count > 0 ? ", " : String.Empty) + f.Name + " = @p" + values.Count;
					values.Add(f.MyData);
				}
			}
			if (with_log) {
				sets += ", LogBook = @p" + values.Count;
				values.Add(t.TheLogbook.MarkupOut());
			}
			values.Add(t.MyGuid);
			return Execute("UPDATE " + t.MyName + " SET " + sets + " WHERE MyGuid = @p" + (values.Count - 1), values.ToArray()) > 0;
		}

		public ArrayList Query(ArrayList q_list) {
			ArrayList result = new ArrayList();
			foreach (QueryItem q in q_list)
				result.AddRange(Select(q.my_table, "SELECT * FROM " + q.my_table.MyName + Clause(" WHERE ", q.my_where, q.my_order)));
			return result;
		}

		public int Count(ArrayList c_list) {
			int total = 0;
			foreach (CountItem ci in c_list) {
				using (MySqlConnection c = Open())
					total += Convert.ToInt32(Command(c, "SELECT COUNT(" + ci.my_column + ") FROM " + ci.my_table + Clause(" WHERE ", ci.my_where, String.Empty)).ExecuteScalar());
			}
			return total;
		}

		private static string Clause(string join, string the_where, string the_order) {
			return (the_where.Length > 0 ? join + "(" + the_where + ")" : String.Empty) + (the_order.Length > 0 ? " ORDER BY " + the_order : String.Empty);
		}

		private MySqlConnection Open() {
			MySqlConnection c = new MySqlConnection(the_connection);
			c.Open();
			return c;
		}

		private static MySqlCommand Command(MySqlConnection c, string sql, params object[] values) {
			MySqlCommand cmd = new MySqlCommand(sql, c);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, values[i] == null ? DBNull.Value : values[i]);
			return cmd;
		}

		private int Execute(string sql, params object[] values) {
			using (MySqlConnection c = Open())
				return Command(c, sql, values).ExecuteNonQuery();
		}

		// The rows as records of the template's table, each with its log book.
		private ArrayList Select(TableBasic template, string sql, params object[] values) {
			ArrayList rows = new ArrayList();
			using (MySqlConnection c = Open())
			using (MySqlDataReader r = Command(c, sql, values).ExecuteReader()) {
				while (r.Read()) {
					TableBasic t = (TableBasic)template.Clone(false);
					for (int i = 0; i < r.FieldCount; i++) {
						object v = r.IsDBNull(i) ? null : r.GetValue(i);
						if (r.GetName(i) == "LogBook")
							t.TheLogbook.MarkupIn((string)v);
						else
							t[r.GetName(i)].MyData = v;
					}
					rows.Add(t);
				}
			}
			return rows;
		}
	}
}
