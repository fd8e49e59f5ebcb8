/*
 * The hosts the app can run under, with StandAlone first at value zero.
 */
namespace Common.Plugin.Enums
{
    public enum PluginEnum
    {
        StandAlone,
        Photoshop,
        PhotoshopElements,
        Lightroom
    }
}
