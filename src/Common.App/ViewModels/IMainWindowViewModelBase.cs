/*
 * What MainWindowBase needs from its view model: the content to show, the settings to save on
 * close, and the start-up call made by ApplicationBase.
 */
using System.Threading.Tasks;
using Common.Infrastructure.DataModels.Migration;
using Sydalin.DAM.Core.Settings;

namespace Common.App.ViewModels
{
    public interface IMainWindowViewModelBase
    {
        /// <summary>
        /// What the main window shows.
        /// </summary>
        object MainWindowContent { get; }
        SettingsProvider SettingsProvider { get; }
        Task InitializeAsync(MigrationResult migrationResult);
    }
}
