/*
 * The rectangle that CropManager.CropImage cuts every layer's image to and stores on the document.
 */
using System.Windows;

namespace Common.Core.DataModels.Parameters
{
    public class CropAdjustment : ICropAdjustment
    {
        public CropAdjustment(Int32Rect cropRect)
        {
            CropRect = cropRect;
        }

        public Int32Rect CropRect { get; }
    }
}
