using Library;

namespace DataNetUtil
{
	/// <summary>
	/// A person into the prefixed keys of a person packet, the ones a caller sends to
	/// WebPerson.AutoStoreResolve; with a date of birth the age is counted from it.
	/// </summary>
	public class TablePerson
	{
		static public void Pull(Packet p, TableBasic t, string prefix)
		{
			string first = t["NameFirst"].GetString();
			string middle = t["NameMiddle"].GetString();
			string last = t["NameLast"].GetString();
			p[prefix + "NameFirst"] = first;
			p[prefix + "NameMiddle"] = middle;
			p[prefix + "NameLast"] = last;
			p[prefix + "Name"] = PersonName.NameFull(first, middle, last);
			p[prefix + "NameReverse"] = PersonName.NameFullReverse(first, middle, last);
			p[prefix + "Sex"] = t["Sex"].GetInt32();
			p[prefix + "Age"] = t["Age"].GetInt32();
			if (t["HasDOB"].GetInt32() != 0)
			{
				p[prefix + "DOB"] = t["DateBirth"].GetDateTime();
				p[prefix + "Age"] = PersonAge.CalcAgeLast(t["DateBirth"].GetDateTime());
			}
		}
	}
}
