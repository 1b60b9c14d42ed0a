using System;
using System.Collections;

namespace Library
{
    /// <summary>
    /// One record of a table of the client database: its fields by name in the order of the
    /// table's columns, its key MyGuid, its link to its parent record and its log book. A store
    /// makes the template of a table from its columns; callers clone it and fill the fields.
    /// </summary>
    public class TableBasic
    {
        public object Tag;
        public BasicLogBook TheLogbook;
        string Name;
        ArrayList Fields;
        Hashtable ByName;

        public TableBasic(string name, params string[] fields)
        {
            Name = name;
            TheLogbook = new BasicLogBook();
            Fields = new ArrayList();
            ByName = new Hashtable(StringComparer.OrdinalIgnoreCase);
            foreach (string f in fields)
            {
                TableField field = new TableField(f);
                Fields.Add(field);
                ByName[f] = field;
            }
        }

        public string MyName
        {
            get { return Name; }
        }

        // The field of that name, or null when the table has no such column.
        public TableField this[string name]
        {
            get { return (TableField)ByName[name]; }
        }

        public ArrayList FieldList
        {
            get { return Fields; }
        }

        public string MyGuid
        {
            get { return this["MyGuid"].GetString(); }
            set { this["MyGuid"].MyData = value; }
        }

        public string ParentTable
        {
            get { return this["ParentTable"].GetString(); }
            set { this["ParentTable"].MyData = value; }
        }

        public string ParentGuid
        {
            get { return this["ParentGuid"].GetString(); }
            set { this["ParentGuid"].MyData = value; }
        }

        // The condition that admits every record not deleted.
        public string WhereAll
        {
            get { return "IsDeleted = 0"; }
        }

        // The same table's fields; with data, their values and the log book too.
        public object Clone(bool data)
        {
            string[] names = new string[Fields.Count];
            for (int i = 0; i < names.Length; i++) names[i] = ((TableField)Fields[i]).Name;
            TableBasic t = new TableBasic(Name, names);
            if (data)
            {
                for (int i = 0; i < names.Length; i++) ((TableField)t.Fields[i]).MyData = ((TableField)Fields[i]).MyData;
                t.TheLogbook = TheLogbook;
            }
            return t;
        }

        // Makes this a new record with a key of its own; the fields already set stay.
        public void New()
        {
            MyGuid = Guid.NewGuid().ToString();
            TheLogbook = new BasicLogBook();
        }
    }
}
