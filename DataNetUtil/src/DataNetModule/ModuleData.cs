using System;
using System.Collections;

namespace DataNetModule
{
	/// <summary>
	/// The values of one record as the module layer reads them, each of the type the store gave
	/// it; a field the record does not hold reads as null.
	/// </summary>
	public class ModuleData
	{
		private Hashtable the_fields = new Hashtable(StringComparer.OrdinalIgnoreCase);

		static public ModuleData FromTable(Library.TableBasic t)
		{
			ModuleData d = new ModuleData();
			foreach (Library.TableField f in t.FieldList)
				d.the_fields[f.Name] = f.MyData;
			return d;
		}

		public object GetField(string name)
		{
			return the_fields[name];
		}
	}
}
