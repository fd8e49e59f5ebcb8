/*
 * Carries out layer edits on an image document through ILayersManager and turns each committed
 * edit into a titled history step, usually followed by an analytics event. Preview methods change
 * only the manager's state. The matching Set or commit methods apply the value and then call
 * AddStep, so each history entry records a change already made. Titles come from translated
 * templates and layer names, read from the document or manager before or after the change, which
 * decides whose name appears. Merge and stamp render a composite, cache it in the document and
 * insert it as a new layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Core.DataModels;
using Common.Core.DataModels.Parameters;
using Common.Core.Interfaces;
using Common.Core.Interfaces.Filters;
using Common.Core.Models.History;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Helpers;
using Common.Infrastructure.Logics.Special;
using Common.Licensing.Models;
using Common.Localizer.Helpers;
using Common.Web.Interfaces;
using MiplWrapper;

namespace Common.Core.Services
{
	public class LayersService : ILayersService
	{
		private readonly HistoryService _historyService;
		private readonly ILayersManager _layersManager;
		private readonly IAnalyticsHelper _analyticsHelper;

		/// <summary>
		/// Upper bound that CanAddNewLayer compares the layer count against.
		/// </summary>
		private static int MaxLayersCount => 20;

		/// <summary>
		/// The history service and layers manager go through OrThrowIfNull; analyticsHelper is
		/// stored as given.
		/// </summary>
		public LayersService(
			HistoryService historyService,
			ILayersManager layersManager,
			IAnalyticsHelper analyticsHelper)
		{
			_historyService = historyService.OrThrowIfNull(nameof(historyService));
			_layersManager = layersManager.OrThrowIfNull(nameof(layersManager));		
			_analyticsHelper = analyticsHelper;		
		}

		/// <summary>
		/// Resolves the current layer's ID at call time and commits through SetFiltersAmount, so a
		/// history step is written.
		/// </summary>
		public void SetCurrentFiltersAmount(IImageDocument document, double amount, CancellationToken cancellationToken)
		{
			SetFiltersAmount(document, document.CurrentLayer.ID, amount, cancellationToken);
		}

		/// <summary>
		/// Preview only: no history step is written. SetFiltersAmount or SetCurrentFiltersAmount
		/// commits the value.
		/// </summary>
		public void PreviewUpdateFiltersAmount(IImageDocument document, uint layerID, double amount)
		{
			_layersManager.PreviewSetFiltersAmount(document, layerID, amount);
		}

		public void SetCurrentLayerOpacity(IImageDocument document, double opacity, CancellationToken cancellationToken)
		{
			SetLayerOpacity(document, document.CurrentLayer.ID, opacity, cancellationToken);
		}

		/// <summary>
		/// Preview only. SetLayerOpacity or SetCurrentLayerOpacity commits the value with a history
		/// step.
		/// </summary>
		public void PreviewUpdateOpacity(IImageDocument document, uint layerID, double opacity)
		{
			_layersManager.PreviewSetOpacity(document, layerID, opacity);
		}

		public void SetCurrentLayout(IImageDocument document, uint layoutID)
		{
			_layersManager.SetCurrentLayout(document, layoutID);
		}

		/// <summary>
		/// The mode is applied first. The step is titled with the layer's name from
		/// document.Layers, and the translated mode name goes in as the step's extra text.
		/// Analytics carries the untranslated mode name.
		/// </summary>
		public void SetBlendMode(IImageDocument document, uint layerID, MiplBlendMode blendMode, CancellationToken cancellationToken)
		{
			_layersManager.SetLayerBlendMode(document, layerID, blendMode);

			var name = document.Layers.FirstOrDefault(x => x.ID == layerID).Name;
			var nameLine = TranslatorExtension.Translate("{0}: Blend").FormatWith(name);
			_historyService.AddStep(nameLine, cancellationToken, TranslatorExtension.Translate(blendMode.ToString()), true);
			_ = _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.LayerBlend, LicenseChecker.Instance.IsTrial, blendMode.ToString());
		}

		public void PreviewLayerBlendMode(IImageDocument document, uint layerID, MiplBlendMode blendMode)
		{
			_layersManager.PreviewLayerBlendMode(document, layerID, blendMode);
		}

		public void PreviewFilterBlendMode(IImageDocument document, uint layerID, uint filterID, MiplBlendMode blendMode)
		{
			_layersManager.PreviewFilterBlendMode(document, layerID, filterID, blendMode);
		}

		/// <summary>
		/// Restores the mode through the manager without writing history, so a preview that is
		/// abandoned leaves no entry.
		/// </summary>
		public void ReturnBlendModeAfterPreview(IImageDocument document, uint layerID, MiplBlendMode blendMode)
		{
			_layersManager.ReturnBlendModeAfterPreview(document, layerID, blendMode);
		}

		public void SetFiltersAmount(IImageDocument document, uint layerID, double amount, CancellationToken cancellationToken)
		{
			_layersManager.SetFiltersAmount(document, layerID, amount);
			// Amount is scaled and truncated, e.g. 0.756 gives 75.
			string name = TranslatorExtension.Translate("{0}: Adjustments Amount + {1}").FormatWith(_layersManager.GetLayer(document, layerID).Name, (int)(amount * 100));
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
		}

		/// <summary>
		/// Opacity is a fraction, scaled to percent and truncated: 0.5 gives "+50" and 0.999 gives
		/// "+99". The value goes in as the step's extra text, not the title.
		/// </summary>
		public void SetLayerOpacity(IImageDocument document, uint layerID, double opacity, CancellationToken cancellationToken)
		{
			_layersManager.SetLayerOpacity(document, layerID, opacity);

			var name = TranslatorExtension.Translate("{0}: Image Opacity").FormatWith(_layersManager.GetLayer(document, layerID).Name);
			var percent = $"+{(int)(opacity * 100)}";
			_historyService.AddStep(name, cancellationToken, percent, true);
		}

		public void PrepareFilterDodgeBurn(IImageDocument document, uint layerID, uint filterDodgeBurnID)
		{
			_layersManager.PrepareFilterDodgeBurn(document, layerID, filterDodgeBurnID);
		}

		/// <summary>
		/// The layer and its name are read before removal, so the history title and the analytics
		/// layer type still come from it afterwards. Find returns null for an unknown ID, and the
		/// method then fails at layer.Name before anything is removed.
		/// </summary>
		public void RemoveLayer(IImageDocument document, uint layerID, CancellationToken cancellationToken)
		{
			var layer = document.Layers.ToList().Find(x => x.ID == layerID);
			var layerName = layer.Name;

			_layersManager.RemoveLayer(document, layer.ID);

			string name = TranslatorExtension.Translate("Layer {0}: Deleted").FormatWith(layerName);
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
			_ = _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.DeleteLayer, LicenseChecker.Instance.IsTrial, layer.LayerType.ToString());
		}

		/// <summary>
		/// The title reads CurrentLayer after the manager returns, so it names whichever layer is
		/// current at that point.
		/// </summary>
		public void AddAdjustmentLayerAfterCurrent(IImageDocument document, CancellationToken cancellationToken)
		{
			_layersManager.AddAdjustmentLayerAfterCurrent(document, cancellationToken);

			var name = TranslatorExtension.Translate("{0}: Added Layer").FormatWith(document.CurrentLayer.Name);
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
			_ = _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.AddLayer, LicenseChecker.Instance.IsTrial);
		}

		/// <summary>
		/// The file goes into the document cache first, and the string the cache returns is what
		/// the manager stores as the layer's image source. writeHistory false skips only the
		/// history step; analytics is still sent.
		/// </summary>
		public ILayer AddImageLayerAfterCurrent(IImageDocument document, IMiplImage image, string layerName, string fileName, CancellationToken cancellationToken, bool writeHistory = true)
		{
			string serializedImageSource = document.CacheManager.AddImageFileToCache(fileName);
			var layer = _layersManager.AddImageLayerAfterCurrent(document, image, layerName, serializedImageSource, cancellationToken);

			if (writeHistory)
			{
				string name = TranslatorExtension.Translate("{0}: Added Image Layer").FormatWith(document.CurrentLayer.Name);
				_historyService.AddStep(name, cancellationToken, addInLastStep:true);
			}
			
			_ = _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.AddImageLayer, LicenseChecker.Instance.IsTrial);

			return layer;
		}

		/// <summary>
		/// Both copy methods take their title from CurrentLayer after the copy and send no
		/// analytics.
		/// </summary>
		public void AddCopyImageLayerAfter(IImageDocument document, ILayer layerToCopy, IMiplImage image, CancellationToken cancellationToken, bool writeHistory = true)
		{
			_layersManager.AddCopyImageLayerAfter(document,layerToCopy, image, cancellationToken);

			if (writeHistory)
			{
				var name = TranslatorExtension.Translate("{0}: Added Duplicate Layer").FormatWith(document.CurrentLayer.Name);
				_historyService.AddStep(name, cancellationToken, addInLastStep: true);
			}
		}

		public void AddCopyAdjustmentLayerAfter(IImageDocument document, ILayer layerToCopy, CancellationToken cancellationToken, bool writeHistory = true)
		{
			_layersManager.AddCopyAdjustmentLayerAfter(document,layerToCopy, cancellationToken);

			if (writeHistory)
			{
				var name = TranslatorExtension.Translate("{0}: Added Duplicate Layer").FormatWith(document.CurrentLayer.Name);
				_historyService.AddStep(name, cancellationToken, addInLastStep: true);
			}
		}

		/// <summary>
		/// The layer is looked up before switching. Its name is joined with an untranslated suffix,
		/// e.g. "Sky: Activated".
		/// </summary>
		public void SetCurrentLayer(IImageDocument document, uint layerID, CancellationToken cancellationToken)
		{
			var currentLayer = _layersManager.GetLayer(document, layerID);
			_layersManager.SetCurrentLayer(document, layerID);

			string name = currentLayer.Name + ": Activated";
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
		}

		public void ChangeLayerEnabled(IImageDocument document, uint layerID, CancellationToken cancellationToken)
		{
			var layer = _layersManager.GetLayer(document, layerID);
			// Read before the toggle, since the layer object reflects it at once.
			var wasDisabled = layer.LayerEnabled == LayerEnabledEnum.Disable;
			_layersManager.ChangeLayerEnabled(document, layerID);

		    // A layer that was disabled is now enabled, and the other way round.
		    var name = string.Format(wasDisabled ? TranslatorExtension.Translate("{0}: Enabled") : TranslatorExtension.Translate("{0}: Disabled"), layer.Name);
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
		}

		/// <summary>
		/// The position is read from document.Layers after the move and is one-based, so a layer
		/// now at index 2 is reported as position 3.
		/// </summary>
		public void MoveLayer(IImageDocument document, uint layerID, uint moveOverLayerID, CancellationToken cancellationToken)
		{
			_layersManager.MoveLayer(document, layerID, moveOverLayerID);
			            
			List<ILayer> list = document.Layers.ToList();
			var layer = list.Find(x => x.ID == layerID);

			string name = TranslatorExtension.Translate("{0}: Moved to Position    {1}").FormatWith(layer.Name, list.IndexOf(layer) + 1);
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
		}

		public ILayer GetCurrentLayer(IImageDocument document)
		{
			return document.CurrentLayer;
		}

		public ILayout GetCurrentLayout(IImageDocument document)
		{
			return document.CurrentLayout;
		}

		public IFilterDTO GetLensCorrectionFilter(IImageDocument document, uint layerID, CancellationToken cancellationToken)
		{
			return _layersManager.GetLensCorrectionFilter(document, layerID, cancellationToken);
		}

		public IFilterDTO GetOrCreateLensCorrectionFilter(IImageDocument document, uint layerID, CancellationToken cancellationToken)
		{
			return _layersManager.GetOrCreateLensCorrectionFilter(document, layerID, cancellationToken);
		}

		public bool IsCanContainLensCorrectionFilter(IImageDocument document, uint layerID)
		{
			return _layersManager.IsCanContainLensCorrectionFilter(document, layerID);
		}
        
		public void SetAllFilterDisableForExtraFilter(IImageDocument document, uint layerID)
		{
			_layersManager.SetAllFilterDisableForExtraFilter(document, layerID);
		}

		public void SetAllFilterEnableForExtraFilter(IImageDocument document, uint layerID)
		{
			_layersManager.SetAllFilterEnableForExtraFilter(document, layerID);
		}

		public IFilterDTO GetFilterDodgeBurn(IFilterDTO filterDodgeBurn)
		{
			return _layersManager.GetFilterDodgeBurn(filterDodgeBurn);
		}

		public void SetShowHotPixels(IImageDocument document, bool show)
		{
			_layersManager.SetShowHotPixels(document, show);
		}

		public void SetShowColdPixels(IImageDocument document, bool show)
		{
			_layersManager.SetShowColdPixels(document, show);
		}

		/// <summary>
		/// The history step and analytics follow only a successful await; if the manager task
		/// faults, nothing is recorded.
		/// </summary>
		public async Task SetLuminosityMaskAsync(IImageDocument document, uint layerID, CancellationToken cancellationToken)
		{
			await _layersManager.SetLuminosityMaskAsync(document, layerID);

			string name = TranslatorExtension.Translate("Luminosity Mask: Created");
			_historyService.AddStep(name, cancellationToken, addInLastStep:true);
			_analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.CreateLuminosityMask, LicenseChecker.Instance.IsTrial).DontAwait();
		}

		public Task<uint> PrepareCloneAndStampAsync(IImageDocument document, uint operateOnLayerID, CancellationToken cancellationToken)
		{
			return _layersManager.PrepareCloneAndStampAsync(document, operateOnLayerID, cancellationToken);
		}

		/// <summary>
		/// When the manager yields no result image, the method stops there, with no caching, layer
		/// change, history step or analytics.
		/// </summary>
		public async Task CompleteCloneAndStampAsync(IImageDocument document, uint cloneAndStampLayerID, string layerName, CancellationToken cancellationToken)
		{
			var tempResultMiplImage = await _layersManager.GetCloneAndStampResultAsync(document);

			if (tempResultMiplImage != null)
			{
				var fileName = document.CacheManager.AddMiplImageToCache(tempResultMiplImage);
				await _layersManager.CompleteCloneAndStampAsync
					(document, cloneAndStampLayerID, tempResultMiplImage, layerName, fileName, cancellationToken);

				string name = TranslatorExtension.Translate("Clone And Stamp: Apply");
				_historyService.AddStep(name, cancellationToken, addInLastStep: true);
				_analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.CloneAndStampApply, LicenseChecker.Instance.IsTrial).DontAwait();
			}
		}

		/// <summary>
		/// Analytics goes out before the cancel starts, whether or not the cancel later succeeds.
		/// </summary>
		public Task CancelCloneAndStampAsync(IImageDocument document, uint cloneAndStampLayerID, CancellationToken cancellationToken)
		{
			_ = _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.CloneAndStampCancel, LicenseChecker.Instance.IsTrial);
			return _layersManager.CancelCloneAndStampAsync(document, cloneAndStampLayerID, cancellationToken);
		}

		/// <summary>
		/// The combined image is rendered and cached before any layer is touched. RemoveLayers
		/// returns the ID the merged layer is inserted after. The new layer is stretched to fill
		/// and requested as active, and the title is read after EndUpdate.
		/// </summary>
		public async Task MergeLayersAsync(IImageDocument document, bool onlyVisible, CancellationToken cancellationToken)
		{
			var resultMiplImage = await _layersManager.GetStampLayersResultAsync(document);
			var fileName = document.CacheManager.AddMiplImageToCache(resultMiplImage);
			
			// A merge cancelled while rendering stops here, before any layer is removed.
			cancellationToken.ThrowIfCancellationRequested();

			// BeginUpdate and EndUpdate bracket the remove-and-add so they form one update; an
			// exception in between still ends the update.
			_layersManager.BeginUpdate();

			try
			{
				var layerId = _layersManager.RemoveLayers(document, onlyVisible);
				_layersManager.AddImageLayerAfterLayer(document,
					new AddImageLayerParameters(
						image: resultMiplImage,
						layerName: GetMergedLayerName(document),
						cacheImageSource: fileName,
						layerID:layerId,
						imageMappingMode: ImageMappingModes.StretchFill,
						shouldBeActivated: true),
					cancellationToken);
			}
			finally
			{
				_layersManager.EndUpdate(document);
			}
			
			string name = TranslatorExtension.Translate("{0}: Added Merged Layer ").FormatWith(document.CurrentLayer.Name);
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
		}

		/// <summary>
		/// Unlike a merge, stamping removes no layers. The composite is inserted after the current
		/// layer, with activation requested, and no cancellation check stands between render and
		/// insert.
		/// </summary>
		public async Task StampLayers(IImageDocument document, CancellationToken cancellationToken)
		{
			var resultMiplImage = await _layersManager.GetStampLayersResultAsync(document);
			var fileName = document.CacheManager.AddMiplImageToCache(resultMiplImage);

			_layersManager.AddImageLayerAfterLayer(document,
				new AddImageLayerParameters(
					image: resultMiplImage,
					layerName: TranslatorExtension.Translate("Stamped Layer"),
					cacheImageSource: fileName,
					layerID: document.CurrentLayer.ID,
					imageMappingMode: ImageMappingModes.StretchFill,
					shouldBeActivated: true),
				cancellationToken);

			string name = TranslatorExtension.Translate("{0}: Added Stamped Layer").FormatWith(document.CurrentLayer.Name);
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
			_analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.StampLayers, LicenseChecker.Instance.IsTrial).DontAwait();
		}
        
        /// <summary>
        /// The enum value is formatted into the title by its name, without translation.
        /// </summary>
        public void SetImageMappingMode(IImageDocument document, uint layerId, ImageMappingModes imageMappingMode, CancellationToken cancellationToken)
		{
			_layersManager.SetImageMappingMode(document, layerId, imageMappingMode);

			var name = TranslatorExtension.Translate("{0}: Texture Scale Mode Changed to {1}")
				.FormatWith(_layersManager.GetLayer(document, layerId).Name, imageMappingMode);
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
		}

		public Task<TransformPreparedImages> PrepareTransformAsync(IImageDocument document, uint layerId)
		{
			return _layersManager.PrepareTransformAsync(document, layerId);
		}

		/// <summary>
		/// Waits for the manager's render before writing history, so an apply that fails leaves no
		/// step.
		/// </summary>
		public async Task SetTransformMatrixAsync(IImageDocument document, uint layerId, System.Windows.Media.Matrix matrix, CancellationToken cancellationToken)
		{
			var parameters = new SetTransformMatrixParameters { LayerID = layerId, Matrix = matrix };

			await _layersManager.SetTransformMatrixWaitRenderAsync(document, parameters, cancellationToken);

			var name = $"{TranslatorExtension.Translate("Free Transform")}: {TranslatorExtension.Translate("Apply")}";
			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
			_analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.FreeTransformApply, LicenseChecker.Instance.IsTrial).DontAwait();
		}

		/// <summary>
		/// Cancelling a transform only reports analytics here; the returned task is the analytics
		/// send.
		/// </summary>
		public Task CancelTransformAsync()
		{      
			return _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.FreeTransformCancel, LicenseChecker.Instance.IsTrial); 
		}

		/// <summary>
		/// Picks the lowest free number counting from 1, by exact name match against the current
		/// layers. With "Merged Layer 1" and "Merged Layer 2" present it returns "Merged Layer 3";
		/// with only "Merged Layer 2" it returns "Merged Layer 1". The prefix is not translated.
		/// </summary>
		private string GetMergedLayerName(IImageDocument document)
		{
			int i = 1;
			var names = document.Layers.Select(x => x.Name).ToList();
			string mergedLayerName;

			while (names.Contains(mergedLayerName = "Merged Layer " + i))
			{
				i++;
			}
			
			return mergedLayerName;
		}

        /// <summary>
        /// The history title is the literal "Rename", with the new name as the step's extra text.
        /// </summary>
        public void SetLayerName(IImageDocument document, uint layerId, string name, CancellationToken cancellationToken)
        {
            _layersManager.SetLayerName(document, layerId, name);
            _historyService.AddStep("Rename", cancellationToken, name, true);
        }

		/// <summary>
		/// False when the layer list is null or already holds MaxLayersCount layers: 19 layers
		/// allow one more, 20 do not.
		/// </summary>
		public bool CanAddNewLayer(IImageDocument document)
		{
			return _layersManager != null && document.Layers != null && document.Layers.Count < MaxLayersCount;
		}

		/// <summary>
		/// The four hot/cold pixel calls pass straight to the manager and write no history.
		/// </summary>
		public void BackupDisableColdHotPixels(IImageDocument document)
		{
			_layersManager?.BackupDisableColdHotPixels(document);
		}

		public void RestoreColdHotPixels(IImageDocument document)
		{
			_layersManager?.RestoreColdHotPixels(document);
		}

		public void SaveColdHotPixels()
		{
			_layersManager?.SaveColdHotPixels();
		}

		public void DisableColdHotPixels(IImageDocument document)
		{
			_layersManager?.DisableColdHotPixels(document);
		}
	}
}
