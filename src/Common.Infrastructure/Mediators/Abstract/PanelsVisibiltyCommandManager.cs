/*
 * Declares the commands that change panel visibility: all panels at once, each named panel, image
 * info and the three HSL component views, plus one command that changes the background. Setters
 * are protected, so only subclasses assign these mediators.
 */
using System.Windows.Media;
using Common.Infrastructure.Mediators.Base;

namespace Common.Infrastructure.Mediators.Abstract
{
    public abstract class PanelsVisibiltyCommandManager
    {
        public abstract CommandMediator PanelsVisibilityChange { get; protected set; }
        public abstract CommandMediator PresetsPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator RightPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator LeftPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator ImageAttributesPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator InfoPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator EditPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator LibraryPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator FiltersPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator LayersPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator HistogramPanelVisibilityChange { get; protected set; }
        public abstract CommandMediator ImageInfoVisibilityChange { get; protected set; }
        public abstract CommandMediator HSLSetHueVisible  { get; protected set; }
        public abstract CommandMediator HSLSetSaturationVisible  { get; protected set; }
        public abstract CommandMediator HSLSetLuminanceVisible  { get; protected set; }
        /// <summary>
        /// The only parametric command here; its argument is a WPF SolidColorBrush, which is why
        /// System.Windows.Media is imported.
        /// </summary>
        public abstract ParametricCommandMediator<SolidColorBrush> ChangeBackground { get; protected set; }
    }
}
