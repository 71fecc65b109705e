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
        // What the pickups engine (038) reports for a back end that timed out or asks to retry.
        RETRY = FAILURE,
        TIMEOUT = FAILURE,
    }
}
