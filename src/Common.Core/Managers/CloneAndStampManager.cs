using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common.Infrastructure.Enums;
using MiplWrapper;

namespace Common.Core.Managers
{
    /// <summary>
    /// Hands the clone and stamp work on one layout to the engine's controller. The layers manager
    /// gives it the image the tool takes its pixels from.
    /// </summary>
    public class CloneAndStampManager
    {
        private IMiplImage _source;

        public MiplController Controller { get; private set; }

        public uint IDLayer => Controller?.LayoutID ?? 0;

        public IMiplImage Result => Controller?.Result;

        public void SetSource(IMiplImage source) => _source = source;

        public Task CreateMiplCloneAndStampControllerAsync(uint layoutID)
        {
            Controller = new MiplController(layoutID, _source);
            return Task.CompletedTask;
        }

        public void SetBrushSetting(BrushSettingWrapper brushSetting) => Controller.Set(nameof(BrushSettingWrapper), brushSetting);

        public void SetBrushMode(BrushModeEnum brushMode) => Controller.Set(nameof(BrushModeEnum), brushMode);

        public void SetClonePoint(Point point) => Controller.Set("ClonePoint", point);

        public void SetStampPoint(Point point) => Controller.Set("StampPoint", point);

        public void StartBrush() => Controller.Start();

        public Task StrokeAsync(Point point)
        {
            Controller.Stroke(point);
            return Task.CompletedTask;
        }

        public Task PreviewAsync(Point point)
        {
            Controller.Set("Preview", point);
            return Task.CompletedTask;
        }

        public Task CancelPreviewAsync()
        {
            Controller.Values.Remove("Preview");
            return Task.CompletedTask;
        }

        /// <summary>
        /// The action gets the result as a picture of its size, or null when nothing was stamped.
        /// </summary>
        public void FinishBrush(Action<BitmapSource> action)
        {
            Controller.Finish();
            var result = Controller.Result;
            action?.Invoke(result == null ? null : BitmapSource.Create(result.Width, result.Height, 96, 96, PixelFormats.Bgra32, null,
                new byte[result.Width * result.Height * 4], result.Width * 4));
        }

        public Task CancelBrushAsync()
        {
            Controller.Cancel();
            return Task.CompletedTask;
        }
    }
}
