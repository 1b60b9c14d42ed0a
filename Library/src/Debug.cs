using System.IO;

namespace Library
{
    /// <summary>
    /// A plug-in's debug log. With a path it starts the file afresh and appends each line as it
    /// comes, so the lines before a failure stay; with an empty path every call does nothing.
    /// </summary>
    public class Debug
    {
        string Path;

        public Debug(string path)
        {
            Path = path;
            if (IsRecording) File.WriteAllText(Path, string.Empty);
        }

        public bool IsRecording
        {
            get { return Path.Length > 0; }
        }

        public void AppendText(string text)
        {
            if (IsRecording) File.AppendAllText(Path, text);
        }

        public void Exception(string message)
        {
            AppendText("\r\nException: " + message + "\r\n");
        }

        public void EndOfData()
        {
            AppendText("\r\nEnd of data.\r\n");
        }
    }
}
