/*
 * Carries the arguments of LayersManager.AddImageLayerAfterLayer. That method stores
 * CacheImageSource as the new layer's ImageSource, puts the layer after LayerID, and makes it
 * current only when ShouldBeActivated is true.
 */
using Common.Infrastructure.Enums;
using MiplWrapper;

namespace Common.Core.DataModels.Parameters
{
    /// <summary>
    /// A new image layer, put after the layer with LayerID (first when there is none).
    /// </summary>
    public class AddImageLayerParameters
    {
        public AddImageLayerParameters(IMiplImage image, string layerName, string cacheImageSource, uint layerID,
            ImageMappingModes imageMappingMode, bool shouldBeActivated)
        {
            Image = image;
            LayerName = layerName;
            CacheImageSource = cacheImageSource;
            LayerID = layerID;
            ImageMappingMode = imageMappingMode;
            ShouldBeActivated = shouldBeActivated;
        }

        public IMiplImage Image { get; }
        public string LayerName { get; }
        public string CacheImageSource { get; }
        public uint LayerID { get; }
        public ImageMappingModes ImageMappingMode { get; }
        /// <summary>
        /// When this is false, the current layer and layout stay as they were.
        /// </summary>
        public bool ShouldBeActivated { get; }
    }
}
