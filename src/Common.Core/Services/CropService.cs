/*
 * Crops an image document through the crop manager, then records a translated history step and
 * sends a usage event to analytics without waiting for it. Cancelling sends only the cancel event.
 * GetFitToScreenWithoutCropAsync passes the document's uncropped image straight through from the
 * manager.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Common.Core.DataModels;
using Common.Core.DataModels.Parameters;
using Common.Core.Interfaces;
using Common.Core.Managers;
using Common.Core.Models.History;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Logics.Special;
using Common.Licensing.Models;
using Common.Localizer.Helpers;
using Common.Web.Interfaces;

namespace Common.Core.Services
{
	public class CropService
	{
		private readonly HistoryService _historyService;
		private readonly CropManager _cropManager;
		private readonly IAnalyticsHelper _analyticsHelper;
		
		public CropService(HistoryService historyService, CropManager cropManager, IAnalyticsHelper analyticsHelper)
		{
			_historyService = historyService.OrThrowIfNull(nameof(historyService));
			_cropManager = cropManager.OrThrowIfNull(nameof(cropManager));
			// The analytics helper is stored unchecked, so if it is null, CropImage throws only
			// after its history step is added, and CropCancel throws at once.
			_analyticsHelper = analyticsHelper;
		}

		/// <summary>
		/// The history step and analytics are recorded after the crop task completes, so a failed
		/// crop leaves no step.
		/// </summary>
		public async Task CropImage(IImageDocument document, ICropAdjustment cropAdjustment, CancellationToken cancellationToken)
		{
			await _cropManager.CropImage(document, cropAdjustment, cancellationToken);

			string name = TranslatorExtension.Translate("Crop: Apply");

			_historyService.AddStep(name, cancellationToken, addInLastStep: true);
			// The task is discarded, so an analytics failure never reaches the caller and does not
			// delay the crop's completion.
			_= _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.CropApply, LicenseChecker.Instance.IsTrial);
		}

		public Task<bool> CropCancel()
		{           
			// Cancelling only reports analytics; the document is not changed here.
			return _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.CropCancel, LicenseChecker.Instance.IsTrial); 
		}

		public Task<ImageVary> GetFitToScreenWithoutCropAsync(IImageDocument document)
		{
			return _cropManager.GetImageWithoutCropAsync(document);
		}
	}
}
