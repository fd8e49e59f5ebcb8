/*
 * Crops a document's layers in place and gives back the uncropped image, which cropping leaves
 * untouched on the document.
 */
using System.Threading;
using System.Threading.Tasks;
using Common.Core.DataModels;
using Common.Core.DataModels.Parameters;
using Common.Core.Interfaces;
using MiplWrapper;

namespace Common.Core.Managers
{
    public class CropManager
    {
        /// <summary>
        /// Crops every layer's image to the adjustment's rectangle; the document keeps its
        /// uncropped image.
        /// </summary>
        public Task CropImage(IImageDocument document, ICropAdjustment cropAdjustment, CancellationToken cancellationToken)
        {
            // Cancellation is checked once, before any layer changes.
            cancellationToken.ThrowIfCancellationRequested();
            foreach (var layer in document.Layers)
            {
                // Layers without an image, such as new adjustment layers, are skipped.
                if (layer.Image != null)
                {
                    layer.Image = MiplEngine.Crop(layer.Image, cropAdjustment.CropRect);
                }
            }

            document.CropRect = cropAdjustment.CropRect;
            return Task.CompletedTask;
        }

        public Task<ImageVary> GetImageWithoutCropAsync(IImageDocument document)
        {
            return Task.FromResult(new ImageVary { Image = document.Image });
        }
    }
}
