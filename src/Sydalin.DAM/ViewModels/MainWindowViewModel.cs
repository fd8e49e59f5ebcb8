/*
 * Decides what the main window shows at startup. InitializeAsync bumps the persisted launch
 * counter and branches on IsFirstLaunch. A first launch shows onboarding, and finishing it swaps
 * in the main content. Otherwise a container, main content view model and view are built straight
 * away, and content is initialised immediately or, for trial licences, once ActivationChecked
 * fires. Both paths end the same way: they enable the top menu, publish the launch number, tell
 * the gallery that images may load and set up shortcuts.
 */
using Common.App.ViewModels;
using Common.Core.Interfaces;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.DataModels.Migration;
using Common.Infrastructure.Events.LicenseEvents;
using Common.Infrastructure.Events.UIEvents;
using Common.Infrastructure.Events.WebEvents;
using Common.Infrastructure.Logics;
using Common.Licensing.Models;
using Sydalin.DAM.Core.Containers;
using Sydalin.DAM.Core.Logics;
using Sydalin.DAM.Core.Settings;
using Sydalin.DAM.Infrastructure.Interfaces;
using Sydalin.DAM.MainContent.ViewModels;
using Sydalin.DAM.MainContent.Views;
using Sydalin.DAM.Onboarding.ViewModels;
using Sydalin.DAM.Onboarding.Views;
using Sydalin.DAM.TopMenu.ViewModels;
using Prism.Events;
using System;
using System.Threading.Tasks;
using Unity;

namespace Sydalin.DAM.ViewModels
{
    public class MainWindowViewModel : Sydalin3MainWindowViewModel<MainContentViewModel>
    {
        private MainContentViewModel _mainContentViewModel;
        private OnboardingMainView _onboardingMainView;

        /// <summary>
        /// Notifies bindings only when a different instance is assigned. Reassigning the same
        /// object raises nothing.
        /// </summary>
        public MainContentViewModel MainContentViewModel
        {
            get => _mainContentViewModel;
            set
            {
                if (!ReferenceEquals(_mainContentViewModel, value))
                {
                    _mainContentViewModel = value;
                    RaisePropertyChanged(nameof(MainContentViewModel));
                }
            }
        }

        public override async Task InitializeAsync(MigrationResult migrationResult)
        {
            TopMenuViewModel = IOContainer.Instance.Resolve<TopMenuViewModel>();
            // Stays disabled until OnOnboardingFinished or InitContent re-enables it.
            TopMenuViewModel.SetContentDisabled(true);
            // Incremented before anything reads it, so the number published to ShowEvderiaNews
            // includes this launch. On the first launch it is already 1.
            SettingsProvider.DAMSettings.LaunchNumber++;
            if (SettingsProvider.DAMSettings.IsFirstLaunch)
            {
                InitOnboardingView();
            }
            else
            {
                await InitNormalViewAsync().ConfigureAwait(true);
            }
        }

        private void InitOnboardingView()
        {
            // The view is created here, but MainContentViewModel is not set on this path.
            _onboardingMainView = new OnboardingMainView();
            IDispatcher dispatcher = IOContainer.Instance.Resolve<IDispatcher>();
            OnboardingMainViewModel = new OnboardingMainViewModel(dispatcher);
            OnboardingMainViewModel.OnboardingFinished += OnOnboardingFinished;
            OnboardingMainViewModel.NewCatalogCreated += GetOnboardingCatalogCreatedAction();
            _onboardingMainView.DataContext = OnboardingMainViewModel;
            MainWindowContent = _onboardingMainView;
        }

        private async Task InitNormalViewAsync()
        {
            // The path creator gets null as its third argument. The returned container is shared
            // by the main content view model, the top menu and InitContent.
            var container = await GetContainerAsync(new Core.Logics.CatalogPathCreator(IOContainer.Instance.Resolve<IDAMPathsProvider>(), IOContainer.Instance.Resolve<Common.Infrastructure.Interfaces.Dialogs.ICatalogDialog>(), null)).ConfigureAwait(true);
            MainContentViewModel = CreateMainContentViewModel(container, null);
            TopMenuViewModel.SetContainer(container);
            MainWindowContent = new MainContentView
            {
                DataContext = MainContentViewModel
            };
            // Trial licences defer initialisation until the main content raises ActivationChecked,
            // which supplies the container to InitContent. Otherwise initialisation runs now with
            // the local container.
            if (LicenseChecker.Instance.IsTrial)
            {
                MainContentViewModel.ActivationChecked += InitContent;
            }
            else
            {
                InitContent(container);
            }
        }

        private void OnOnboardingFinished()
        {
            TopMenuViewModel.SetContentDisabled(false);
            MainWindowContent = new MainContentView
            {
                DataContext = MainContentViewModel
            };
            SetMainWindowSetting();
            EventContainer.EventInstance.EventAggregator.GetEvent<HideOnboarding>().Publish();
            EventContainer.EventInstance.EventAggregator.GetEvent<TrialChanged>().Publish();
            EventContainer.EventInstance.EventAggregator.GetEvent<ShowEvderiaNews>().Publish(SettingsProvider.DAMSettings.LaunchNumber);
            ShortcutsViewModel.InitShortcuts();
            // Uses the inherited Container property, because this path has no local container.
            Container.GalleryManager.RaiseReadyForImagesLoading();
            MainContentViewModel.SetFirstView();
            // Cleared last, so IsFirstLaunch stays true for all of onboarding. The next
            // InitializeAsync then takes the normal path.
            SettingsProvider.DAMSettings.IsFirstLaunch = false;
        }

        /// <summary>
        /// Builds the concrete view model, reordering the arguments into its constructor's order.
        /// </summary>
        protected override MainContentViewModel CreateMainContentViewModel(DAMContainer container, IImageReaderWrapper reader, IImageLoader loader, IPathsProvider pathsProvider, bool isFirstLaunch)
                => new MainContentViewModel(reader, loader, pathsProvider, container, isFirstLaunch);

        private async void InitContent(DAMContainer container)
        {
            // Detaches first, so a repeated ActivationChecked does not initialise twice. On the
            // non-trial path the handler was never attached, and removing it has no effect.
            MainContentViewModel.ActivationChecked -= InitContent;
            TopMenuViewModel.SetContentDisabled(false);
            EventContainer.EventInstance.EventAggregator.GetEvent<ShowEvderiaNews>().Publish(SettingsProvider.DAMSettings.LaunchNumber);
            container.GalleryManager.RaiseReadyForImagesLoading();
            // ConfigureAwait(false) lets the remaining lines continue on a thread-pool thread
            // instead of the dispatcher.
            await container.NodeManager.InitNodesAsync().ConfigureAwait(false);
            MainContentViewModel.LoadImageFromSettings();
            ShortcutsViewModel.InitShortcuts();
        }

        protected override void InitMainContent(DAMContainer container, string path)
        {
            // Replaces the view model for the given path through the setter, so bindings are
            // notified only if the instance changes.
            MainContentViewModel = CreateMainContentViewModel(container, path);
        }
    }
}
