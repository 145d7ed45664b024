/*
 * Turns an enum value into localized text for WPF bindings by building a language key from the
 * converter parameter and the value. ConvertBack hands the value back unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TMS.Transport.Include
{
    /// <summary>
    /// 枚举转换器
    /// </summary>
    public class EnumConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding must supply a ConverterParameter, because ToString() is called on it.
            return Enum(parameter.ToString(), value);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public static string Enum(string type, object value)
        {
            // Example: type "Status" and value 2 give key "Lang.Enum.Status.2". Null and DBNull
            // both skip the lookup and yield null.
            if (value != null && value != System.DBNull.Value)
            {
                return Language.Get("Lang.Enum." + type + "." + value);
            }
            return value as string;
        }
    }
}
