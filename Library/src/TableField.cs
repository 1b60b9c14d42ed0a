using System;

namespace Library
{
    /// <summary>
    /// One field of a TableBasic record; MyData holds the value as the store gives it, or null.
    /// </summary>
    public class TableField
    {
        public string Name;
        public object MyData;

        public TableField(string name)
        {
            Name = name;
        }

        public string GetString()
        {
            return MyConvert.ToString(MyData);
        }

        public int GetInt32()
        {
            return MyData == null ? 0 : Convert.ToInt32(MyData);
        }

        public DateTime GetDateTime()
        {
            return MyData == null ? new DateTime(0) : Convert.ToDateTime(MyData);
        }
    }
}
