/*
 * Reports the entry assembly's version and the WPF resource assembly's short name; each returns
 * null when that assembly is unavailable.
 */
using System.Reflection;
using System.Windows;
using Common.Infrastructure.Interfaces;

namespace Common.Infrastructure.Logics
{
    public class RuntimeInfoProvider : IRuntimeInfoProvider
    {
        public System.Version GetCurrentVersion()
        {
            return Assembly.GetEntryAssembly()?.GetName().Version;
        }

        public string GetAssemblyName()
        {
            return Application.ResourceAssembly?.GetName().Name;
        }
    }
}
