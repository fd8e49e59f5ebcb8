/*
 * Loads optional debug switches from a JSON file named debug.conf in the user's roaming
 * application-data folder and exposes them as static properties. Initialize must run before the
 * properties are read, and when the file sets "nlog" it switches Log over to a FileLog.
 */
namespace Common.Infrastructure.Logics.Loggers
{
    using System;
    using System.IO;
    using Newtonsoft.Json;

    public static class LogSettings
    {
        private const string ConfigFileName = "debug.conf";

        private static bool _isInitNLog;

        public static bool IsSetCountDocumentCopiesForPresets { get; private set; }

        public static int CountDocumentCopiesForPresets { get; private set; }

        public static bool IsProfilePerformance { get; private set; }

        public static void Initialize(string applicationName)
        {
            ReadConfigFile(applicationName);

            if (_isInitNLog)
            {
                Log.Initialize(new FileLog());
            }
        }

        private static void ReadConfigFile(string applicationName)
        {
            // For applicationName "App" this gives ApplicationData\App\debug.conf.
            string fileName = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                applicationName,
                ConfigFileName);

            try
            {
                // Without the file, every flag stays false, the count stays 0 and Log keeps its
                // current logger.
                if (File.Exists(fileName))
                {
                    dynamic settings = JsonConvert.DeserializeObject(File.ReadAllText(fileName));
                    IsProfilePerformance = Convert.ToBoolean(settings["performance"]);
                    _isInitNLog = Convert.ToBoolean(settings["nlog"]);
                    // The count and its flag are set only when the key is present, so callers can
                    // tell an explicit 0 from an absent setting.
                    if (settings["DocumentCopiesForPresets"] != null)
                    {
                        IsSetCountDocumentCopiesForPresets = true;
                        CountDocumentCopiesForPresets = Convert.ToInt32(settings["DocumentCopiesForPresets"]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Invalid JSON or an unconvertible value lands here. Properties assigned before
                // the failure keep their values, and the warning goes to whatever logger Log held
                // before this call, because the switch to FileLog happens only after reading.
                Log.Warning(ex);
            }
        }
    }
}
