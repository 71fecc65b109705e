namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Enumerator representing the How to read a message
    /// </summary>
    public enum MessageAcknowledgementType
    {
        /// <summary>
        /// Determines if message should be marked read
        /// </summary>
        Read,
        /// <summary>
        /// Determines if message should be marked delete
        /// </summary>
        Delete,
        /// <summary>
        /// Determines if message should be marked unread
        /// </summary>
        Unread,
        /// <summary>
        /// Determine if no action should be taken
        /// </summary>
        None
    }
}
