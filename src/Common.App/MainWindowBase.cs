/*
 * Hosts whatever the view model's MainWindowContent returns, through a binding on the window's
 * Content. It also handles minimize and maximize and saves the settings when the window closes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Common.App.ViewModels;

namespace Common.App
{
    /// <summary>
    /// The main window: it shows its view model's MainWindowContent and saves the DAM settings when
    /// it closes.
    /// </summary>
    public class MainWindowBase : Window
    {
        public MainWindowBase(IMainWindowViewModelBase viewModel)
        {
            ViewModel = viewModel;
            DataContext = viewModel;
            // The binding has no source of its own, so it reads the property from DataContext,
            // which is set to the same view model.
            SetBinding(ContentProperty, new Binding(nameof(IMainWindowViewModelBase.MainWindowContent)));
        }

        public IMainWindowViewModelBase ViewModel { get; }

        protected void Minimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        protected void Maximize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }

        protected void MainWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // Closing is never cancelled here, and the settings are written each time the window
            // closes.
            ViewModel.SettingsProvider.Save();
        }
    }
}
