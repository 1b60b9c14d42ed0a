namespace Library
{
    /// <summary>
    /// Opens the keys of Library's registry root: the root itself, the key of a gate's build,
    /// or any path under the current user's hive. A false return means the key could not be
    /// opened.
    /// </summary>
    public static class WorkReg
    {
        const string Root = "Software\\Library";

        public static bool KeyRoot(WorkRegKey key)
        {
            return key.Open(Root);
        }

        public static string PathToBuild(string gate, string build)
        {
            return Root + "\\" + gate + "\\" + build;
        }

        public static bool KeyBuild(WorkRegKey key, string gate, string build)
        {
            return key.Open(PathToBuild(gate, build));
        }

        public static bool KeyPath(WorkRegKey key, string path)
        {
            return key.Open(path);
        }
    }
}
