using System;

namespace Sydalin.DAM.Core.Managers
{
    public class GalleryManager
    {
        /// <summary>
        /// Raised when the gallery may start loading the catalog's images.
        /// </summary>
        public event Action ReadyForImagesLoading;

        public void RaiseReadyForImagesLoading()
        {
            ReadyForImagesLoading?.Invoke();
        }
    }
}
