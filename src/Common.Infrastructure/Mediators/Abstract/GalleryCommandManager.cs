/*
 * Declares the gallery commands that a concrete subclass must supply as CommandMediator objects:
 * switching views, moving between images by step, row, end or page, selecting or deselecting all,
 * and copying, syncing, resetting or pasting adjustments.
 */
using Common.Infrastructure.Mediators.Base;

namespace Common.Infrastructure.Mediators.Abstract
{
    public abstract class GalleryCommandManager
    {
        /// <summary>
        /// Unlike the other managers in this folder, these properties are get-only, so a subclass
        /// can expose fixed instances without any setter.
        /// </summary>
        public abstract CommandMediator SwitchView { get; }
        public abstract CommandMediator NavigateToSingleImageView { get; }
        public abstract CommandMediator NavigateToGalleryView { get; }
        public abstract CommandMediator NavigateToNextImage { get; }
        public abstract CommandMediator NavigateToPreviousImage { get; }
        public abstract CommandMediator NavigateToUpperImage { get; }
        public abstract CommandMediator NavigateToLowerImage { get; }
        public abstract CommandMediator NavigateToFirstInRowImage { get; }
        public abstract CommandMediator NavigateToLastInRowImage { get; }
        public abstract CommandMediator NavigateToFirstImage { get; }
        public abstract CommandMediator NavigateToLastImage { get; }
        public abstract CommandMediator NavigateToPageUpImage { get; }
        public abstract CommandMediator NavigateToPageDownImage { get; }
        public abstract CommandMediator SelectAll { get; }
        public abstract CommandMediator DeselectAll { get; }
        public abstract CommandMediator CopyAdjustment { get; }
        public abstract CommandMediator SyncAdjustment { get; }
        public abstract CommandMediator ResetAdjustment { get; }
        public abstract CommandMediator PasteAdjustment { get; }
    }
}
