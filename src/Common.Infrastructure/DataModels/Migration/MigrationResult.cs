namespace Common.Infrastructure.DataModels.Migration
{
    /// <summary>
    /// What a migration of the previous version's data left for the main window.
    /// </summary>
    public class MigrationResult
    {
    }
}
