/*
 * Adds the DAM's default catalog location to the shared paths provider.
 */
using System.IO;
using Common.Infrastructure.ApplicationEnvironment;
using Sydalin.DAM.Infrastructure.Interfaces;

namespace Sydalin.DAM.Infrastructure
{
    public class DAMPathsProvider : PathsProvider, IDAMPathsProvider
    {
        public DAMPathsProvider(string applicationName) : base(applicationName)
        {
        }

        public string GetDefaultCatalogPath()
        {
            // Under the settings folder, e.g. <settings>/Catalogs/Catalog.sydcat; the folder may
            // not exist yet.
            return Path.Combine(GetAppSettingsFolder(), "Catalogs", "Catalog.sydcat");
        }
    }
}
