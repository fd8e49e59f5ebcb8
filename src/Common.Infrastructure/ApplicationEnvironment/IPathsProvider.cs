/*
 * Gives the folder where the application keeps its settings.
 */
namespace Common.Infrastructure.ApplicationEnvironment
{
    public interface IPathsProvider
    {
        string GetAppSettingsFolder();
    }
}
