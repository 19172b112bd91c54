/*
 * Loads application settings lazily from a JSON file in the default app-data folder and hands the
 * same object to every caller after the first load. The Instance getter uses a double-checked lock
 * so that only one thread runs the load. A default file is written when none exists or when the
 * JSON deserializes to null, and any read or parse error yields in-memory defaults.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using SherpaCore;

namespace BluePrismCnv.Business
{
    public class AppConfig
    {
        private const string LogTemplatesFolderName = "log_templates";

        [JsonProperty]
        public string LogTemplateFilePath { get; private set; } = "";
        [JsonProperty]
        public string ChildProcessConsoleEncoding { get; private set; } = "";

        private static AppConfig? _Instance;
        public static AppConfig Instance
        {
            get
            {
                if (_Instance == null)
                {
                    lock (_sync)
                    {
                        // The second null check inside the lock stops a thread that was waiting on
                        // the lock from loading the file again.
                        if (_Instance == null)
                        {
                            var jsonFilePath = Path.Combine(AppData.DefaultFolder, "BluePrismCnvConfig.json");
                            _Instance = _load(jsonFilePath);
                        }
                    }
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Static initializers run before Instance is first read, so this lock object exists even
        /// though it is declared below the getter.
        /// </summary>
        private static readonly object _sync = new();

        private static AppConfig _load(in string jsonFilePath)
        {
            var defaultLogTemplateFilePath = Path.Combine("app_data", AppConfig.LogTemplatesFolderName, "log.html");
            if (!File.Exists(jsonFilePath))
                return _createAndSave(jsonFilePath, defaultLogTemplateFilePath);

            try
            {
                var jsonText = File.ReadAllText(jsonFilePath);
                var config = JsonConvert.DeserializeObject<AppConfig>(jsonText);
                // A file holding only the JSON literal null deserializes to null, which also leads
                // to overwriting it with a fresh default file.
                return config ?? _createAndSave(jsonFilePath, defaultLogTemplateFilePath);
            }
            catch (Exception)
            {
                // On a read or parse error the defaults are used and the file is kept as it is.
                return new AppConfig() { LogTemplateFilePath = defaultLogTemplateFilePath };
            }
        }

        internal static AppConfig _createAndSave(in string jsonFilePath, in string defaultLogTemplateFilePath)
        {
            var appConfig = new AppConfig() { LogTemplateFilePath = defaultLogTemplateFilePath };
            var jsonText = JsonConvert.SerializeObject(appConfig, Newtonsoft.Json.Formatting.Indented);
            File.WriteAllText(jsonFilePath, jsonText);
            return appConfig;
        }
    }
}
