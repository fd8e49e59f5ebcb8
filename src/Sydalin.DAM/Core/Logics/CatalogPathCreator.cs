using System.IO;
using Common.Infrastructure.Interfaces.Dialogs;
using Sydalin.DAM.Infrastructure.Interfaces;

namespace Sydalin.DAM.Core.Logics
{
    /// <summary>
    /// Chooses the catalog to open: the one given, else the saved one, else a new one at the
    /// default place.
    /// </summary>
    public class CatalogPathCreator
    {
        private readonly IDAMPathsProvider _pathsProvider;
        private readonly ICatalogDialog _catalogDialog;
        private readonly string _catalogPath;

        public CatalogPathCreator(IDAMPathsProvider pathsProvider, ICatalogDialog catalogDialog, string catalogPath)
        {
            _pathsProvider = pathsProvider;
            _catalogDialog = catalogDialog;
            _catalogPath = catalogPath;
        }

        /// <summary>
        /// When the saved catalog is gone, the user is asked where it is; without an answer a new
        /// catalog is made at the default place.
        /// </summary>
        public string GetCatalogPath(string savedCatalogPath)
        {
            if (!string.IsNullOrEmpty(_catalogPath))
            {
                return _catalogPath;
            }

            if (string.IsNullOrEmpty(savedCatalogPath))
            {
                return _pathsProvider.GetDefaultCatalogPath();
            }

            if (File.Exists(savedCatalogPath))
            {
                return savedCatalogPath;
            }

            return _catalogDialog.AskCatalogPath() ?? _pathsProvider.GetDefaultCatalogPath();
        }
    }
}
