using System;
using System.Reflection;

namespace Library
{
    /// <summary>
    /// Runs an action of a calculator plug-in by name. A plug-in named N is the file N.dll in the
    /// folder rpath, holding the class N.N; its exceptions reach the caller as thrown.
    /// </summary>
    public static class BaseCalcLoad
    {
        public static void Invoke(string rpath, string name, Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
        {
            BaseCalc calc = (BaseCalc)Create(rpath, name);
            calc.DoCalc(DataPerson, DataIn, DataOut, Action);
        }

        // Makes a new object of the plug-in named name in the folder rpath; the loaders of the
        // other plug-in kinds make theirs here too.
        internal static object Create(string rpath, string name)
        {
            Assembly a = Assembly.LoadFrom(rpath + name + ".dll");
            Type t = a.GetType(name + "." + name, true);
            return Activator.CreateInstance(t);
        }
    }
}
