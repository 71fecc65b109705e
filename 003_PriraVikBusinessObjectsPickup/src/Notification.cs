using System;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// One message of an engine's reply: where it came from, its code, text and severity.
    /// </summary>
    [Serializable]
    public class Notification
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public NotificationSeverityType Severity { get; set; }
        public string Source { get; set; }

        public Notification()
        {
        }

        public Notification(string source, string code, string message, NotificationSeverityType severity)
        {
            Source = source;
            Code = code;
            Message = message;
            Severity = severity;
        }
    }
}
