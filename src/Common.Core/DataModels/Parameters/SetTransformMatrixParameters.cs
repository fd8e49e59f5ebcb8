/*
 * Carries the layer and the matrix that LayersManager stores as that layer's Transform.
 */
using System.Windows.Media;

namespace Common.Core.DataModels.Parameters
{
    public class SetTransformMatrixParameters
    {
        public uint LayerID { get; set; }
        public Matrix Matrix { get; set; }
    }
}
