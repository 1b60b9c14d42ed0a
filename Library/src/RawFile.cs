using System.IO;

namespace Library
{
    /// <summary>A whole file as bytes, read or written in one call.</summary>
    public static class RawFile
    {
        public static byte[] Read(string path)
        {
            return File.ReadAllBytes(path);
        }

        public static void Write(string path, byte[] data)
        {
            File.WriteAllBytes(path, data);
        }
    }
}
