using System;
using System.IO;

namespace Library
{
    /// <summary>Local: the user's own folders ("USER"); Common: those of all users ("ALL").</summary>
    public enum WorkPathType
    {
        Local,
        Common
    }

    /// <summary>
    /// The folders a program keeps its data in and puts its shortcuts on; each ends with the
    /// directory separator. A build's data folder is Gate\Build under the application data.
    /// </summary>
    public static class WorkPath
    {
        public static string FolderBuild(WorkPathType type, string gate, string build)
        {
            string root = Environment.GetFolderPath(type == WorkPathType.Local
                ? Environment.SpecialFolder.LocalApplicationData : Environment.SpecialFolder.CommonApplicationData);
            return Path.Combine(root, gate, build) + Path.DirectorySeparatorChar;
        }

        // Mono on Linux knows no desktop of all users: that one is refused rather than guessed.
        public static string Desktop(WorkPathType type)
        {
            string path = Environment.GetFolderPath(type == WorkPathType.Local
                ? Environment.SpecialFolder.DesktopDirectory : Environment.SpecialFolder.CommonDesktopDirectory);
            if (path.Length == 0) throw new Exception("No desktop folder for " + (type == WorkPathType.Local ? "the user" : "all users"));
            return path + Path.DirectorySeparatorChar;
        }
    }
}
