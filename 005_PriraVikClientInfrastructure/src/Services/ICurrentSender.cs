namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Holds the sender currently selected; SetSender replaces it.
    /// </summary>
    public interface ICurrentSender
    {
        /// <summary>
        /// Gets the current sender.
        /// </summary>
        /// <value>The current sender.</value>
        PriraVik.BusinessObjects.Sender CurrentSender { get; }

        /// <summary>
        /// Sets the sender.
        /// </summary>
        /// <param name="s">The Sender.</param>
        void SetSender(PriraVik.BusinessObjects.Sender s);
    }
}
