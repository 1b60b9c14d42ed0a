using Microsoft.Win32;

namespace Library
{
    public static class RegKeyUtil
    {
        /// <summary>Copies the values of one key to another; a value already there stays unless overwrite.</summary>
        public static void ValueCopy(RegistryKey from, RegistryKey to, bool overwrite)
        {
            foreach (string name in from.GetValueNames())
            {
                if (overwrite || to.GetValue(name) == null)
                {
                    to.SetValue(name, from.GetValue(name), from.GetValueKind(name));
                }
            }
        }

        public static void ValueClear(RegistryKey key)
        {
            foreach (string name in key.GetValueNames())
            {
                key.DeleteValue(name);
            }
        }
    }
}
