using Common.Infrastructure.ApplicationEnvironment;

namespace Sydalin.DAM.Infrastructure.Interfaces
{
    public interface IDAMPathsProvider : IPathsProvider
    {
        /// <summary>
        /// Where a new catalog is made.
        /// </summary>
        string GetDefaultCatalogPath();
    }
}
