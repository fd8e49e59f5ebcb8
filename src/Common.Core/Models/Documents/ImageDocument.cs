/*
 * Bundles an opened image with its cache manager, both fixed at construction, and a layer list
 * that callers fill. It also holds the current layer and layout, an optional crop rectangle, and
 * hot and cold pixel flags, all of which callers can change.
 */
using System.Collections.Generic;
using System.Windows;
using Common.Core.Interfaces;
using MiplWrapper;

namespace Common.Core.Models.Documents
{
    public class ImageDocument : IImageDocument
    {
        public ImageDocument(IMiplImage image, IDocumentCacheManager cacheManager)
        {
            Image = image;
            CacheManager = cacheManager;
        }

        public IMiplImage Image { get; }
        public IList<ILayer> Layers { get; } = new List<ILayer>();
        public ILayer CurrentLayer { get; set; }
        public ILayout CurrentLayout { get; set; }
        public IDocumentCacheManager CacheManager { get; }
        public Int32Rect? CropRect { get; set; }
        public bool ShowHotPixels { get; set; }
        public bool ShowColdPixels { get; set; }
    }
}
