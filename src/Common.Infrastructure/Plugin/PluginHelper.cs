using Common.Plugin.Enums;

namespace Common.Plugin
{
    /// <summary>
    /// Tells which host started the app; with none it runs stand-alone.
    /// </summary>
    public class PluginHelper
    {
        public static PluginHelper Instance { get; } = new PluginHelper();

        public PluginEnum CurrentPlugin { get; } = PluginEnum.StandAlone;
    }
}
