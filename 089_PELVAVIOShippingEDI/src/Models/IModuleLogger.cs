/*
 * One logging method whose priority, event type and id default to Normal, Information and 1.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PELVAVIO.Shipping.EDI.Models
{
    public interface IModuleLogger
    {
        void LogItem(string message, Priority p = Priority.Normal, TraceEventType e = TraceEventType.Information,
            int id = 1);
    }
}
