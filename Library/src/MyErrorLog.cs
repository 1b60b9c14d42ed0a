using System;
using System.IO;
using System.Text;

namespace Library
{
    /// <summary>
    /// A plain text log of errors: each entry is the time, then the exception as it prints.
    /// FileRead of a file that does not exist yet starts an empty log.
    /// </summary>
    public class MyErrorLog
    {
        public static string DefaultFile = "ErrorLog.txt";
        StringBuilder Text = new StringBuilder();

        public void FileRead(string path)
        {
            Text.Length = 0;
            if (File.Exists(path)) Text.Append(File.ReadAllText(path));
        }

        public void Append(Exception err)
        {
            Text.Append(MyConvert.ToString(DateTime.Now)).Append(' ').Append(err.ToString()).Append("\r\n");
        }

        public void FileWrite(string path)
        {
            File.WriteAllText(path, Text.ToString());
        }
    }
}
