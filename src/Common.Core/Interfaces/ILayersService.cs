/*
 * Declares the layer operations the editor calls. Many of them mirror ILayersManager by name but
 * take a cancellation token. The service adds merging, stamping, transform cancelling,
 * GetCurrentLayer, GetCurrentLayout and a check for whether a layer can be added. It leaves out
 * GetLayer, RemoveLayers, AddImageLayerAfterLayer and the BeginUpdate and EndUpdate pair.
 */
using System.Threading;
using System.Threading.Tasks;
using Common.Core.DataModels;
using Common.Core.Interfaces.Filters;
using Common.Infrastructure.Enums;
using MiplWrapper;

namespace Common.Core.Interfaces
{
    /// <summary>
    /// The layer operations of the editor: each committed change is recorded in the history.
    /// </summary>
    public interface ILayersService
    {
        void SetCurrentFiltersAmount(IImageDocument document, double amount, CancellationToken cancellationToken);
        /// <summary>
        /// The Preview and Return methods take no cancellation token, unlike the Set calls beside
        /// them.
        /// </summary>
        void PreviewUpdateFiltersAmount(IImageDocument document, uint layerID, double amount);
        void SetCurrentLayerOpacity(IImageDocument document, double opacity, CancellationToken cancellationToken);
        void PreviewUpdateOpacity(IImageDocument document, uint layerID, double opacity);
        void SetCurrentLayout(IImageDocument document, uint layoutID);
        void SetBlendMode(IImageDocument document, uint layerID, MiplBlendMode blendMode, CancellationToken cancellationToken);
        void PreviewLayerBlendMode(IImageDocument document, uint layerID, MiplBlendMode blendMode);
        void PreviewFilterBlendMode(IImageDocument document, uint layerID, uint filterID, MiplBlendMode blendMode);
        void ReturnBlendModeAfterPreview(IImageDocument document, uint layerID, MiplBlendMode blendMode);
        void SetFiltersAmount(IImageDocument document, uint layerID, double amount, CancellationToken cancellationToken);
        void SetLayerOpacity(IImageDocument document, uint layerID, double opacity, CancellationToken cancellationToken);
        void PrepareFilterDodgeBurn(IImageDocument document, uint layerID, uint filterDodgeBurnID);
        void RemoveLayer(IImageDocument document, uint layerID, CancellationToken cancellationToken);
        void AddAdjustmentLayerAfterCurrent(IImageDocument document, CancellationToken cancellationToken);
        ILayer AddImageLayerAfterCurrent(IImageDocument document, IMiplImage image, string layerName, string fileName, CancellationToken cancellationToken, bool writeHistory = true);
        void AddCopyImageLayerAfter(IImageDocument document, ILayer layerToCopy, IMiplImage image, CancellationToken cancellationToken, bool writeHistory = true);
        void AddCopyAdjustmentLayerAfter(IImageDocument document, ILayer layerToCopy, CancellationToken cancellationToken, bool writeHistory = true);
        void SetCurrentLayer(IImageDocument document, uint layerID, CancellationToken cancellationToken);
        /// <summary>
        /// There is no target value; in LayersManager the same call flips Enable and Disable.
        /// </summary>
        void ChangeLayerEnabled(IImageDocument document, uint layerID, CancellationToken cancellationToken);
        void MoveLayer(IImageDocument document, uint layerID, uint moveOverLayerID, CancellationToken cancellationToken);
        /// <summary>
        /// GetCurrentLayer and GetCurrentLayout can differ, because a layout can be set without
        /// changing the current layer.
        /// </summary>
        ILayer GetCurrentLayer(IImageDocument document);
        ILayout GetCurrentLayout(IImageDocument document);
        IFilterDTO GetLensCorrectionFilter(IImageDocument document, uint layerID, CancellationToken cancellationToken);
        IFilterDTO GetOrCreateLensCorrectionFilter(IImageDocument document, uint layerID, CancellationToken cancellationToken);
        bool IsCanContainLensCorrectionFilter(IImageDocument document, uint layerID);
        /// <summary>
        /// Call this and SetAllFilterEnableForExtraFilter as a pair on the same layer, as in
        /// ILayersManager.
        /// </summary>
        void SetAllFilterDisableForExtraFilter(IImageDocument document, uint layerID);
        void SetAllFilterEnableForExtraFilter(IImageDocument document, uint layerID);
        IFilterDTO GetFilterDodgeBurn(IFilterDTO filterDodgeBurn);
        void SetShowHotPixels(IImageDocument document, bool show);
        void SetShowColdPixels(IImageDocument document, bool show);
        Task SetLuminosityMaskAsync(IImageDocument document, uint layerID, CancellationToken cancellationToken);
        /// <summary>
        /// The returned ID names the layer to pass to CompleteCloneAndStampAsync or
        /// CancelCloneAndStampAsync.
        /// </summary>
        Task<uint> PrepareCloneAndStampAsync(IImageDocument document, uint operateOnLayerID, CancellationToken cancellationToken);
        /// <summary>
        /// Unlike ILayersManager.CompleteCloneAndStampAsync, this takes neither the image nor its
        /// cache key, only the layer's new name.
        /// </summary>
        Task CompleteCloneAndStampAsync(IImageDocument document, uint cloneAndStampLayerID, string layerName, CancellationToken cancellationToken);
        Task CancelCloneAndStampAsync(IImageDocument document, uint cloneAndStampLayerID, CancellationToken cancellationToken);
        Task MergeLayersAsync(IImageDocument document, bool onlyVisible, CancellationToken cancellationToken);
        Task StampLayers(IImageDocument document, CancellationToken cancellationToken);
        void SetImageMappingMode(IImageDocument document, uint layerId, ImageMappingModes imageMappingMode, CancellationToken cancellationToken);
        /// <summary>
        /// Begins a transform; SetTransformMatrixAsync or CancelTransformAsync ends it, and
        /// CancelTransformAsync takes no document or layer argument.
        /// </summary>
        Task<TransformPreparedImages> PrepareTransformAsync(IImageDocument document, uint layerId);
        Task SetTransformMatrixAsync(IImageDocument document, uint layerId, System.Windows.Media.Matrix matrix, CancellationToken cancellationToken);
        Task CancelTransformAsync();
        void SetLayerName(IImageDocument document, uint layerId, string name, CancellationToken cancellationToken);
        bool CanAddNewLayer(IImageDocument document);
        /// <summary>
        /// This is the same backup, restore and save sequence for the hot and cold pixel display as
        /// in ILayersManager.
        /// </summary>
        void BackupDisableColdHotPixels(IImageDocument document);
        void RestoreColdHotPixels(IImageDocument document);
        void SaveColdHotPixels();
        void DisableColdHotPixels(IImageDocument document);
    }
}
