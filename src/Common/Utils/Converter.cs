using System;
using System.Globalization;

namespace Common.Utils
{
    public static class Converter
    {
        /// <summary>
        /// Converts a database or JSON value: null and DBNull give default(T); numbers and dates
        /// held as strings or as other types are changed to T, or to the type inside a Nullable.
        /// </summary>
        public static T Convert<T>(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
