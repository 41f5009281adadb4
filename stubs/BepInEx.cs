// Stand-in for the BepInEx mod loader: the plugin attributes, and the plugin's own config file,
// kept as plain "Section.Key = value" lines.
using BepInEx.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID;

        /// <summary>
        /// Name and version are dropped in this stub, unlike BepInEx, which keeps them on the
        /// attribute.
        /// </summary>
        public BepInPlugin(string guid, string name, string version) { GUID = guid; }
    }

    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency = 1 }

        public BepInDependency(string guid, DependencyFlags flags) { }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            string guid = GetType().GetCustomAttribute<BepInPlugin>().GUID;
            Config = new ConfigFile(Path.Combine("BepInEx", "config", guid + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly string path;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public ConfigFile(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (string[] pair in File.ReadAllLines(path).Select(line => line.Split(new[] { " = " }, 2, StringSplitOptions.None)))
                {
                    values[pair[0]] = pair[1];
                }
            }
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            ConfigEntry<T> entry = new ConfigEntry<T> { file = this, name = section + "." + key };
            // The description is ignored here, whereas BepInEx writes it into the config file as a
            // comment.
            entry.Value = values.TryGetValue(entry.name, out string saved) ? (T)Convert.ChangeType(saved, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
            return entry;
        }

        internal void Save(string name, object value)
        {
            values[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(pair => pair.Key + " = " + pair.Value));
        }
    }

    // Setting Value writes the config file again.
    public class ConfigEntry<T>
    {
        internal ConfigFile file;
        internal string name;
        private T value;

        public T Value
        {
            get => value;
            set => file.Save(name, this.value = value);
        }
    }
}
