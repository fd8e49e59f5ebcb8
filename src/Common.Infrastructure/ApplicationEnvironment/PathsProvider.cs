using System;
using System.IO;

namespace Common.Infrastructure.ApplicationEnvironment
{
    /// <summary>
    /// The app's settings live in its own folder under ApplicationData, as debug.conf does.
    /// </summary>
    public class PathsProvider : IPathsProvider
    {
        private readonly string _applicationName;

        public PathsProvider(string applicationName)
        {
            _applicationName = applicationName;
        }

        public string GetAppSettingsFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _applicationName);
        }
    }
}
