/*
 * Changes layers directly on an IImageDocument and keeps no history of its own. Layers are found
 * by ID through GetLayer, and new ones get NextID and are placed by InsertAfter, which usually
 * makes them current. Removal picks a nearby current layer through ActivateNearest unless a
 * BeginUpdate is open. Three fields carry state between calls on this one shared instance: the
 * saved filter states, one hot and cold pixel backup, and the update depth.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Core.DataModels;
using Common.Core.DataModels.Parameters;
using Common.Core.Enums;
using Common.Core.Interfaces;
using Common.Core.Interfaces.Filters;
using Common.Core.Models.Documents;
using Common.Core.Models.Filters;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using MiplWrapper;

namespace Common.Core.Managers
{
    /// <summary>
    /// Does the layer work on a document: the list of layers and its order, the current layer and
    /// layout, and each layer's settings, filters and images.
    /// </summary>
    public class LayersManager : ILayersManager
    {
        /// <summary>
        /// This is the same instance the clone-and-stamp service uses; PrepareCloneAndStampAsync
        /// gives it its source image, and GetCloneAndStampResultAsync reads its result.
        /// </summary>
        private readonly CloneAndStampManager _cloneAndStampManager;
        /// <summary>
        /// Holds each filter's IsEnabled from before SetAllFilterDisableForExtraFilter, kept until
        /// SetAllFilterEnableForExtraFilter restores and removes it.
        /// </summary>
        private readonly Dictionary<IFilterDTO, bool> _filtersBeforeExtraFilter = new Dictionary<IFilterDTO, bool>();
        /// <summary>
        /// There is one backup for the whole manager: a second BackupDisableColdHotPixels replaces
        /// the first, even for another document.
        /// </summary>
        private (IImageDocument Document, bool Hot, bool Cold)? _coldHotPixelsBackup;
        /// <summary>
        /// The depth of open BeginUpdate calls; above zero, RemoveLayer leaves the current layer
        /// for EndUpdate to settle.
        /// </summary>
        private int _updateCount;

        public LayersManager(CloneAndStampManager cloneAndStampManager)
        {
            _cloneAndStampManager = cloneAndStampManager;
        }

        #region Layers

        public ILayer GetLayer(IImageDocument document, uint layerID)
        {
            // Returns null for an unknown ID; most callers use the result at once and then throw
            // NullReferenceException.
            return document.Layers.FirstOrDefault(x => x.ID == layerID);
        }

        public void SetCurrentLayer(IImageDocument document, uint layerID)
        {
            var layer = GetLayer(document, layerID);
            document.CurrentLayer = layer;
            // The current layer also becomes the layout that brushes work on; an unknown ID sets
            // both to null.
            document.CurrentLayout = layer;
        }

        public void SetCurrentLayout(IImageDocument document, uint layoutID)
        {
            // Only the layout changes, so brushes can work on a layer other than the current one.
            document.CurrentLayout = GetLayer(document, layoutID);
        }

        /// <summary>
        /// Set and Preview make the same change here, and nothing in this class records history.
        /// </summary>
        public void SetLayerOpacity(IImageDocument document, uint layerID, double opacity) => PreviewSetOpacity(document, layerID, opacity);

        public void PreviewSetOpacity(IImageDocument document, uint layerID, double opacity) => GetLayer(document, layerID).Opacity = opacity;

        public void SetFiltersAmount(IImageDocument document, uint layerID, double amount) => PreviewSetFiltersAmount(document, layerID, amount);

        public void PreviewSetFiltersAmount(IImageDocument document, uint layerID, double amount) => GetLayer(document, layerID).FiltersAmount = amount;

        public void SetLayerBlendMode(IImageDocument document, uint layerID, MiplBlendMode blendMode) => PreviewLayerBlendMode(document, layerID, blendMode);

        public void PreviewLayerBlendMode(IImageDocument document, uint layerID, MiplBlendMode blendMode) => GetLayer(document, layerID).BlendMode = blendMode;

        /// <summary>
        /// This just sets the mode passed in; the mode to go back to comes from the caller.
        /// </summary>
        public void ReturnBlendModeAfterPreview(IImageDocument document, uint layerID, MiplBlendMode blendMode) => PreviewLayerBlendMode(document, layerID, blendMode);

        public void PreviewFilterBlendMode(IImageDocument document, uint layerID, uint filterID, MiplBlendMode blendMode)
        {
            // First throws InvalidOperationException when the layer has no filter with that ID.
            GetLayer(document, layerID).Filters.First(x => x.ID == filterID).BlendMode = blendMode;
        }

        public void SetLayerName(IImageDocument document, uint layerID, string name) => GetLayer(document, layerID).Name = name;

        public void ChangeLayerEnabled(IImageDocument document, uint layerID)
        {
            var layer = GetLayer(document, layerID);
            // Enable becomes Disable, and any other value becomes Enable.
            layer.LayerEnabled = layer.LayerEnabled == LayerEnabledEnum.Enable ? LayerEnabledEnum.Disable : LayerEnabledEnum.Enable;
        }

        public void SetImageMappingMode(IImageDocument document, uint layerID, ImageMappingModes imageMappingMode)
        {
            GetLayer(document, layerID).ImageMappingMode = imageMappingMode;
        }

        /// <summary>
        /// The layer takes the place of the layer it is moved over.
        /// </summary>
        public void MoveLayer(IImageDocument document, uint layerID, uint moveOverLayerID)
        {
            var layer = GetLayer(document, layerID);
            // The target's position is taken before the removal. With [A, B, C], moving A over C
            // reads 2, leaves [B, C] and inserts at 2, giving [B, C, A]. Moving C over A reads 0
            // and gives [C, A, B].
            var position = document.Layers.IndexOf(GetLayer(document, moveOverLayerID));
            document.Layers.Remove(layer);
            document.Layers.Insert(position, layer);
        }

        public void RemoveLayer(IImageDocument document, uint layerID)
        {
            var layer = GetLayer(document, layerID);
            // The index is kept so that the layer below the removed one can be chosen.
            var position = document.Layers.IndexOf(layer);
            document.Layers.Remove(layer);

            if (document.CurrentLayer == layer && _updateCount == 0)
            {
                // position - 1 is the layer that was below. Removing the bottom layer gives -1,
                // which ActivateNearest clamps to the new bottom.
                ActivateNearest(document, position - 1);
            }
        }

        /// <summary>
        /// Removes every layer, or only the enabled ones, and returns the ID of the layer before the
        /// first removed one (0 when none is left before it).
        /// </summary>
        public uint RemoveLayers(IImageDocument document, bool onlyVisible)
        {
            // Example, bottom to top: disabled B, then enabled A and C. With onlyVisible, A and C
            // are removed, A was at index 1, so B's ID is returned. With nothing to remove,
            // IndexOf(null) is -1 and 0 is returned.
            var removed = document.Layers.Where(x => !onlyVisible || x.LayerEnabled == LayerEnabledEnum.Enable).ToList();
            var position = document.Layers.IndexOf(removed.FirstOrDefault());
            var before = position > 0 ? document.Layers[position - 1].ID : 0;

            // Each removal goes through RemoveLayer, so without an open BeginUpdate the current
            // layer can move more than once.
            foreach (var layer in removed)
            {
                RemoveLayer(document, layer.ID);
            }

            return before;
        }

        public void AddAdjustmentLayerAfterCurrent(IImageDocument document, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // The name counts the layers: with two already present it is Layer 3, so names can
            // repeat after removals.
            var layer = new Layer(NextID(document), "Layer " + (document.Layers.Count + 1), LayerTypeEnum.Adjustment);
            // With no current layer, or one not in the list, IndexOf gives -1 and the new layer
            // goes first.
            InsertAfter(document, document.CurrentLayer, layer, true);
        }

        public ILayer AddImageLayerAfterCurrent(IImageDocument document, IMiplImage image, string layerName, string cacheImageSource, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // The cache key is kept as the layer's ImageSource.
            var layer = new Layer(NextID(document), layerName, LayerTypeEnum.Image) { Image = image, ImageSource = cacheImageSource };
            InsertAfter(document, document.CurrentLayer, layer, true);
            return layer;
        }

        public void AddImageLayerAfterLayer(IImageDocument document, AddImageLayerParameters parameters, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var layer = new Layer(NextID(document), parameters.LayerName, LayerTypeEnum.Image)
            {
                Image = parameters.Image,
                ImageSource = parameters.CacheImageSource,
                ImageMappingMode = parameters.ImageMappingMode
            };
            // An unknown LayerID makes GetLayer return null, which puts the new layer first; it
            // becomes current only when asked.
            InsertAfter(document, GetLayer(document, parameters.LayerID), layer, parameters.ShouldBeActivated);
        }

        public void AddCopyImageLayerAfter(IImageDocument document, ILayer layerToCopy, IMiplImage image, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var layer = CopyOf(document, layerToCopy, LayerTypeEnum.Image);
            layer.Image = image;
            // The copy gets the new image but keeps the source key of the layer it copies.
            layer.ImageSource = layerToCopy.ImageSource;
            InsertAfter(document, layerToCopy, layer, true);
        }

        public void AddCopyAdjustmentLayerAfter(IImageDocument document, ILayer layerToCopy, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            InsertAfter(document, layerToCopy, CopyOf(document, layerToCopy, LayerTypeEnum.Adjustment), true);
        }

        /// <summary>
        /// Between BeginUpdate and EndUpdate a removed current layer is not replaced; EndUpdate
        /// makes the last layer current if the current one is gone.
        /// </summary>
        public void BeginUpdate() => _updateCount++;

        public void EndUpdate(IImageDocument document)
        {
            // The count is lowered first, so only the outermost EndUpdate acts. If the current
            // layer was removed, or there is none, the top layer becomes current, or null when the
            // list is empty.
            if (--_updateCount == 0 && !document.Layers.Contains(document.CurrentLayer))
            {
                ActivateNearest(document, document.Layers.Count - 1);
            }
        }

        #endregion Layers

        #region Filters

        public IFilterDTO GetLensCorrectionFilter(IImageDocument document, uint layerID, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Returns null when the layer has no filter with the lens correction name.
            return GetLayer(document, layerID).Filters.FirstOrDefault(x => x.Name == FilterDTO.LensCorrectionName);
        }

        public IFilterDTO GetOrCreateLensCorrectionFilter(IImageDocument document, uint layerID, CancellationToken cancellationToken)
        {
            // A missing filter is created with the next free filter ID of that layer.
            return GetLensCorrectionFilter(document, layerID, cancellationToken) ?? AddFilter(GetLayer(document, layerID), FilterDTO.LensCorrectionName);
        }

        /// <summary>
        /// The lens is corrected on the image a layer holds, so only image layers take the filter.
        /// </summary>
        public bool IsCanContainLensCorrectionFilter(IImageDocument document, uint layerID)
        {
            // An unknown layer gives null through ?., which does not equal Image, so the answer is
            // false rather than an exception.
            return GetLayer(document, layerID)?.LayerType == LayerTypeEnum.Image;
        }

        /// <summary>
        /// Switches off the layer's filters while an extra filter is shown alone, remembering how
        /// each was; SetAllFilterEnableForExtraFilter puts them back.
        /// </summary>
        public void SetAllFilterDisableForExtraFilter(IImageDocument document, uint layerID)
        {
            foreach (var filter in GetLayer(document, layerID).Filters)
            {
                // The state is stored before it is cleared, so the enable call can put it back.
                _filtersBeforeExtraFilter[filter] = filter.IsEnabled;
                filter.IsEnabled = false;
            }
        }

        public void SetAllFilterEnableForExtraFilter(IImageDocument document, uint layerID)
        {
            foreach (var filter in GetLayer(document, layerID).Filters)
            {
                // Filters added after the disable call have no entry and are left as they are.
                // Restored entries are removed, so a later disable starts fresh.
                if (_filtersBeforeExtraFilter.TryGetValue(filter, out var isEnabled))
                {
                    filter.IsEnabled = isEnabled;
                    _filtersBeforeExtraFilter.Remove(filter);
                }
            }
        }

        public IFilterDTO GetFilterDodgeBurn(IFilterDTO filterDodgeBurn)
        {
            // Returns null for a null filter or for a filter with another name.
            return filterDodgeBurn?.Name == FilterDTO.DodgeBurnName ? filterDodgeBurn : null;
        }

        /// <summary>
        /// Makes sure the layer has the dodge and burn filter with that ID, switched on.
        /// </summary>
        public void PrepareFilterDodgeBurn(IImageDocument document, uint layerID, uint filterDodgeBurnID)
        {
            var layer = GetLayer(document, layerID);
            // Filters are matched by ID only, so an existing filter with that ID keeps its name
            // and is just switched on.
            var filter = layer.Filters.FirstOrDefault(x => x.ID == filterDodgeBurnID);

            if (filter == null)
            {
                filter = new FilterDTO(filterDodgeBurnID, FilterDTO.DodgeBurnName);
                layer.Filters.Add(filter);
            }

            filter.IsEnabled = true;
        }

        #endregion Filters

        #region Hot and cold pixels

        public void SetShowHotPixels(IImageDocument document, bool show) => document.ShowHotPixels = show;

        public void SetShowColdPixels(IImageDocument document, bool show) => document.ShowColdPixels = show;

        /// <summary>
        /// Hides the hot and cold pixels, keeping how they were shown for RestoreColdHotPixels;
        /// SaveColdHotPixels forgets that.
        /// </summary>
        public void BackupDisableColdHotPixels(IImageDocument document)
        {
            // The document is stored too, so RestoreColdHotPixels applies the values only to the
            // same document.
            _coldHotPixelsBackup = (document, document.ShowHotPixels, document.ShowColdPixels);
            DisableColdHotPixels(document);
        }

        public void RestoreColdHotPixels(IImageDocument document)
        {
            // With no backup, or a backup for another document, nothing changes and any backup is
            // kept.
            if (_coldHotPixelsBackup?.Document == document)
            {
                document.ShowHotPixels = _coldHotPixelsBackup.Value.Hot;
                document.ShowColdPixels = _coldHotPixelsBackup.Value.Cold;
                _coldHotPixelsBackup = null;
            }
        }

        /// <summary>
        /// Dropping the backup makes a later restore do nothing, so the pixels stay hidden.
        /// </summary>
        public void SaveColdHotPixels() => _coldHotPixelsBackup = null;

        public void DisableColdHotPixels(IImageDocument document)
        {
            document.ShowHotPixels = false;
            document.ShowColdPixels = false;
        }

        #endregion Hot and cold pixels

        #region Images

        public Task SetLuminosityMaskAsync(IImageDocument document, uint layerID)
        {
            var layer = GetLayer(document, layerID);
            // A layer without an image, such as an adjustment layer, gets its mask from the
            // enabled layers below it, blended together.
            layer.Mask = MiplEngine.CreateLuminosityMask(layer.Image ?? StampVisibleLayers(document, layer));
            MaskModesManager.Instance.SetLuminosityMask(layerID);
            return Task.CompletedTask;
        }

        public Task<IMiplImage> GetStampLayersResultAsync(IImageDocument document)
        {
            // Passing null as the limit blends every enabled layer.
            return Task.FromResult(StampVisibleLayers(document, null));
        }

        /// <summary>
        /// Adds an empty image layer after the one the tool takes its pixels from and returns its ID.
        /// </summary>
        public Task<uint> PrepareCloneAndStampAsync(IImageDocument document, uint operateOnLayerID, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var operateOnLayer = GetLayer(document, operateOnLayerID);
            var layer = new Layer(NextID(document), "Clone And Stamp", LayerTypeEnum.Image);
            // The source is taken before the new layer goes in. It comes from the layer's own
            // image or, when that layer has none, from the enabled layers below it.
            _cloneAndStampManager.SetSource(operateOnLayer.Image ?? StampVisibleLayers(document, operateOnLayer));
            // The empty layer lands right after the source layer and becomes current. Its ID is
            // what CompleteCloneAndStampAsync or CancelCloneAndStampAsync need.
            InsertAfter(document, operateOnLayer, layer, true);
            return Task.FromResult(layer.ID);
        }

        public Task<IMiplImage> GetCloneAndStampResultAsync(IImageDocument document)
        {
            // Returns null while the clone-and-stamp manager has no controller.
            return Task.FromResult(_cloneAndStampManager.Result);
        }

        public Task CompleteCloneAndStampAsync(IImageDocument document, uint cloneAndStampLayerID, IMiplImage image, string layerName,
            string cacheImageSource, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Fills in the layer that PrepareCloneAndStampAsync made; if that layer was removed in
            // the meantime, GetLayer returns null and this throws.
            var layer = GetLayer(document, cloneAndStampLayerID);
            layer.Name = layerName;
            layer.Image = image;
            layer.ImageSource = cacheImageSource;
            return Task.CompletedTask;
        }

        public Task CancelCloneAndStampAsync(IImageDocument document, uint cloneAndStampLayerID, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // When the layer is still current and no update is open, removing it makes the layer
            // below current. That is the source layer while the two are still adjacent.
            RemoveLayer(document, cloneAndStampLayerID);
            return Task.CompletedTask;
        }

        public Task<TransformPreparedImages> PrepareTransformAsync(IImageDocument document, uint layerID)
        {
            var layer = GetLayer(document, layerID);
            // The background is the enabled layers below this one, not above it.
            return Task.FromResult(new TransformPreparedImages
            {
                LayerImage = layer.Image,
                BackgroundImage = StampVisibleLayers(document, layer)
            });
        }

        public Task SetTransformMatrixWaitRenderAsync(IImageDocument document, SetTransformMatrixParameters parameters, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Only the matrix is stored, and the returned task is already complete.
            GetLayer(document, parameters.LayerID).Transform = parameters.Matrix;
            return Task.CompletedTask;
        }

        #endregion Images

        #region Private Members

        private static uint NextID(IImageDocument document)
        {
            // The next ID is one above the highest: with IDs 1, 2 and 5 the next is 6, and an
            // empty list gives 1. Removing the layer with ID 5 would make 3 the next ID, so an ID
            // can come back.
            return document.Layers.Count == 0 ? 1 : document.Layers.Max(x => x.ID) + 1;
        }

        private static Layer CopyOf(IImageDocument document, ILayer layerToCopy, LayerTypeEnum layerType)
        {
            // The copy is named after the original plus Copy and gets a fresh ID. It does not get
            // the original's mask, transform, enabled state or image.
            var layer = new Layer(NextID(document), layerToCopy.Name + " Copy", layerType)
            {
                Opacity = layerToCopy.Opacity,
                FiltersAmount = layerToCopy.FiltersAmount,
                BlendMode = layerToCopy.BlendMode,
                ImageMappingMode = layerToCopy.ImageMappingMode
            };

            foreach (var filter in layerToCopy.Filters)
            {
                // These are new filter objects with the same IDs, so changing a copied filter
                // leaves the original's filters alone.
                layer.Filters.Add(new FilterDTO(filter.ID, filter.Name) { IsEnabled = filter.IsEnabled, BlendMode = filter.BlendMode });
            }

            return layer;
        }

        /// <summary>
        /// Puts the layer right after the given one, or first when there is none.
        /// </summary>
        private static void InsertAfter(IImageDocument document, ILayer after, ILayer layer, bool activate)
        {
            // The insert index is IndexOf(after) + 1. After the last layer of [A, B] this gives 2,
            // the end; a null or absent layer gives -1 + 1 = 0, the bottom.
            document.Layers.Insert(document.Layers.IndexOf(after) + 1, layer);

            if (activate)
            {
                document.CurrentLayer = layer;
                document.CurrentLayout = layer;
            }
        }

        private static void ActivateNearest(IImageDocument document, int position)
        {
            // The position is clamped into the list: -1 becomes 0, and 5 with three layers becomes
            // 2. An empty list clears the current layer and layout.
            var layer = document.Layers.Count == 0 ? null : document.Layers[System.Math.Max(0, System.Math.Min(position, document.Layers.Count - 1))];
            document.CurrentLayer = layer;
            document.CurrentLayout = layer;
        }

        private static IFilterDTO AddFilter(ILayer layer, string name)
        {
            // This follows the same rule as NextID, applied to the layer's filters: IDs 1 and 4
            // give 5.
            var filter = new FilterDTO(layer.Filters.Count == 0 ? 1 : layer.Filters.Max(x => x.ID) + 1, name);
            layer.Filters.Add(filter);
            return filter;
        }

        /// <summary>
        /// The enabled layers below the given one (all of them when it is null) blended into one
        /// image; the document's image when none of them holds one.
        /// </summary>
        private static IMiplImage StampVisibleLayers(IImageDocument document, ILayer below)
        {
            // TakeWhile keeps the layers before below; if below is not in the list, it keeps them
            // all.
            var layers = below == null ? document.Layers : document.Layers.TakeWhile(x => x != below);
            // Example, bottom to top: enabled A with an image, disabled B with an image, enabled C
            // without one, then below. Only A's image is blended.
            var images = layers.Where(x => x.LayerEnabled == LayerEnabledEnum.Enable && x.Image != null).Select(x => x.Image).ToList();
            // With no image to blend, the document's own image is used instead.
            return MiplEngine.Blend(images.Count > 0 ? images : new List<IMiplImage> { document.Image });
        }

        #endregion Private Members
    }
}
