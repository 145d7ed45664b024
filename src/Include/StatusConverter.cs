/*
 * Turns a status code into localized text for WPF bindings, with the converter parameter naming
 * the status type. Converting back returns the value unchanged.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace TMS.Transport.Include
{
    public class StatusConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding must supply a ConverterParameter, because ToString is called on it.
            return Status(parameter.ToString(), value);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        /// <summary>
        /// 获取状态名称
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Status(string type, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                // Both null and DBNull yield null here.
                return value as string;
            }

            // For example, type Order and value 20 give the key Lang.Status.Order.20, which is the
            // same key OrderStatus uses.
            return Language.Get("Lang.Status." + type + "." + value?.ToString());
        }
    }
}
