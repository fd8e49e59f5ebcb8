/*
 * Holds the state that the layer and crop managers change: the image, the ordered layers, the
 * current layer and layout, the crop, and the hot and cold pixel flags.
 */
using System.Collections.Generic;
using System.Windows;
using MiplWrapper;

namespace Common.Core.Interfaces
{
    public interface IImageDocument
    {
        /// <summary>
        /// The opened image, uncropped.
        /// </summary>
        IMiplImage Image { get; }
        /// <summary>
        /// The list is ordered bottom to top, and blending takes the layers before a layer as the
        /// ones below it.
        /// </summary>
        IList<ILayer> Layers { get; }
        ILayer CurrentLayer { get; set; }
        ILayout CurrentLayout { get; set; }
        IDocumentCacheManager CacheManager { get; }
        Int32Rect? CropRect { get; set; }
        bool ShowHotPixels { get; set; }
        bool ShowColdPixels { get; set; }
    }
}
