using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Library
{
    /// <summary>
    /// Version, description and folder of the assembly that creates this object: a program or
    /// plug-in reads its own, not Library's. RPath ends with the directory separator.
    /// </summary>
    public class AssemblyInfo
    {
        public Version Version;
        public string Description;
        public string RPath;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AssemblyInfo()
        {
            Assembly a = Assembly.GetCallingAssembly();
            Version = a.GetName().Version;
            object[] d = a.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            Description = d.Length > 0 ? ((AssemblyDescriptionAttribute)d[0]).Description : string.Empty;
            RPath = Path.GetDirectoryName(Path.GetFullPath(a.Location)) + Path.DirectorySeparatorChar;
        }
    }
}
