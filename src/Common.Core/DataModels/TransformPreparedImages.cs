using MiplWrapper;

namespace Common.Core.DataModels
{
    /// <summary>
    /// The layer that is transformed and, behind it, the other layers blended.
    /// </summary>
    public class TransformPreparedImages
    {
        public IMiplImage LayerImage { get; set; }
        public IMiplImage BackgroundImage { get; set; }
    }
}
