/*
 * Reads the settings file once, when the provider is built, and writes the same object back on
 * Save. Changes to DAMSettings made in between stay only in memory until Save runs.
 */
using System.IO;
using Common.Infrastructure.ApplicationEnvironment;
using Newtonsoft.Json;

namespace Sydalin.DAM.Core.Settings
{
    /// <summary>
    /// Keeps the DAM settings in a small file in the app settings folder.
    /// </summary>
    public class SettingsProvider
    {
        private const string SettingsFileName = "dam.settings.json";
        private readonly string _path;

        public SettingsProvider(IPathsProvider pathsProvider)
        {
            _path = Path.Combine(pathsProvider.GetAppSettingsFolder(), SettingsFileName);
            // When there is no file yet, the defaults are used, such as IsFirstLaunch set to true.
            DAMSettings = File.Exists(_path)
                ? JsonConvert.DeserializeObject<DAMSettings>(File.ReadAllText(_path))
                : new DAMSettings();
        }

        public DAMSettings DAMSettings { get; }

        public void Save()
        {
            // Creates the settings folder if it is missing; the file is then overwritten whole,
            // without ImagePath, which is not serialised.
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonConvert.SerializeObject(DAMSettings, Formatting.Indented));
        }
    }
}
