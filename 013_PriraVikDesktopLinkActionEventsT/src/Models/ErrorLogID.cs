namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Models
{
    /// <summary>
    /// Event IDs of this module's log entries.
    /// </summary>
    public enum ErrorLogID
    {
        AutoProcessBatchAction = 1
    }
}
