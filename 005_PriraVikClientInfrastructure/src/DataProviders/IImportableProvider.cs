namespace PriraVik.Client.Infrastructure.DataProviders
{
    /// <summary>
    /// Used for Data providers that can be imported into the database
    /// </summary>
    public interface IImportableProvider
    {
        /// <summary>
        /// Used to import a collection into the database
        /// </summary>
        void Import(object a, int? user, int? group);
        /// <summary>
        /// AdditionalDatabaseType is an untyped object, so each implementation decides what it
        /// accepts.
        /// </summary>
        void PurgeSource(int? user, int? group, object AdditionalDatabaseType);
    }
}
