/*
 * Logs messages, optionally under an event name; EnableFileOutput is settable and LogName
 * read-only.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface ITNTShipmentProcessLogging
    {
        void LogMessage(string message);
        void LogMessage(string eventName, string message);
        string LogName { get; }
        bool EnableFileOutput { get; set; }
    }
}
