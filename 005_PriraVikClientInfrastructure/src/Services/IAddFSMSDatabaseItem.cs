namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Opens the screen for adding an item of this database type.
    /// </summary>
    public interface IAddFSMSDatabaseItem
    {
        /// <summary>
        /// Shows the add account screen.
        /// </summary>
        void ShowAddAccountScreen();
    }
}
