using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace PulseEngine
{
    /// <summary>
    /// Objects kept on disk as JSON under the app's data folder.
    /// </summary>
    public static class DataStore
    {
        public static string persistentDataPath
        {
            get
            {
                return Application.persistentDataPath;
            }
        }

        public static void Save<T>(T obj, string path)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(obj, Formatting.Indented));
        }

        /// <summary>
        /// Fills target from the file; a missing file leaves it as it is.
        /// </summary>
        public static void Load<T>(string path, T target)
        {
            if (File.Exists(path))
            {
                JsonConvert.PopulateObject(File.ReadAllText(path), target);
            }
        }
    }
}
