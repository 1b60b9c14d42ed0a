// Stand-in for LibExternal.DLL, the plug-in that a build ships for the External command of its
// update scripts (NETUpdate FormMain loads it from the build folder). The real one belongs to
// a build, not to this project; this one keeps a line for each call in LibExternal.LOG in the
// build folder: the action, its parameter and the script's variables as packet markup.
using System.IO;

namespace Library
{
    public class ExternalLoad
    {
        public void Invoke(string path, string action, string inside, string param)
        {
            File.AppendAllText(path + "LibExternal.LOG", action + "\t" + param + "\t" + inside + "\r\n");
        }
    }
}
