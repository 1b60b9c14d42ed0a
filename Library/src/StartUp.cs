using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// Whether a program starts for the first time since it was installed or updated: the stamp
    /// of its resource file (Info "ResourceFile" in the program folder) is kept in the user's
    /// init file, and a different stamp means a fresh start.
    /// </summary>
    public static class StartUp
    {
        public static bool Run(Form the_parent, string rpath, Hashtable info, InitFile init)
        {
            string file = rpath + (string)info["ResourceFile"];
            string stamp = File.Exists(file) ? File.GetLastWriteTimeUtc(file).Ticks.ToString() : string.Empty;
            if (init.GetString("StartUp") == stamp) return false;
            init.TokenSet("StartUp", stamp);
            return true;
        }
    }
}
