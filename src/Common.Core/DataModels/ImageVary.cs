using MiplWrapper;

namespace Common.Core.DataModels
{
    /// <summary>
    /// An image of the document to show.
    /// </summary>
    public class ImageVary
    {
        public IMiplImage Image { get; set; }
    }
}
