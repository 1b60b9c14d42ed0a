using System;
using System.Collections;
using System.IO;
using System.IO.Compression;

namespace Library
{
	/// <summary>
	/// A resource container (.NETRes) is a zip archive of named entries; entry names match
	/// without regard to case.
	/// </summary>
	public class ResFile
	{
		public ResFile()
		{
		}

		public void Make(string fname)
		{// create an empty container, replacing any file of that name
			// FileMode.Create empties any file of that name. Disposing writes a valid empty
			// archive.
			new ZipArchive(new FileStream(fname, FileMode.Create), ZipArchiveMode.Create).Dispose();
		}

		public void Insert(string fname, string[] files, ResCompress mode)
		{// add files under their bare names, replacing entries of the same name
			// Any mode but Off compresses.
			CompressionLevel level = mode == ResCompress.Off ? CompressionLevel.NoCompression : CompressionLevel.Optimal;
			using (ZipArchive archive = ZipFile.Open(fname, ZipArchiveMode.Update))
			{
				foreach (string file in files)
				{
					string name = Path.GetFileName(file);
					// The lookup ignores case, so a name that differs only in case replaces the
					// old entry instead of adding a second one.
					ZipArchiveEntry old = ResLoad.Find(archive, name);
					if (old != null) old.Delete();
					// Entries take bare file names, so of two files with the same name from
					// different folders, the later one wins.
					archive.CreateEntryFromFile(file, name, level);
				}
			}
		}

		public ResFileDir GetDir(string fname)
		{// list the entries of a container
			ResFileDir result = new ResFileDir();
			using (ZipArchive archive = ZipFile.OpenRead(fname))
			{
				foreach (ZipArchiveEntry entry in archive.Entries)
				{
					ResFileDirEntry next = new ResFileDirEntry();
					// FullName keeps any folder path; callers strip it as they need.
					next.Name = entry.FullName;
					result.Directory.Add(next);
				}
			}

			return result;
		}
	}

	public class ResFileDir
	{
		public ArrayList Directory;

		public ResFileDir()
		{
			Directory = new ArrayList();
		}
	}

	public class ResFileDirEntry
	{
		public string Name;

		public ResFileDirEntry()
		{
			Name = string.Empty;
		}
	}

	public enum ResCompress
	{
		Off,
		On
	}
}
