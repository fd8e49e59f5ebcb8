/*
 * Wraps one engine MiplController for brush and gradient mask work. CreateMiplBrushController
 * binds it to a layout's ID, each setter stores a value under a key in the controller, and the
 * stroke calls pass straight through. Because the container keeps one instance of this manager,
 * every caller shares that controller until it is replaced or dropped by FreeResources.
 */
using System.Windows;
using Common.Core.Interfaces;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Models.FlipRotate;
using MiplWrapper;

namespace Common.Core.Managers
{
    /// <summary>
    /// Hands the brush and gradient mask work on one layout to the engine's controller.
    /// </summary>
    public class BrushManager
    {
        public MiplController Controller { get; private set; }

        /// <summary>
        /// This is 0 while no controller exists.
        /// </summary>
        public uint IDLayer => Controller?.LayoutID ?? 0;

        /// <summary>
        /// The engine holds back the redraw between BeginUpdate and EndUpdate.
        /// </summary>
        public void BeginUpdate() => Controller?.Set("Update", true);

        public void EndUpdate() => Controller?.Set("Update", false);

        public void CreateMiplBrushController(ILayout layout)
        {
            Controller = new MiplController(layout.ID);
        }

        /// <summary>
        /// This and the calls below use Controller directly, so they throw NullReferenceException
        /// before CreateMiplBrushController or after FreeResources. Only BeginUpdate, EndUpdate and
        /// IDLayer allow a missing controller.
        /// </summary>
        public void SetBrushSetting(BrushSettingWrapper brushSetting) => Controller.Set(nameof(BrushSettingWrapper), brushSetting);

        public void SetBrushMode(BrushModeEnum brushMode) => Controller.Set(nameof(BrushModeEnum), brushMode);

        public void SetMaskSetting(MaskSettingWrapper maskSetting) => Controller.Set(nameof(MaskSettingWrapper), maskSetting);

        /// <summary>
        /// The key is the method's own name.
        /// </summary>
        public void ForceDensityFeatherApplying() => Controller.Set(nameof(ForceDensityFeatherApplying), true);

        public void SetBrushImageOrientation(FlipRotateInfo flipRotateInfo) => Controller.Set(nameof(FlipRotateInfo), flipRotateInfo);

        public void ApplyLinearGradient(LinearGradientSettingWrapper setting, bool isPreview)
        {
            Controller.Set(nameof(LinearGradientSettingWrapper), setting);
            // The flag is stored under the key isPreview, taken from the parameter's name.
            Controller.Set(nameof(isPreview), isPreview);
        }

        public void ApplyRadialGradient(RadialGradientSettingWrapper setting, bool isPreview)
        {
            Controller.Set(nameof(RadialGradientSettingWrapper), setting);
            Controller.Set(nameof(isPreview), isPreview);
        }

        public void StartReceiveMask() => Controller.Set("ReceiveMask", true);

        public void StopReceiveMask() => Controller.Set("ReceiveMask", false);

        public void StartBrush() => Controller.Start();

        public void Stroke(Point point) => Controller.Stroke(point);

        public void FinishBrush() => Controller.Finish();

        public void CancelBrush() => Controller.Cancel();

        public void FreeResources() => Controller = null;
    }
}
