using System;

namespace Library
{
	/// <summary>
	/// Picks an entry of a resource container: the named one if the container holds it, else the
	/// default.
	/// </summary>
	public static class ResResolve
	{
		public static string FileName(string rpath, string resname, string name, string defname, string ext)
		{// the spec "file|entry" for ResLoad
			string fname = rpath + resname;
			string result = defname + ext;
			if (name.Trim().Length > 0)
			{
				foreach (ResFileDirEntry entry in new ResFile().GetDir(fname).Directory)
				{
					if (string.Compare(entry.Name, name.Trim() + ext, true) == 0) result = entry.Name;
				}
			}

			return fname + "|" + result;
		}
	}
}
