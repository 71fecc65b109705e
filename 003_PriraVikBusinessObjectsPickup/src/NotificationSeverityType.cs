namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Severity levels returned with reply notifications.
    /// </summary>
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
    }
}
