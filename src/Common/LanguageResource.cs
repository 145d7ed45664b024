using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Common
{
    /// <summary>
    /// The language strings embedded in an assembly as the resource "Language.txt", one
    /// "key=value" line each.
    /// </summary>
    public class LanguageResource
    {
        #region 变量
        private Dictionary<string, string> _strings = new Dictionary<string, string>();
        #endregion

        #region 方法
        public LanguageResource(Assembly assembly)
        {
            using (var reader = new StreamReader(assembly.GetManifestResourceStream("Language.txt"), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var index = line.IndexOf('=');
                    if (index > 0 && !line.StartsWith("#"))
                    {
                        this._strings[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                    }
                }
            }
        }

        /// <summary>
        /// The text of the key, or the key itself when there is none.
        /// </summary>
        public string this[string key]
        {
            get
            {
                string text;
                return key != null && this._strings.TryGetValue(key, out text) ? text : key;
            }
        }

        /// <summary>
        /// The text with {0}, {1}… filled from args; an arg that is a key gives its text.
        /// </summary>
        public string this[string key, string[] args]
        {
            get { return string.Format(this[key], args.Select(i => (object)this[i]).ToArray()); }
        }
        #endregion
    }
}
