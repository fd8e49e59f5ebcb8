/*
 * Drives the layer, brush, clone and stamp, and crop services against a 40 by 30 test document.
 * After each run it checks three things: the document's layers, the steps HistoryService recorded
 * (as strings) and the events RecordingAnalytics caught. xUnit builds a new instance per fact, so
 * every fact starts with fresh history, fresh analytics and a one-layer document. The
 * CloneAndStampManager field is handed both to LayersManager and to the clone test's
 * CloneAndStampService, so they share one manager and the test can read its Controller.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Common.Core.DataModels.Parameters;
using Common.Core.Interfaces;
using Common.Core.Managers;
using Common.Core.Models.History;
using Common.Core.Services;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics.Special;
using MiplWrapper;
using Xunit;

namespace Sydalin.Tests
{
    public class CoreServicesTests
    {
        private readonly HistoryService _history = new HistoryService();
        private readonly RecordingAnalytics _analytics = new RecordingAnalytics();
        private readonly CloneAndStampManager _cloneAndStampManager = new CloneAndStampManager();
        private readonly LayersService _layers;
        private readonly IImageDocument _document = TestImages.OpenDocument();
        private readonly CancellationToken _token = CancellationToken.None;

        public CoreServicesTests()
        {
            TestEnvironment.Start();
            _layers = new LayersService(_history, new LayersManager(_cloneAndStampManager), _analytics);
        }

        /// <summary>
        /// Each history step as its text, in the order the history holds them, so a whole run
        /// compares as one string array.
        /// </summary>
        private string[] Steps => _history.Steps.Select(x => x.ToString()).ToArray();

        private string[] LayerNames => _document.Layers.Select(x => x.Name).ToArray();

        [Fact]
        public void LayerSettingsChangeTheLayerAndRecordTheirSteps()
        {
            var layer = _document.CurrentLayer;
            _layers.SetCurrentLayerOpacity(_document, 0.5, _token);
            _layers.SetCurrentFiltersAmount(_document, 0.756, _token);
            _layers.SetBlendMode(_document, layer.ID, MiplBlendMode.Multiply, _token);

            Assert.Equal((0.5, 0.756, MiplBlendMode.Multiply), (layer.Opacity, layer.FiltersAmount, layer.BlendMode));
            // Opacity 0.5 shows as "+50", and a filters amount of 0.756 shows as "+ 75". So the
            // amount is expected to be cut to a whole percent (75.6 to 75), not rounded to 76.
            Assert.Equal(new[]
            {
                $"{layer.Name}: Image Opacity (+50)", $"{layer.Name}: Adjustments Amount + 75", $"{layer.Name}: Blend (Multiply)"
            }, Steps);
            // Only the blend mode change is expected to send an analytics event.
            Assert.Equal(new[] { AnalyticsEventsEnum.LayerBlendModeSelected }, _analytics.Events.ToArray());
        }

        [Fact]
        public void AddedLayersFollowTheCurrentOneAndBecomeCurrent()
        {
            var background = _document.CurrentLayer;
            // The new "Layer 2" goes after the background and becomes current, so the background
            // is made current again before the image layer is added.
            _layers.AddAdjustmentLayerAfterCurrent(_document, _token);
            _layers.SetCurrentLayer(_document, background.ID, _token);
            var image = _layers.AddImageLayerAfterCurrent(_document, new MiplImage(10, 10), "Texture", TestImages.WritePng(10, 10), _token);
            _layers.AddCopyAdjustmentLayerAfter(_document, image, _token);

            // Texture lands after the background and before Layer 2. Its copy follows it and
            // becomes current, which leaves Layer 2 last.
            Assert.Equal(new[] { background.Name, "Texture", "Texture Copy", "Layer 2" }, LayerNames);
            Assert.Equal("Texture Copy", _document.CurrentLayer.Name);
            Assert.Equal(new[]
            {
                "Layer 2: Added Layer", $"{background.Name}: Activated", "Texture: Added Image Layer", "Texture Copy: Added Duplicate Layer"
            }, Steps);
            // Activating the background and copying Texture are expected to send no event.
            Assert.Equal(new[] { AnalyticsEventsEnum.AddNewWorkingLayerActionSelected, AnalyticsEventsEnum.AddNewDrawingLayerActionSelected }, _analytics.Events.ToArray());
        }

        [Fact]
        public void RemovingMovingRenamingAndEnablingRecordTheNewState()
        {
            var background = _document.CurrentLayer;
            _layers.AddAdjustmentLayerAfterCurrent(_document, _token);
            var second = _document.CurrentLayer;
            _layers.AddAdjustmentLayerAfterCurrent(_document, _token);
            var third = _document.CurrentLayer;

            // Moves third to the background's place. The step text keeps its run of spaces exactly
            // as asserted below.
            _layers.MoveLayer(_document, third.ID, background.ID, _token);
            _layers.SetLayerName(_document, second.ID, "Sky", _token);
            _layers.ChangeLayerEnabled(_document, second.ID, _token);
            // Two toggles are expected to record Disabled and then Enabled, and to leave the layer
            // enabled.
            _layers.ChangeLayerEnabled(_document, second.ID, _token);
            _layers.RemoveLayer(_document, third.ID, _token);

            Assert.Equal(new[] { background.Name, "Sky" }, LayerNames);
            Assert.Equal(LayerEnabledEnum.Enable, second.LayerEnabled);
            // Rename is the one step expected without a layer-name prefix.
            Assert.Equal(new[]
            {
                "Layer 2: Added Layer", "Layer 3: Added Layer", "Layer 3: Moved to Position    1", "Rename (Sky)",
                "Sky: Disabled", "Sky: Enabled", "Layer Layer 3: Deleted"
            }, Steps);
            Assert.Equal(AnalyticsEventsEnum.RemoveLayerActionSelected, _analytics.Events.Last());
        }

        [Fact]
        public async Task MergeReplacesTheMergedLayersAndStampAddsOne()
        {
            // Builds the background, a disabled Layer 2 and then Layer 3.
            _layers.AddAdjustmentLayerAfterCurrent(_document, _token);
            _layers.ChangeLayerEnabled(_document, _document.CurrentLayer.ID, _token);
            _layers.AddAdjustmentLayerAfterCurrent(_document, _token);

            // An already cancelled token must throw before anything changes, so all three layers
            // remain.
            await Assert.ThrowsAsync<OperationCanceledException>(() => _layers.MergeLayersAsync(_document, true, new CancellationToken(true)));
            Assert.Equal(3, _document.Layers.Count);
            // The merge is expected to replace the background and Layer 3 with "Merged Layer 1",
            // placed first and made current. The disabled Layer 2 stays. The merged image keeps
            // the document's 40 by 30 size.
            await _layers.MergeLayersAsync(_document, true, _token);
            Assert.Equal(new[] { "Merged Layer 1", "Layer 2" }, LayerNames);
            Assert.Equal("Merged Layer 1", _document.CurrentLayer.Name);
            Assert.Equal((40, 30), (_document.CurrentLayer.Image.Width, _document.CurrentLayer.Image.Height));

            // Stamping adds "Stamped Layer" right after the current merged layer.
            await _layers.StampLayers(_document, _token);
            Assert.Equal(new[] { "Merged Layer 1", "Stamped Layer", "Layer 2" }, LayerNames);
            // Skip(3) passes over the two "Added Layer" steps and the "Disabled" step. The merge
            // step's text ends in a space.
            Assert.Equal(new[] { "Merged Layer 1: Added Merged Layer ", "Stamped Layer: Added Stamped Layer" }, Steps.Skip(3).ToArray());
            Assert.Equal(AnalyticsEventsEnum.AddStampedLayerActionSelected, _analytics.Events.Last());
        }

        [Fact]
        public async Task CloneAndStampCompletesWithStrokesAndCancelsWithout()
        {
            var service = new CloneAndStampService(_history, _cloneAndStampManager);
            // Preparing returns the ID of the layer to work on. The controller built on
            // CurrentLayout must carry that ID, so preparing is expected to make that layer's
            // layout current.
            var layerId = await _layers.PrepareCloneAndStampAsync(_document, _document.CurrentLayer.ID, _token);
            await service.CreateMiplCloneAndStampControllerAsync(_document.CurrentLayout);
            service.SetClonePoint(new Point(1, 2));
            service.SetStampPoint(new Point(3, 4));
            service.StartBrush();
            service.Stroke(new Point(5, 6));
            // Preview only sets the "Preview" value. Only Stroke adds to the controller's strokes,
            // as the asserts below show.
            service.Preview(new Point(7, 8));

            var engine = _cloneAndStampManager.Controller;
            Assert.Equal(layerId, engine.LayoutID);
            Assert.Equal((new Point(1, 2), new Point(3, 4), new Point(7, 8)), ((Point)engine.Values["ClonePoint"], (Point)engine.Values["StampPoint"], (Point)engine.Values["Preview"]));
            Assert.Equal(new[] { new Point(5, 6) }, engine.Strokes.ToArray());

            // With the stroke made above, completing is expected to leave a current layer of the
            // document's width, 40, and the step "Clone And Stamp: Apply".
            await _layers.CompleteCloneAndStampAsync(_document, layerId, "Stamp", _token);
            Assert.Equal(40, _layers.GetCurrentLayer(_document).Image.Width);
            Assert.Equal("Clone And Stamp: Apply", Steps.Last());

            var cancelledId = await _layers.PrepareCloneAndStampAsync(_document, _document.CurrentLayer.ID, _token);
            // Cancelling a second preparation must remove its layer. Of the whole run, only apply
            // and cancel send analytics.
            await _layers.CancelCloneAndStampAsync(_document, cancelledId, _token);
            Assert.DoesNotContain(_document.Layers, x => x.ID == cancelledId);
            Assert.Equal(new[] { AnalyticsEventsEnum.StampToolApplied, AnalyticsEventsEnum.StampToolCanceled }, _analytics.Events.ToArray());
        }

        [Fact]
        public void CancelledAddLeavesTheLayersAsTheyWere()
        {
            var cancelled = new CancellationToken(true);

            // The cancelled token must be checked before the layer is added or the event sent: the
            // one layer remains and no event is recorded.
            Assert.Throws<OperationCanceledException>(() => _layers.AddAdjustmentLayerAfterCurrent(_document, cancelled));
            Assert.Single(_document.Layers);
            Assert.Empty(_analytics.Events);
        }

        [Fact]
        public void NoMoreThanTwentyLayers()
        {
            // Starting from one layer, 19 adds reach the limit, where CanAddNewLayer turns false.
            while (_layers.CanAddNewLayer(_document))
            {
                _layers.AddAdjustmentLayerAfterCurrent(_document, _token);
            }

            Assert.Equal(20, _document.Layers.Count);
        }

        [Fact]
        public void BrushRecordsStrokesOnlyWhenThereAreSome()
        {
            var brush = new BrushService(_history, new BrushManager(), _analytics);
            brush.CreateMiplBrushController(_document.CurrentLayout);
            // With no stroke yet, saving records no step but still sends BrushMaskCancel.
            brush.SaveBrush(_token);
            Assert.Empty(_history.Steps);

            brush.StartBrush();
            brush.Stroke(new Point(1, 1));
            brush.SaveBrush(_token);
            // Each gradient save records "Gradient Mask Applied". The linear save sends
            // GradientMaskApplied and the radial save sends RadialMaskApplied.
            brush.SaveLinearGradient(_token);
            brush.SaveRadialGradient(_token);

            var name = _document.CurrentLayout.Name;
            Assert.Equal(new[] { $"{name}: Strokes Finished", $"{name}: Gradient Mask Applied", $"{name}: Gradient Mask Applied" }, Steps);
            Assert.Equal(new[]
            {
                AnalyticsEventsEnum.BrushMaskCancel, AnalyticsEventsEnum.BrushMaskApplied, AnalyticsEventsEnum.GradientMaskApplied, AnalyticsEventsEnum.RadialMaskApplied
            }, _analytics.Events.ToArray());
        }

        [Fact]
        public async Task CropCropsTheDocumentAndKeepsTheUncroppedImage()
        {
            var crop = new CropService(_history, new CropManager(), _analytics);

            // The rect is at x 5, y 5, and is 20 wide and 10 high, so the current image is
            // expected to become 20 by 10.
            await crop.CropImage(_document, new CropAdjustment(new Int32Rect(5, 5, 20, 10)), _token);
            // Cancelling after the crop records no step but sends CropToolCanceled.
            await crop.CropCancel();
            // The view without the crop is still expected at the original 40 by 30.
            var uncropped = await crop.GetFitToScreenWithoutCropAsync(_document);

            Assert.Equal((20, 10), (_document.CurrentLayer.Image.Width, _document.CurrentLayer.Image.Height));
            Assert.Equal((40, 30), (uncropped.Image.Width, uncropped.Image.Height));
            Assert.Equal(new[] { "Crop: Apply" }, Steps);
            Assert.Equal(new[] { AnalyticsEventsEnum.CropToolApplied, AnalyticsEventsEnum.CropToolCanceled }, _analytics.Events.ToArray());
        }
    }
}
