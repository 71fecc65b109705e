namespace PriraVik.Client.Infrastructure.DataProviders
{
    /// <summary>
    /// Used for Data providers that need to run you can Add-Migrationto update the database tables
    /// </summary>
    public interface ICodeFirstMigrateable
    {
        /// <summary>
        /// During app startup this is called for providers that implement ICodeFirstMigrateable that are assigned to a provider source
        /// in the database.
        /// </summary>
        void Update();
    }
}
