using System;
using System.IO;
using System.Text.Json;

namespace NationalInstruments.TDM.Processing.Utils
{
    /// <summary>
    /// Base of the configuration classes that are stored as JSON. Each config class has one fixed
    /// file name in a package folder: its class name with the ending .json.
    /// </summary>
    public abstract class ConfigBase
    {
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { WriteIndented = true };

        public static void SaveToFile(ConfigBase config, string folder)
        {
            Directory.CreateDirectory(folder);
            SaveToFileExplicitLocation(config, GetConfigFile(config.GetType(), folder));
        }

        public static void SaveToFileExplicitLocation(ConfigBase config, string fileNameAndPath)
        {
            File.WriteAllText(fileNameAndPath, JsonSerializer.Serialize(config, config.GetType(), JsonOptions));
        }

        public static T NewFromJsonExplicitLocation<T>(string fileNameAndPath) where T : ConfigBase
        {
            return JsonSerializer.Deserialize<T>(File.ReadAllText(fileNameAndPath), JsonOptions);
        }

        protected static string GetConfigFile(Type configType, string folder)
        {
            return Path.Combine(folder, configType.Name + ".json");
        }
    }
}
