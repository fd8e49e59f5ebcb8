/*
 * Asks the user, through the WPF open-file dialog, for an existing .sydcat catalog.
 */
using Common.Infrastructure.Interfaces.Dialogs;
using Microsoft.Win32;

namespace Sydalin.DAM.Infrastructure.Dialogs
{
    public class CatalogDialog : ICatalogDialog
    {
        public string AskCatalogPath()
        {
            var dialog = new OpenFileDialog
            {
                Title = "Where is your catalog?",
                Filter = "Sydalin catalog (*.sydcat)|*.sydcat"
            };

            // ShowDialog returns bool?; only true means a file was chosen, and false or null both
            // give null.
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }
    }
}
