/*
 * Reads an image and wraps it in a new document with its own temporary cache folder. It then adds
 * one image layer that becomes both the current layer and the current layout, and that layer
 * shares the document's image object.
 */
using System;
using System.IO;
using Common.Core.Enums;
using Common.Core.Interfaces;

namespace Common.Core.Models.Documents
{
    /// <summary>
    /// Opens an image file as a document of one image layer, named after the file.
    /// </summary>
    public class ImageLoader : IImageLoader
    {
        private readonly IImageReaderWrapper _reader;

        public ImageLoader(IImageReaderWrapper reader)
        {
            _reader = reader;
        }

        public IImageDocument LoadImage(string path)
        {
            var image = _reader.ReadImage(path);
            // Path.GetTempPath plus a fresh 32-hex-digit GUID gives each load its own folder, so
            // two loads of one file do not share cached copies. DocumentCacheManager's constructor
            // creates the folder.
            var cacheFolder = Path.Combine(Path.GetTempPath(), "Sydalin.DAM", "Cache", Guid.NewGuid().ToString("N"));
            var document = new ImageDocument(image, new DocumentCacheManager(cacheFolder));
            // The document is built first because ImageSource needs its cache manager. The stored
            // key is the copy's file name inside the cache folder, not the original path; for
            // beach.jpg the layer gets ID 1 and the name beach.
            var layer = new Layer(1, Path.GetFileNameWithoutExtension(path), LayerTypeEnum.Image)
            {
                Image = image,
                ImageSource = document.CacheManager.AddImageFileToCache(path)
            };

            document.Layers.Add(layer);
            document.CurrentLayer = layer;
            document.CurrentLayout = layer;
            return document;
        }
    }
}
