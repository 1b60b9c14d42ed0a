using Library;

namespace DataNetModule
{
	/// <summary>
	/// Names and addresses composed from the fields of a record whose names start with the
	/// prefix: prefix + NameFirst, NameMiddle, NameLast, NameTitle, Address, Address2, City,
	/// StateCode, StateName, Zip, Country. The locale form 0 writes the state code, 1 the state
	/// name.
	/// </summary>
	static public class ComposeData
	{
		static private string Field(ModuleData d, string name)
		{
			return MyConvert.ToString(d.GetField(name)).Trim();
		}

		static private string Join(string a, string between, string b)
		{
			if (a.Length == 0) return b;
			if (b.Length == 0) return a;
			return a + between + b;
		}

		// "First Middle Last".
		static public string NameFull(ModuleData d, string prefix)
		{
			return PersonName.NameFull(Field(d, prefix + "NameFirst"), Field(d, prefix + "NameMiddle"), Field(d, prefix + "NameLast"));
		}

		// "Last, First Middle".
		static public string NameFullReverse(ModuleData d, string prefix)
		{
			return PersonName.NameFullReverse(Field(d, prefix + "NameFirst"), Field(d, prefix + "NameMiddle"), Field(d, prefix + "NameLast"));
		}

		// "Title Last" when a title is held, else the full name.
		static public string NameFormal(ModuleData d, string prefix)
		{
			string title = Field(d, prefix + "NameTitle");
			string last = Field(d, prefix + "NameLast");
			return title.Length > 0 && last.Length > 0 ? title + " " + last : NameFull(d, prefix);
		}

		// Both address lines on one line.
		static public string Address(ModuleData d, string prefix)
		{
			return Join(Field(d, prefix + "Address"), ", ", Field(d, prefix + "Address2"));
		}

		// "City, ST Zip", or with form 1 "City, State Zip".
		static public string Locale(ModuleData d, string prefix, int form)
		{
			string state = Field(d, prefix + (form == 1 ? "StateName" : "StateCode"));
			return Join(Field(d, prefix + "City"), ", ", Join(state, " ", Field(d, prefix + "Zip")));
		}

		// The address lines, the locale and the country, one a line.
		static public string AddFull(ModuleData d, string prefix, int form)
		{
			string text = Join(Field(d, prefix + "Address"), "\r\n", Field(d, prefix + "Address2"));
			return Join(Join(text, "\r\n", Locale(d, prefix, form)), "\r\n", Field(d, prefix + "Country"));
		}
	}
}
