using System.Collections;
using Microsoft.Win32;

namespace Library
{
    /// <summary>
    /// An open registry key that steps in and out of its subkeys; Key is the key it stands on.
    /// </summary>
    public class WorkRegKey
    {
        public RegistryKey Key;
        WorkRegMode Mode;
        string Path;
        Stack Outer = new Stack();

        public WorkRegKey(WorkRegType type, WorkRegMode mode)
        {
            Mode = mode;
        }

        RegistryKey Open(RegistryKey from, string name)
        {
            if (Mode == WorkRegMode.ReadWrite || Mode == WorkRegMode.WriteCreate)
            {
                return from.CreateSubKey(name);
            }
            return from.OpenSubKey(name, Mode == WorkRegMode.Write);
        }

        internal bool Open(string path)
        {
            Path = path;
            Key = Open(Registry.CurrentUser, path);
            return Key != null;
        }

        public bool StepIn(string name)
        {
            RegistryKey k = Open(Key, name);
            if (k != null)
            {
                Outer.Push(Key);
                Key = k;
            }
            return k != null;
        }

        public void StepOut()
        {
            StepOut(false);
        }

        /// <summary>Goes back to the outer key; with delete, the key left is deleted with all under it.</summary>
        public void StepOut(bool delete)
        {
            string name = Key.Name.Substring(Key.Name.LastIndexOf('\\') + 1);
            Key.Close();
            Key = (RegistryKey)Outer.Pop();
            if (delete)
            {
                Key.DeleteSubKeyTree(name, false);
            }
        }

        public void Close()
        {
            Close(false);
        }

        /// <summary>Closes every key it holds; with delete, the key it opened is deleted with all under it.</summary>
        public void Close(bool delete)
        {
            while (Outer.Count > 0)
            {
                StepOut();
            }
            Key.Close();
            if (delete)
            {
                Registry.CurrentUser.DeleteSubKeyTree(Path, false);
            }
        }
    }
}
