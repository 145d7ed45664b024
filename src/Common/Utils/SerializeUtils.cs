using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace Common.Utils
{
    /// <summary>
    /// Local settings: one shared instance per type, kept in a JSON file under the user's local
    /// application data.
    /// </summary>
    public static class SerializeUtils
    {
        #region 变量
        private static Dictionary<Type, object> _instances = new Dictionary<Type, object>();
        #endregion

        #region 方法
        /// <summary>
        /// The shared instance, read from its file on first use, or a new one when there is none.
        /// </summary>
        public static T Get<T>() where T : new()
        {
            object instance;
            if (!_instances.TryGetValue(typeof(T), out instance))
            {
                var path = GetPath(typeof(T));
                instance = File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : new T();
                _instances[typeof(T)] = instance;
            }
            return (T)instance;
        }

        /// <summary>
        /// Writes the shared instance back to its file.
        /// </summary>
        public static void Save<T>() where T : new()
        {
            var path = GetPath(typeof(T));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(Get<T>(), Formatting.Indented));
        }

        private static string GetPath(Type type)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TMS", type.FullName + ".json");
        }
        #endregion
    }
}
