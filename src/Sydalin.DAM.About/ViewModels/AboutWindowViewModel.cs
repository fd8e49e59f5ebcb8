/*
 * Supplies the about window's bindable text and close command: the application name, a translated
 * version label, and a command that runs the close callback given by the owning window.
 */
namespace Sydalin.DAM.About.ViewModels
{
    using Common.Infrastructure.Logics;
    using Common.Localizer.Helpers;
    using Common.MVVM;
    using Prism.Commands;
    using System;
    using System.Reflection;

    /// <summary>
    /// Represents the main AboutWindow ViewModel.
    /// </summary>
    public class AboutWindowViewModel : ObservableItem
    {
        private readonly Action _closeAction;
        public AboutWindowViewModel(Action closeAction)
        {
            _closeAction =  closeAction;
        }

        public string AppName { get { return ApplicationHelper.Instance.AppInfo.AppName; } }

        public string ProductVersion
        {
            get
            {
                return "Version".Translate()
                    + string.Format(" {0}", Assembly.GetEntryAssembly().GetName().Version);
            }
        }

        public DelegateCommand CloseWindowCommand
        {
            get
            {
                // Each read of the property builds a new command instance.
                return new DelegateCommand(CloseWindow);
            }
        }

        private void CloseWindow()
        {
            // A null callback makes the command do nothing.
            _closeAction?.Invoke();
        }
    }
}
