using Newtonsoft.Json;

namespace Sydalin.DAM.Core.Settings
{
    public class DAMSettings
    {
        public int LaunchNumber { get; set; }
        public bool IsFirstLaunch { get; set; } = true;
        public string CatalogPath { get; set; }

        /// <summary>
        /// The image the program was started with, opened once the main content is shown.
        /// </summary>
        [JsonIgnore]
        public string ImagePath { get; set; }
    }
}
