namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Flag recording whether the accounts have been migrated.
    /// </summary>
    public interface IPriraVikFreightMigration
    {
        /// <summary>
        /// Gets or sets a value indicating whether [accounts migrated].
        /// </summary>
        /// <value><c>true</c> if [accounts migrated]; otherwise, <c>false</c>.</value>
        bool AccountsMigrated { get; set; }
    }
}
