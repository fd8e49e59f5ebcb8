using System.Windows;

namespace Common.Core.DataModels.Parameters
{
    public interface ICropAdjustment
    {
        /// <summary>
        /// The part of the uncropped image that is kept, in pixels.
        /// </summary>
        Int32Rect CropRect { get; }
    }
}
