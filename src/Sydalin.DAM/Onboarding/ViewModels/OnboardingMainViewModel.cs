/*
 * Drives onboarding through two commands that raise two events, NewCatalogCreated and
 * OnboardingFinished. Both events are raised through the injected dispatcher at normal priority,
 * not directly from the command. An owner subscribes to them; GetOnboardingCatalogCreatedAction in
 * the main window view-model builds an Action<string> of the matching shape.
 */
using System;
using System.Windows.Threading;
using Common.Infrastructure.ApplicationEnvironment;
using Common.MVVM;
using Prism.Commands;
using Sydalin.DAM.Infrastructure.Interfaces;
using Unity;

namespace Sydalin.DAM.Onboarding.ViewModels
{
    /// <summary>
    /// The first launch: the user makes a catalog, then finishes the onboarding.
    /// </summary>
    public class OnboardingMainViewModel : ObservableItem
    {
        private readonly IDispatcher _dispatcher;
        private bool _isCatalogCreated;

        public OnboardingMainViewModel(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public event Action<string> NewCatalogCreated;

        public event Action OnboardingFinished;

        public bool IsCatalogCreated
        {
            get => _isCatalogCreated;
            private set
            {
                _isCatalogCreated = value;
                RaisePropertyChanged(nameof(IsCatalogCreated));
            }
        }

        /// <summary>
        /// Each read builds a new DelegateCommand; CreateCatalog only computes the default path and
        /// announces it, and creates no file itself.
        /// </summary>
        public DelegateCommand CreateCatalogCommand => new DelegateCommand(CreateCatalog);

        public DelegateCommand FinishCommand => new DelegateCommand(() => _dispatcher.Invoke(() => OnboardingFinished?.Invoke(), DispatcherPriority.Normal));

        private void CreateCatalog()
        {
            var path = IOContainer.Instance.Resolve<IDAMPathsProvider>().GetDefaultCatalogPath();
            _dispatcher.Invoke(() => NewCatalogCreated?.Invoke(path), DispatcherPriority.Normal);
            // Set to true even when nothing subscribed to NewCatalogCreated.
            IsCatalogCreated = true;
        }
    }
}
