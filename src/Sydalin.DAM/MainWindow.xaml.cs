/*
 * Window shell that passes its view model to MainWindowBase, whose constructor runs before the
 * XAML is loaded.
 */
using Common.App;
using Common.App.ViewModels;

namespace Sydalin.DAM
{
    public partial class MainWindow : MainWindowBase
    {
        public MainWindow(IMainWindowViewModelBase viewModel) : base(viewModel) => InitializeComponent();
    }
}
