namespace Common.Infrastructure.Interfaces.Dialogs
{
    public interface ICatalogDialog
    {
        /// <summary>
        /// Asks the user for a catalog file; null when the user cancels.
        /// </summary>
        string AskCatalogPath();
    }
}
