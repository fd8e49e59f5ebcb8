/*
 * Opens an image file as a document for the layer services.
 */
namespace Common.Core.Interfaces
{
    public interface IImageLoader
    {
        IImageDocument LoadImage(string path);
    }
}
