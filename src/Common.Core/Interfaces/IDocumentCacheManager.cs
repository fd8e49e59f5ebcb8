using MiplWrapper;

namespace Common.Core.Interfaces
{
    /// <summary>
    /// Keeps the images a document's layers come from; each is found again by the key it returns.
    /// </summary>
    public interface IDocumentCacheManager
    {
        string AddImageFileToCache(string fileName);
        string AddMiplImageToCache(IMiplImage image);
    }
}
