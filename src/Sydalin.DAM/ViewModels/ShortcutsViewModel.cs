/*
 * Binds keys on the main window to view navigation, each key through its own CommandMediator that
 * calls NavigationManager.
 */
using System.Windows;
using System.Windows.Input;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Mediators.Base;

namespace Sydalin.DAM.ViewModels
{
    /// <summary>
    /// The main window's keys: G shows the gallery, E the single image.
    /// </summary>
    public class ShortcutsViewModel
    {
        /// <summary>
        /// Needs Application.Current.MainWindow to be set; each call adds two more bindings.
        /// </summary>
        public void InitShortcuts()
        {
            var window = Application.Current.MainWindow;
            window.InputBindings.Add(new KeyBinding { Command = NavigateTo(ViewModesEnum.Gallery), Key = Key.G });
            window.InputBindings.Add(new KeyBinding { Command = NavigateTo(ViewModesEnum.SingleImage), Key = Key.E });
        }

        private static CommandMediator NavigateTo(ViewModesEnum viewMode)
        {
            var command = new CommandMediator();
            // Attached before returning, so the command can execute at once; viewMode is captured
            // per call.
            command.AttachHandler(() => NavigationManager.Instance.NavigateToViewMode(viewMode));
            return command;
        }
    }
}
