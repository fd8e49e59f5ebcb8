using System;
using System.Collections.Generic;
using System.IO;
using Common.Core.Interfaces;
using MiplWrapper;

namespace Common.Core.Models.Documents
{
    /// <summary>
    /// Copies image files into the document's own cache folder and keeps the images made while
    /// editing, each under a key of its own.
    /// </summary>
    public class DocumentCacheManager : IDocumentCacheManager
    {
        private readonly Dictionary<string, IMiplImage> _images = new Dictionary<string, IMiplImage>();

        public DocumentCacheManager(string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
        }

        public string Folder { get; }

        public string AddImageFileToCache(string fileName)
        {
            var key = Guid.NewGuid().ToString("N") + Path.GetExtension(fileName);
            File.Copy(fileName, Path.Combine(Folder, key));
            return key;
        }

        public string AddMiplImageToCache(IMiplImage image)
        {
            var key = Guid.NewGuid().ToString("N") + ".mipl";
            _images[key] = image;
            return key;
        }
    }
}
