/*
 * Keeps one InitFile per name, so repeated loads of a name reuse the same object, and Flush saves
 * every cached file under its name. The shared parent is set only during each load or save.
 */
namespace Library
{
    public class InitCache
    {
        InitFile Parent;
        System.Collections.Hashtable Cache;

        public InitCache(InitFile parent)
        {
            Parent = parent;
            Cache = new System.Collections.Hashtable();
        }

        public InitFile Load(string name)
        {
            InitFile r = (InitFile)Cache[name];
            // A name not yet cached reads as null from the Hashtable, so the file is loaded.
            if (r == null)
            {
                r = new InitFile();
                r.Parent = Parent;
                r.FileLoad(name);
                r.Parent = null;
                Cache[name] = r;
            }
            return r;
        }

        public void Flush()
        {
            System.Collections.IDictionaryEnumerator e = Cache.GetEnumerator();
            while (e.MoveNext())
            {
                InitFile r = (InitFile)e.Value;
                r.Parent = Parent;
                r.FileSave((string)e.Key);
                r.Parent = null;
            }
        }

        public void Clear()
        {
            // This drops entries without saving them, so call Flush first to keep changes.
            Cache.Clear();
        }
    }
}
