/*
 * Top menu state: whether its content is enabled, which catalog it acts on, and an About command.
 */
using Common.MVVM;
using Prism.Commands;
using Sydalin.DAM.About.Views;
using Sydalin.DAM.Core.Containers;

namespace Sydalin.DAM.TopMenu.ViewModels
{
    public class TopMenuViewModel : ObservableItem
    {
        private bool _isContentEnabled = true;
        private DAMContainer _container;

        public bool IsContentEnabled
        {
            get => _isContentEnabled;
            private set
            {
                _isContentEnabled = value;
                RaisePropertyChanged(nameof(IsContentEnabled));
            }
        }

        /// <summary>
        /// The catalog the menu works on.
        /// </summary>
        public DAMContainer Container
        {
            get => _container;
            private set
            {
                _container = value;
                RaisePropertyChanged(nameof(Container));
            }
        }

        /// <summary>
        /// Each read makes a new command; executing it opens the About window modally, blocking
        /// until it closes.
        /// </summary>
        public DelegateCommand AboutCommand => new DelegateCommand(() => new AboutSydalinWindow().ShowDialog());

        /// <summary>
        /// Inverts its argument, so SetContentDisabled(false) makes IsContentEnabled true.
        /// </summary>
        public void SetContentDisabled(bool isDisabled) => IsContentEnabled = !isDisabled;

        /// <summary>
        /// Called once an onboarding catalog is opened; change notification lets bound views pick
        /// up the new container.
        /// </summary>
        public void SetContainer(DAMContainer container) => Container = container;
    }
}
