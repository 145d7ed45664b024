using System.Data;

namespace Common.Utils
{
    public static class DataColumnUtils
    {
        /// <summary>
        /// A new "IsSelected" column, false by default, on every read: a column belongs to one
        /// table.
        /// </summary>
        public static DataColumn IsSelectedDefaultFalse
        {
            get { return new DataColumn("IsSelected", typeof(bool)) { DefaultValue = false }; }
        }
    }
}
