using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;

namespace PELVAVIO.Shipping.EDI.Models
{
    /// <summary>
    /// Module logger that writes upload events under the category "PELVAVIO Upload".
    /// </summary>
    public class Logger : IModuleLogger
    {
        private IUnityContainer _container;
        private ILogger _logger;
        public Logger(IUnityContainer container)
        {
            _container = container;

            // A failed container resolve is swallowed. The fallback below then supplies a logger,
            // so construction does not fail for lack of a registration.
            try
            {
                _logger = _container.Resolve<ILogger>();
            }
            catch 
            {
            }

            if (_logger == null)
            {
                _logger = new EnterpriseLibraryLoggerAdapter();
            }
        }
        [System.Diagnostics.DebuggerStepThrough]
        public void LogItem(string message, Priority p = Priority.PriorityNormal, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            // Messages are dropped when the underlying logger reports logging disabled.
            if (_logger != null && _logger.LoggingEnabled())
            {
                _logger.Log(message, "PELVAVIO Upload", p, id, e);
            }
        }

        /// <summary>
        /// The form EDIShipment calls: the entry goes to the module's log.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void LogItem(string message, Priority p, TraceEventType e, WriteOptions options)
        {
            LogItem(message, p, e);
        }
    }

    /// <summary>
    /// Where EDIShipment sends a log item: to the module's log.
    /// </summary>
    public enum WriteOptions
    {
        Log
    }
}
