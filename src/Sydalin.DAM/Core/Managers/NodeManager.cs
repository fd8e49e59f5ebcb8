using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Sydalin.DAM.Core.Managers
{
    /// <summary>
    /// The folders of a catalog, one a line in its file.
    /// </summary>
    public class NodeManager
    {
        private readonly string _catalogPath;

        public NodeManager(string catalogPath)
        {
            _catalogPath = catalogPath;
        }

        public ObservableCollection<string> Nodes { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Reads the catalog on the calling thread, since the nodes are shown as they come.
        /// </summary>
        public Task InitNodesAsync()
        {
            Nodes.Clear();
            foreach (var folder in File.ReadAllLines(_catalogPath).Where(x => x.Length > 0))
            {
                Nodes.Add(folder);
            }

            return Task.CompletedTask;
        }
    }
}
