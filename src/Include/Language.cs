/*
 * Looks up localized strings in one LanguageResource built over this assembly and shared by every
 * instance and call. In XAML it works as a markup extension keyed by its constructor argument. In
 * code, the static Get overloads pack up to three arguments into an array for the indexer.
 */
using Common;
using System;
using System.Reflection;
using System.Windows.Markup;

namespace TMS.Transport.Include
{
    /// <summary>
    /// 语言
    /// </summary>
    public class Language : MarkupExtension
    {
        #region 变量
        private string _key;
        private static LanguageResource _languageResource = new LanguageResource(Assembly.GetExecutingAssembly());
        #endregion

        #region 方法
        public Language(string key)
        {
            this._key = key;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _languageResource[_key];
        }

        public static string Get(string key)
        {
            return _languageResource[key];
        }

        public static string Get(string key, string arg)
        {
            return _languageResource[key, new string[] { arg }];
        }

        public static string Get(string key, string arg1, string arg2)
        {
            return _languageResource[key, new string[] { arg1, arg2 }];
        }

        public static string Get(string key, string arg1, string arg2, string arg3)
        {
            return _languageResource[key, new string[] { arg1, arg2, arg3 }];
        }

        /// <summary>
        /// Unlike the other overloads, this one is an instance member, so calling it needs a
        /// Language object.
        /// </summary>
        public string Get(string key, string[] args)
        {
            return _languageResource[key, args];
        }
        #endregion
    }
}
