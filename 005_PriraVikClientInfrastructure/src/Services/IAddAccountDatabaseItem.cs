namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Opens the screen for adding an account.
    /// </summary>
    public interface IAddAccountDatabaseItem
    {
        /// <summary>
        /// Shows the add account screen.
        /// </summary>
        void ShowAddAccountScreen();
    }
}
