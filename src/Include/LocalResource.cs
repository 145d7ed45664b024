/*
 * Markup extension that reads values from the assembly's resource dictionary. The first
 * constructor call loads that dictionary into a static field, and every later use shares it.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace TMS.Transport.Include
{
    /// <summary>
    /// 本地资源
    /// </summary>
    public class LocalResource : MarkupExtension
    {
        #region 变量
        private string _key;
        private static ResourceDictionary _resource;
        #endregion

        #region 方法
        public LocalResource(string key)
        {
            this._key = key;

            if (_resource == null)
            {
                _resource = new ResourceDictionary()
                {
                    Source = new Uri(@"pack://application:,,,/TMS.Transport;component/Resource.xaml")
                };
            }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_resource.Contains(_key))
            {
                return _resource[_key];
            }
            // A missing key yields the key text itself, so the gap shows up in the UI.
            return _key;
        }

        /// <summary>
        /// Depends on a LocalResource having been constructed first, because until then _resource
        /// is null.
        /// </summary>
        public static object FindResource(string key)
        {
            return _resource[key];
        }
        #endregion
    }
}
