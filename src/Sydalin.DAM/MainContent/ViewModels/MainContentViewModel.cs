using System;
using System.IO;
using System.Threading.Tasks;
using Common.Core.Interfaces;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Logics;
using Common.Licensing.Models;
using Common.MVVM;
using Sydalin.DAM.Core.Containers;
using Sydalin.DAM.Core.Settings;
using Unity;

namespace Sydalin.DAM.MainContent.ViewModels
{
    /// <summary>
    /// The catalog and the open image. The licence is checked as soon as the content exists.
    /// </summary>
    public class MainContentViewModel : ObservableItem
    {
        private readonly IImageLoader _loader;
        private IImageDocument _document;
        private ViewModesEnum _viewMode;

        public MainContentViewModel(IImageReaderWrapper reader, IImageLoader loader, IPathsProvider pathsProvider, DAMContainer container, bool isFirstLaunch)
        {
            _loader = loader;
            Container = container;
            EventContainer.EventInstance.EventAggregator.GetEvent<NavigationToModuleEvent>().Subscribe(OnNavigationToModule);
            CheckActivationAsync().DontAwait();
        }

        /// <summary>
        /// Raised when the licence check has finished, whatever it found.
        /// </summary>
        public event Action<DAMContainer> ActivationChecked;

        public DAMContainer Container { get; }

        public IImageDocument Document
        {
            get => _document;
            private set
            {
                _document = value;
                RaisePropertyChanged(nameof(Document));
            }
        }

        /// <summary>
        /// The view that is shown: the gallery of the catalog or the open image.
        /// </summary>
        public ViewModesEnum ViewMode
        {
            get => _viewMode;
            private set
            {
                _viewMode = value;
                RaisePropertyChanged(nameof(ViewMode));
            }
        }

        /// <summary>
        /// Opens the image the settings keep, if there is one, in the single image view.
        /// </summary>
        public void LoadImageFromSettings()
        {
            var path = IOContainer.Instance.Resolve<SettingsProvider>().DAMSettings.ImagePath;
            if (File.Exists(path))
            {
                Document = _loader.LoadImage(path);
                NavigationManager.Instance.NavigateToViewMode(ViewModesEnum.SingleImage);
            }
        }

        public void SetFirstView()
        {
            NavigationManager.Instance.NavigateToViewMode(ViewModesEnum.Gallery);
        }

        private void OnNavigationToModule(NavigationToViewEnum module)
        {
            if (module == NavigationToViewEnum.Gallery)
            {
                ViewMode = ViewModesEnum.Gallery;
            }
            else if (module == NavigationToViewEnum.Preview || module == NavigationToViewEnum.Picker)
            {
                ViewMode = ViewModesEnum.SingleImage;
            }
        }

        private async Task CheckActivationAsync()
        {
            await LicenseChecker.Instance.CheckAsync();
            ActivationChecked?.Invoke(Container);
        }
    }
}
