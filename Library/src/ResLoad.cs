using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Library
{
	/// <summary>
	/// Reads entries of a resource container, each named by a spec "file|entry". A missing file
	/// or entry throws; Date holds the stored date of the entry read last.
	/// </summary>
	public class ResLoad
	{
		public DateTime Date;

		public ResLoad()
		{
			Date = DateTime.MinValue;
		}

		public byte[] LoadByte(string spec)
		{
			int split = spec.LastIndexOf('|');
			if (split < 0) throw (new Exception("Library.ResLoad - Invalid resource \"" + spec + "\""));
			string fname = spec.Substring(0, split);
			string name = spec.Substring(split + 1);
			if (!File.Exists(fname)) throw (new Exception("Library.ResLoad - File \"" + fname + "\" not found"));

			using (ZipArchive archive = ZipFile.OpenRead(fname))
			{
				ZipArchiveEntry entry = Find(archive, name);
				if (entry == null) throw (new Exception("Library.ResLoad - Entry \"" + name + "\" not found in \"" + fname + "\""));
				MemoryStream data = new MemoryStream();
				using (Stream s = entry.Open()) s.CopyTo(data);
				Date = entry.LastWriteTime.DateTime;
				return data.ToArray();
			}
		}

		public string LoadString(string spec)
		{// text in UTF-8, or as its byte order mark tells
			byte[] data = LoadByte(spec);
			using (StreamReader r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
				return r.ReadToEnd();
		}

		public Bitmap LoadImage(string spec)
		{
			// The bitmap keeps reading its stream, so the stream is left open.
			return new Bitmap(new MemoryStream(LoadByte(spec)));
		}

		public void Extract(string spec, string fname)
		{
			File.WriteAllBytes(fname, LoadByte(spec));
		}

		internal static ZipArchiveEntry Find(ZipArchive archive, string name)
		{
			foreach (ZipArchiveEntry entry in archive.Entries)
			{
				if (string.Compare(entry.FullName, name, true) == 0) return entry;
			}

			return null;
		}
	}
}
