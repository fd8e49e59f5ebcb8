/*
 * Reads the image at a path into an engine image.
 */
using MiplWrapper;

namespace Common.Core.Interfaces
{
    public interface IImageReaderWrapper
    {
        IMiplImage ReadImage(string path);
    }
}
