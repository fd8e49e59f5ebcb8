/*
 * Loads an image file with MiplImage.Load behind the interface ImageLoader takes.
 */
using Common.Core.Interfaces;
using MiplWrapper;

namespace Common.Core.Models.Documents
{
    public class ImageReaderWrapper : IImageReaderWrapper
    {
        public IMiplImage ReadImage(string path)
        {
            return MiplImage.Load(path);
        }
    }
}
