namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Shows the password prompt and returns the outcome as a boolean.
    /// </summary>
    public interface ICICPasswordBoxService
    {
        /// <summary>
        /// Shows this instance.
        /// </summary>
        bool Show();
    }
}
