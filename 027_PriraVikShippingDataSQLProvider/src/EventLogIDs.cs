namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Event ids of the log entries this provider writes.
    /// </summary>
    public enum EventLogIDs
    {
        EditSetup = 1,
        Errors = 2
    }
}
