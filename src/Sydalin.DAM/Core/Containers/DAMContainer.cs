using System.IO;
using Sydalin.DAM.Core.Managers;

namespace Sydalin.DAM.Core.Containers
{
    /// <summary>
    /// An open catalog with its managers; the catalog file is made when it does not exist yet.
    /// </summary>
    public class DAMContainer
    {
        public DAMContainer(string catalogPath)
        {
            CatalogPath = catalogPath;
            if (!File.Exists(catalogPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(catalogPath));
                File.WriteAllText(catalogPath, string.Empty);
            }

            NodeManager = new NodeManager(catalogPath);
        }

        public string CatalogPath { get; }
        public GalleryManager GalleryManager { get; } = new GalleryManager();
        public NodeManager NodeManager { get; }
    }
}
