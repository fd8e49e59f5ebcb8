/*
 * Lists the document changes that LayersManager makes directly on the document, with no history.
 * These cover reading and selecting layers, their settings, adding, copying, moving and removing
 * layers, filters, and the hot and cold pixel display. They also cover the images behind masks,
 * clone and stamp, and transforms. Several members work as pairs or sequences that callers must
 * keep, as noted below.
 */
using System.Threading;
using System.Threading.Tasks;
using Common.Core.DataModels;
using Common.Core.DataModels.Parameters;
using Common.Core.Interfaces.Filters;
using Common.Infrastructure.Enums;
using MiplWrapper;

namespace Common.Core.Interfaces
{
    public interface ILayersManager
    {
        ILayer GetLayer(IImageDocument document, uint layerID);
        void SetCurrentLayer(IImageDocument document, uint layerID);
        void SetCurrentLayout(IImageDocument document, uint layoutID);
        void SetLayerOpacity(IImageDocument document, uint layerID, double opacity);
        /// <summary>
        /// In LayersManager, each Preview method and its Set counterpart make the same change.
        /// </summary>
        void PreviewSetOpacity(IImageDocument document, uint layerID, double opacity);
        void SetFiltersAmount(IImageDocument document, uint layerID, double amount);
        void PreviewSetFiltersAmount(IImageDocument document, uint layerID, double amount);
        void SetLayerBlendMode(IImageDocument document, uint layerID, MiplBlendMode blendMode);
        void PreviewLayerBlendMode(IImageDocument document, uint layerID, MiplBlendMode blendMode);
        /// <summary>
        /// Sets the given mode back; the mode to return to comes from the caller.
        /// </summary>
        void ReturnBlendModeAfterPreview(IImageDocument document, uint layerID, MiplBlendMode blendMode);
        void PreviewFilterBlendMode(IImageDocument document, uint layerID, uint filterID, MiplBlendMode blendMode);
        void SetLayerName(IImageDocument document, uint layerID, string name);
        void ChangeLayerEnabled(IImageDocument document, uint layerID);
        void SetImageMappingMode(IImageDocument document, uint layerID, ImageMappingModes imageMappingMode);
        void MoveLayer(IImageDocument document, uint layerID, uint moveOverLayerID);
        void RemoveLayer(IImageDocument document, uint layerID);
        uint RemoveLayers(IImageDocument document, bool onlyVisible);
        void AddAdjustmentLayerAfterCurrent(IImageDocument document, CancellationToken cancellationToken);
        ILayer AddImageLayerAfterCurrent(IImageDocument document, IMiplImage image, string layerName, string cacheImageSource, CancellationToken cancellationToken);
        void AddImageLayerAfterLayer(IImageDocument document, AddImageLayerParameters parameters, CancellationToken cancellationToken);
        void AddCopyImageLayerAfter(IImageDocument document, ILayer layerToCopy, IMiplImage image, CancellationToken cancellationToken);
        void AddCopyAdjustmentLayerAfter(IImageDocument document, ILayer layerToCopy, CancellationToken cancellationToken);
        /// <summary>
        /// Every BeginUpdate needs a matching EndUpdate. While any is open, removing the current
        /// layer does not choose a new one; the last EndUpdate picks the top layer instead.
        /// </summary>
        void BeginUpdate();
        void EndUpdate(IImageDocument document);
        IFilterDTO GetLensCorrectionFilter(IImageDocument document, uint layerID, CancellationToken cancellationToken);
        IFilterDTO GetOrCreateLensCorrectionFilter(IImageDocument document, uint layerID, CancellationToken cancellationToken);
        bool IsCanContainLensCorrectionFilter(IImageDocument document, uint layerID);
        /// <summary>
        /// Pairs with SetAllFilterEnableForExtraFilter, which restores the states this call
        /// recorded.
        /// </summary>
        void SetAllFilterDisableForExtraFilter(IImageDocument document, uint layerID);
        void SetAllFilterEnableForExtraFilter(IImageDocument document, uint layerID);
        /// <summary>
        /// Returns the filter only when it is the dodge and burn one; otherwise it returns null.
        /// </summary>
        IFilterDTO GetFilterDodgeBurn(IFilterDTO filterDodgeBurn);
        void PrepareFilterDodgeBurn(IImageDocument document, uint layerID, uint filterDodgeBurnID);
        void SetShowHotPixels(IImageDocument document, bool show);
        void SetShowColdPixels(IImageDocument document, bool show);
        /// <summary>
        /// The sequence is BackupDisableColdHotPixels first, then either RestoreColdHotPixels to
        /// show the saved state again or SaveColdHotPixels to keep the pixels hidden.
        /// </summary>
        void BackupDisableColdHotPixels(IImageDocument document);
        void RestoreColdHotPixels(IImageDocument document);
        void SaveColdHotPixels();
        void DisableColdHotPixels(IImageDocument document);
        Task SetLuminosityMaskAsync(IImageDocument document, uint layerID);
        Task<IMiplImage> GetStampLayersResultAsync(IImageDocument document);
        /// <summary>
        /// Returns the ID of a new layer, which must later go to CompleteCloneAndStampAsync or
        /// CancelCloneAndStampAsync.
        /// </summary>
        Task<uint> PrepareCloneAndStampAsync(IImageDocument document, uint operateOnLayerID, CancellationToken cancellationToken);
        Task<IMiplImage> GetCloneAndStampResultAsync(IImageDocument document);
        Task CompleteCloneAndStampAsync(IImageDocument document, uint cloneAndStampLayerID, IMiplImage image, string layerName, string cacheImageSource, CancellationToken cancellationToken);
        Task CancelCloneAndStampAsync(IImageDocument document, uint cloneAndStampLayerID, CancellationToken cancellationToken);
        /// <summary>
        /// Gives the layer's image and the blended layers below it;
        /// SetTransformMatrixWaitRenderAsync then stores the chosen matrix.
        /// </summary>
        Task<TransformPreparedImages> PrepareTransformAsync(IImageDocument document, uint layerID);
        Task SetTransformMatrixWaitRenderAsync(IImageDocument document, SetTransformMatrixParameters parameters, CancellationToken cancellationToken);
    }
}
