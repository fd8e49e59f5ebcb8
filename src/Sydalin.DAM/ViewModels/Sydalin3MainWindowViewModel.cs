/*
 * Shared base for the DAM main window view-models, generic over the main content view-model type.
 * Derived classes implement InitializeAsync and the two abstract steps. The helpers here open a
 * catalog into Container and save which catalog is current before building content. They also wire
 * onboarding, so a newly created catalog is opened, given to the top menu and shown. Settings are
 * resolved once in the constructor, so SettingsProvider must be registered before any derived
 * instance is built.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Common.App.ViewModels;
using Common.Core.Interfaces;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.DataModels.Migration;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.MVVM;
using Sydalin.DAM.Core.Containers;
using Sydalin.DAM.Core.Logics;
using Sydalin.DAM.Core.Settings;
using Sydalin.DAM.Infrastructure.Interfaces;
using Sydalin.DAM.Onboarding.ViewModels;
using Sydalin.DAM.TopMenu.ViewModels;
using Unity;

namespace Sydalin.DAM.ViewModels
{
    /// <summary>
    /// What the DAM's main window holds: the top menu, the onboarding or the main content of type
    /// T, the open catalog and the settings.
    /// </summary>
    public abstract class Sydalin3MainWindowViewModel<T> : ObservableItem, IMainWindowViewModelBase
    {
        private object _mainWindowContent;
        private TopMenuViewModel _topMenuViewModel;
        private OnboardingMainViewModel _onboardingMainViewModel;

        protected Sydalin3MainWindowViewModel()
        {
            SettingsProvider = IOContainer.Instance.Resolve<SettingsProvider>();
        }

        public SettingsProvider SettingsProvider { get; }

        public ShortcutsViewModel ShortcutsViewModel { get; } = new ShortcutsViewModel();

        /// <summary>
        /// Set only by GetContainerAsync; null until a catalog has been opened.
        /// </summary>
        public DAMContainer Container { get; private set; }

        public object MainWindowContent
        {
            get => _mainWindowContent;
            set
            {
                _mainWindowContent = value;
                RaisePropertyChanged(nameof(MainWindowContent));
            }
        }

        public TopMenuViewModel TopMenuViewModel
        {
            get => _topMenuViewModel;
            set
            {
                _topMenuViewModel = value;
                RaisePropertyChanged(nameof(TopMenuViewModel));
            }
        }

        public OnboardingMainViewModel OnboardingMainViewModel
        {
            get => _onboardingMainViewModel;
            set
            {
                _onboardingMainViewModel = value;
                RaisePropertyChanged(nameof(OnboardingMainViewModel));
            }
        }

        public abstract Task InitializeAsync(MigrationResult migrationResult);

        protected abstract T CreateMainContentViewModel(DAMContainer container, IImageReaderWrapper reader, IImageLoader loader, IPathsProvider pathsProvider, bool isFirstLaunch);

        protected abstract void InitMainContent(DAMContainer container, string path);

        protected Task<DAMContainer> GetContainerAsync(CatalogPathCreator catalogPathCreator)
        {
            // CatalogPathCreator chooses among its given path, the saved setting, a dialog and the
            // default; the work is synchronous and the returned task is already complete.
            Container = new DAMContainer(catalogPathCreator.GetCatalogPath(SettingsProvider.DAMSettings.CatalogPath));
            return Task.FromResult(Container);
        }

        /// <summary>
        /// The catalog the content shows becomes the saved one: the new one at path, when given.
        /// </summary>
        protected T CreateMainContentViewModel(DAMContainer container, string path)
        {
            // The given path wins over the container's; with null, the opened catalog's own path
            // is saved.
            SettingsProvider.DAMSettings.CatalogPath = path ?? container.CatalogPath;
            var ioContainer = IOContainer.Instance;
            // Resolves the services and the first-launch flag, then hands them to the abstract
            // overload that derived classes implement.
            return CreateMainContentViewModel(container, ioContainer.Resolve<IImageReaderWrapper>(), ioContainer.Resolve<IImageLoader>(),
                ioContainer.Resolve<IPathsProvider>(), SettingsProvider.DAMSettings.IsFirstLaunch);
        }

        protected void SetMainWindowSetting()
        {
            // Needs Application.Current.MainWindow to be set.
            Application.Current.MainWindow.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Opens the catalog the onboarding made and shows it as the main content.
        /// </summary>
        protected Action<string> GetOnboardingCatalogCreatedAction()
        {
            // An async lambda used as Action<string> cannot be awaited by the raiser. Because
            // GetContainerAsync returns a completed task, the body still runs to the end inside
            // the raise, and an exception goes to the synchronization context.
            return async path =>
            {
                // Passing path as the explicit catalog makes CatalogPathCreator return it
                // directly, skipping the saved path and the dialog, unless path is null or empty.
                var catalogPathCreator = new CatalogPathCreator(IOContainer.Instance.Resolve<IDAMPathsProvider>(), IOContainer.Instance.Resolve<ICatalogDialog>(), path);
                // ConfigureAwait(true) keeps any continuation on the captured context, where bound
                // view-models are updated.
                var container = await GetContainerAsync(catalogPathCreator).ConfigureAwait(true);
                // TopMenuViewModel must already be set, or this throws NullReferenceException.
                TopMenuViewModel.SetContainer(container);
                InitMainContent(container, path);
            };
        }
    }
}
